/*
 * Discovers plugin search engines by scanning a folder for DLLs, instantiating the first type in
 * each that implements IMusicSearchEngine, and calling LoadSetting before returning it. Settings
 * are kept as one XML file per engine name under a folder in the user's documents. SaveSetting
 * converts a TreeNode tree through XmlHelper and writes it, and ReadSettingXml loads it back.
 * Failures in loading, saving or reading are swallowed and reported as null or false.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using GoogleMusicianInterface.Helpers;

namespace GoogleMusicianInterface
{
    public class MusicSearchEngineHelper
    {
        /// <summary>
        /// SaveSetting and ReadSettingXml both use this folder; because it is a public static
        /// field, reassigning it changes where both of them look.
        /// </summary>
        public static string SettingFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            @"quateDex\GoogleMusician\PluginSettings");

        public static IMusicSearchEngine[] GetSearchEngines()
        {
            // Searches the folder that holds this assembly.
            return GetSearchEngines(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
        }

        public static IMusicSearchEngine[] GetSearchEngines(string engineFolderPath)
        {
            List<IMusicSearchEngine> engines = new List<IMusicSearchEngine>();
            DirectoryInfo di = new DirectoryInfo(engineFolderPath);
            // A missing folder yields an empty array rather than an exception, and DLLs that fail
            // to load are skipped, so the result can also be empty.
            if (!di.Exists) return new IMusicSearchEngine[] { };
            FileInfo[] fs = di.GetFiles("*.dll", SearchOption.TopDirectoryOnly);
            foreach (FileInfo f in fs)
            {
                IMusicSearchEngine mse = LoadSearchEngine(f.FullName);
                if (mse != null)
                {
                    // The return value of LoadSetting is ignored, so the engine is added whether
                    // or not its settings loaded.
                    mse.LoadSetting();
                    engines.Add(mse);
                }
            }
            return engines.ToArray();
        }

        private static IMusicSearchEngine LoadSearchEngine(string filename)
        {
            System.Diagnostics.Debug.Print(filename);
            try
            {
                // Loading from bytes instead of the path keeps the DLL file from staying locked by
                // the load.
                Assembly engineAssembly = Assembly.Load(File.ReadAllBytes(filename));
                Type mseType = null;
                Type[] types = engineAssembly.GetTypes();
                foreach (Type type in types)
                {
                    Type[] interfaces = type.GetInterfaces();
                    if (interfaces.Length == 0) continue;
                    bool hasImplement = false;
                    foreach (Type t in interfaces)
                    {
                        if (t.Equals(typeof(IMusicSearchEngine)))
                        {
                            hasImplement = true;
                            break;
                        }
                    }
                    if (hasImplement)
                    {
                        mseType = type;
                        break;
                    }
                }

                // If no type implements the interface, mseType stays null and CreateInstance
                // throws. The chosen type also needs a public parameterless constructor.
                return (IMusicSearchEngine)Activator.CreateInstance(mseType);
            }
            catch
            {
                // Non-.NET DLLs, type load errors and failed construction all end here as null,
                // which GetSearchEngines skips.
                return null;
            }
        }

        public static bool SaveSetting(string engineName, TreeNode rootTN)
        {
            try
            {
                // The return value is ignored; if the folder cannot be created, Save below throws
                // and the method returns false.
                IoHelper.CreateMultiFolder(SettingFolderPath);
                XmlDocument xml = XmlHelper.ReadTreeNode(rootTN);
                // The engine name becomes the file name, so engine Demo saves to Demo.xml.
                // ReadSettingXml builds the same path.
                string setXmlPath = Path.Combine(SettingFolderPath, string.Format("{0}.xml", engineName));
                xml.Save(setXmlPath);
                return true;
            }
            catch
            {
                return false;
            }

        }

        public static XmlDocument ReadSettingXml(string engineName)
        {
            try
            {
                string setXmlPath = Path.Combine(SettingFolderPath, string.Format("{0}.xml", engineName));
                // A missing file returns null just as a failed load does, so callers cannot tell
                // the two cases apart.
                if (!File.Exists(setXmlPath)) return null;
                XmlDocument xml = new XmlDocument();
                xml.Load(setXmlPath);
                return xml;
            }
            catch
            {
                return null;
            }
        }




    }
}
