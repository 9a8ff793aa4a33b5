/*
 * Checks the Proteus configuration before export; the method returns false whether or not that
 * configuration is present.
 */
using IcToolbox.Configuration;
using System.Collections.Generic;
using System.Text;

namespace IcToolbox.Utilities
{
    internal class ProteusUtility
    {
        /// <summary>
        /// Returns false early when ProteusConfiguration is null, and returns false again after
        /// checking the export path.
        /// </summary>
        internal bool CreateProteusOuput(CommonConfiguration commonConfiguration, List<StringBuilder> exportData)
        {
            if (commonConfiguration.ProteusConfiguration == null)
            {
                return false;
            }

            bool checkDirectoryExists = System.IO.Directory.Exists(commonConfiguration.ProteusConfiguration.ExportPath);

            return false;
        }
    }
}
