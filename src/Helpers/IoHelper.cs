/*
 * Creates a folder path one level at a time, recursing up to the nearest existing ancestor and
 * then creating each missing level on the way back down.
 */
using System.IO;

namespace GoogleMusicianInterface.Helpers
{
    class IoHelper
    {
        public static bool CreateMultiFolder(string folderName)
        {
            if (Directory.Exists(folderName)) return true;
            string parentFolder = Path.GetDirectoryName(folderName);
            if (!(Directory.Exists(parentFolder) || CreateMultiFolder(parentFolder))) return false;
            Directory.CreateDirectory(folderName);
            return true;
        }



    }
}
