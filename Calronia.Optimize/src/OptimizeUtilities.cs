using Calronia.Optimize.Utilities;
using System;
using System.IO;

namespace Calronia.Optimize
{ 
    public static class OptimizeUtilities
    {
       /// <summary>
        /// Compare measure between rawmaterial and given width and length
        /// </summary>
        /// <returns>True measure of sheet is greater than material minimum width and length</returns>
        internal static bool IsWaste(decimal length, decimal width, decimal minimumLength, decimal minimumWidth, decimal minimumSurface)
        {
            //Minimum measure : length, width and surface size	        
            if (length >= minimumLength && width >= minimumWidth && length * width >= (minimumSurface * 1000) * 1000)
            {
                return false;
            }
            //Minimum measure : Measure 1 sheet = width, Measure 2 sheet = length			
            else if (width >= minimumLength && length >= minimumWidth && length * width >= (minimumSurface * 1000) * 1000)
            {
                return false;
            }
            //Case sheet is waste
            else
            {
                return true;
            }
        }

        internal static string ReplaceInvalidCharactersFileName(string fileName, string replaceChar, bool allowWildcard)
        {
            // Null or empty input returns null, not an empty string.
            if (string.IsNullOrEmpty(fileName)) return null;

            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
            {
                // With allowWildcard set, "*" is kept so the result can be used as a search
                // pattern.
                if (!(c.ToString() == "*" & allowWildcard))//Add wildcard to find file
                {
                    fileName = fileName.Replace(c.ToString(), replaceChar);
                }
            }
            return fileName;
        }
        public static void CleanOutputFolder(string subFolder)
        {
            // The folder is Documents\CalroniaOptimize\<subFolder>.
            string curDir = string.Format("{0}\\CalroniaOptimize\\{1}", Environment.GetFolderPath(Environment.SpecialFolder.Personal), subFolder);

            //Create output folder if not exists
            if (!Directory.Exists(curDir))
            {
                Directory.CreateDirectory(curDir);
            }

            //Delete all file in output folder
            foreach (var file in Directory.GetFiles(curDir))
            {
                File.Delete(file);
            }
        }

        public static void CleanOutputFolder(string subFolder, string rawMaterial)
        {
            // The trailing "*" matches every file whose name starts with the raw material name.
            string safeRawMaterial = ReplaceInvalidCharactersFileName(rawMaterial, "_", true) + "*";
            string curDir = string.Format("{0}\\CalroniaOptimize\\{1}", Environment.GetFolderPath(Environment.SpecialFolder.Personal), subFolder);

            //Create output folder if not exists
            if (!Directory.Exists(curDir))
            {
                Directory.CreateDirectory(curDir);
            }

            //Delete all file in output folder
            foreach (var file in Directory.GetFiles(curDir, safeRawMaterial))
            {
                File.Delete(file);
            }
        }
    }
}
