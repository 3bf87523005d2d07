/*
 * Reads typed setting values out of an XmlDocument by XPath, and turns a TreeNode tree into an
 * XmlDocument. The readers write through ref only when a non-empty value is found, so otherwise
 * callers keep their defaults.
 */
using System.Xml;
using System.Windows.Forms;

namespace GoogleMusicianInterface.Helpers
{
    public class XmlHelper
    {
        /// <summary>
        /// The XPath is evaluated relative to the document element; when doc is null or nothing
        /// matches, strVar keeps its existing value.
        /// </summary>
        public static void ReadString(XmlDocument doc, string XPath, ref string strVar)
        {
            if (doc == null) return;
            XmlNode xn = doc.DocumentElement.SelectSingleNode(XPath);
            if (xn != null)
            {
                strVar = xn.InnerText;
            }
        }

        public static void ReadBoolean(XmlDocument doc, string XPath, ref bool boolVar)
        {
            string str = string.Empty;
            ReadString(doc, XPath, ref str);
            if (!string.IsNullOrEmpty(str))
            {
                // bool.Parse accepts only true or false, in any case, and throws on anything else;
                // int.Parse below likewise throws on non-numeric text.
                boolVar = bool.Parse(str);
            }
        }

        public static void ReadInt(XmlDocument doc, string XPath, ref int intVar)
        {
            string str = string.Empty;
            ReadString(doc, XPath, ref str);
            if (!string.IsNullOrEmpty(str))
            {
                intVar = int.Parse(str);
            }
        }

        public static XmlDocument ReadTreeNode(TreeNode rootTN)
        {
            XmlDocument xml = new XmlDocument();
            ReadTreeNode(xml, rootTN);
            return xml;
        }

        private static void ReadTreeNode(XmlNode xmlNode, TreeNode treeNode)
        {
            XmlDocument doc = xmlNode.OwnerDocument;
            if ( xmlNode is XmlDocument ) doc = (XmlDocument)xmlNode;
            // Each tree node's Text becomes the element name, so it must be a valid XML name or
            // CreateElement throws. A leaf stores its Name as the element's text, so a leaf with
            // Text Port and Name 8080 yields <Port>8080</Port>.
            XmlElement xnChild = doc.CreateElement(treeNode.Text);
            if (treeNode.Nodes.Count != 0) foreach (TreeNode tn in treeNode.Nodes) ReadTreeNode(xnChild, tn); else xnChild.InnerText=treeNode.Name;
            xmlNode.AppendChild(xnChild);
        }
    }
}
