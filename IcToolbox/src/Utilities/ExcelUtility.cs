using IcToolbox.Configuration;
using Microsoft.Office.Interop.Excel;
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using cSize = System.Drawing.Size;

namespace IcToolbox.Utilities
{
    #region ExcelUtility
    /// <summary>
    /// Wraps one spreadsheet application instance, created in the constructor.
    /// </summary>
    internal class ExcelUtility
    {
        #region A. Constructors

        /// <summary>
        ///     Initializes a new instance of the ExcelUtility class.
        /// </summary>
        internal ExcelUtility()
        {
            try
            {
                // Create Instance for Excel.
                m_ExcelApp = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                // Either failure path leaves m_ExcelApp null after the warning, so callers of
                // ExcelApp must check for null.
                if (m_ExcelApp == null)
                    System.Windows.Forms.MessageBox.Show(IcToolbox.Properties.Resources.ExcelNotInstalled, IcToolbox.Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(IcToolbox.Properties.Resources.ExcelNotInstalled, IcToolbox.Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion A. Constructors
        #region B. Member Functions
        internal Microsoft.Office.Interop.Excel.Application ExcelApp
        {
            get { return m_ExcelApp; }

        }
        #region B.3. Output

        /// <summary>
        ///     Writes the cutting list into the Excel template, one list line per sheet row and one
        ///     delimited value per column, and saves it as ExportFileCuttingExcel.
        /// </summary>
        /// <param name="cuttingList">The cutting list, start row padding included.</param>
        /// <param name="commonConfiguration">The configuration.</param>
        internal void CreateExcelCuttingListOutput(StringBuilder cuttingList, CommonConfiguration commonConfiguration)
        {
            // Without Excel the constructor has already shown its warning.
            if (m_ExcelApp == null)
                return;

            IcToolboxConfiguration configuration = commonConfiguration.IcToolboxConfiguration;
            Workbook workbook = m_ExcelApp.Workbooks.Open(configuration.ExcelTemplateFile);
            Worksheet worksheet = (Worksheet)workbook.ActiveSheet;
            string[] rows = cuttingList.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            for (int row = 0; row < rows.Length; row++)
            {
                string[] columns = rows[row].Split(new string[] { configuration.CsvDelimiter }, StringSplitOptions.None);
                for (int column = 0; column < columns.Length; column++)
                {
                    if (!string.IsNullOrEmpty(columns[column]))
                        worksheet.get_Range(ConvertRowColumnIndexToExcelCellName(row + 1, column + 1)).Value2 = columns[column];
                }
            }

            // The old list is replaced, like the CSV files.
            if (File.Exists(configuration.ExportFileCuttingExcel))
                File.Delete(configuration.ExportFileCuttingExcel);
            workbook.SaveAs(configuration.ExportFileCuttingExcel);
            workbook.Close(false);
            m_ExcelApp.Quit();
        }
        #endregion
        #region B.4. Utilities

        /// <summary>
        ///     Converts cell indexing to excel cell name.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <returns>string.</returns>
        internal string ConvertRowColumnIndexToExcelCellName(int row, int column)
        {
            // A column of zero or less skips the loop, so only the row number is returned, such as
            // "3".
            int dividend = column;
            string excelCellName = string.Empty;
            int modulo = 0;
            while (dividend > 0)
            {
                // Bijective base 26: subtracting 1 first maps 1..26 to 'A'..'Z' with no zero
                // digit, so 27 gives "AA" and 28 gives "AB".
                modulo = (dividend - 1) % 26;
                excelCellName = Convert.ToChar(65 + modulo).ToString() + excelCellName;
                // After removing the digit, the division is exact; for 28, modulo 1 gives (28 - 1)
                // / 26 = 1, which yields the leading 'A'.
                dividend = (dividend - modulo) / 26;
            }
            return string.Format("{0}{1}", excelCellName, row);
        }
        #endregion
        #endregion B. Member Functions
        #region C. Private variables
        private Microsoft.Office.Interop.Excel.Application m_ExcelApp;
        #endregion C. Private variables 
    }
    #endregion ExcelUtility
}
