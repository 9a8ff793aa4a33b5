/*
 * Shows a pick-list of rows and hands the chosen row back to the caller. A caller builds the form
 * with one of the two parameterised constructors, which store the source type, the file path,
 * either a select statement or a data-file kind, and a filter template. When the form loads, it
 * fills one DataTable, either from a database query over OLE DB or from a file conversion, and
 * binds the grid to it. Pressing Enter in the filter box turns the typed words into an AND-joined
 * row filter over that table. Double-clicking a row copies its first five cells into the five
 * public arrays and closes the form with OK, so the caller reads them after ShowDialog.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace IcToolbox
{
    public partial class FormIcDbLookup : Form
    {
        #region VARIABLES

        Enumeration.DbApplicationType m_DbType;
        String m_DbFullFileName;
        String m_SelectStatement;
        String m_FilterStatement;
        Enumeration.ArdisDataFile m_ArdisDataFile;

        /// <summary>
        /// Created at construction, so the filter handler has a table to work on even if loading
        /// failed or the type matched neither branch.
        /// </summary>
        DataTable m_DataTable = new DataTable();

        /// <summary>
        /// Each of the five arrays holds a cell value at index 0 and that cell's column
        /// DataPropertyName at index 1. They are written only by the double-click handler.
        /// </summary>
        public string[] m_DbValue1 { get; set; }

        public string[] m_DbValue2 { get; set; }

        public string[] m_DbValue3 { get; set; }

        public string[] m_DbValue4 { get; set; }

        public string[] m_DbValue5 { get; set; }

        #endregion

        public FormIcDbLookup()
        {
            InitializeComponent();


            // The arrays are allocated here so both parameterised constructors get them through
            // this(). Without this step the double-click handler would write into null arrays.
            m_DbValue1 = new string[2];
            m_DbValue2 = new string[2];
            m_DbValue3 = new string[2];
            m_DbValue4 = new string[2];
            m_DbValue5 = new string[2];
        }

        public FormIcDbLookup(Enumeration.DbApplicationType dbType, String dbFullFileName, String selectStatement, String filterStatement)
            : this()
        {
            m_DbType = dbType;
            m_DbFullFileName = dbFullFileName;
            m_SelectStatement = selectStatement;
            m_FilterStatement = filterStatement;
        }

        /// <summary>
        /// Builds a dialog for a data file, whose rows come from a conversion rather than a query.
        /// That is why the select statement is left empty and only this constructor sets
        /// m_ArdisDataFile.
        /// </summary>
        public FormIcDbLookup(Enumeration.DbApplicationType dbType, String dbFullFileName, Enumeration.ArdisDataFile ardisDataFile, String filterStatement)
            : this()
        {
            m_DbType = dbType;
            m_DbFullFileName = dbFullFileName;
            m_SelectStatement = string.Empty;
            m_FilterStatement = filterStatement;
            m_ArdisDataFile = ardisDataFile;
        }

        /// <summary>
        /// Any failure in opening, querying or converting is shown in a message box, and the dialog
        /// stays open with an empty grid.
        /// </summary>
        private void FormIcMaterialLookup_Load(object sender, EventArgs e)
        {
            bool useOleDb = true;
            try
            {
                if (m_DbType == Enumeration.DbApplicationType.CuteRite)
                {
                    if (!useOleDb)
                    {
                        System.Data.Odbc.OdbcConnection odbcConn = new System.Data.Odbc.OdbcConnection();
                        string connString = string.Format(@"Dsn=ictoolbox", m_DbFullFileName);

                        //Connect Access DB
                        odbcConn.ConnectionString = connString;
                        odbcConn.Open();

                        //Fill DataTable
                        System.Data.Odbc.OdbcDataAdapter odbcDa = new System.Data.Odbc.OdbcDataAdapter(new System.Data.Odbc.OdbcCommand(m_SelectStatement, odbcConn));
                        odbcDa.Fill(m_DataTable);
                        dgMaterial.DataSource = m_DataTable;
                        dgMaterial.RowHeadersVisible = false;
                        dgMaterial.AutoResizeColumns();

                        //Close Connection
                        odbcConn.Close();
                    }

                    else
                    {
                        // The using block disposes the connection even when Fill throws. The file
                        // path becomes the OLE DB data source.
                        using (System.Data.OleDb.OleDbConnection oleDBConn = new System.Data.OleDb.OleDbConnection(String.Format("Provider=Microsoft.ACE.OLEDB.12.0;data source={0}", m_DbFullFileName)))
                        {
                            System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(m_SelectStatement, oleDBConn);
                            oleDBConn.Open();
                            System.Data.OleDb.OleDbDataAdapter adapter = new System.Data.OleDb.OleDbDataAdapter(command);
                            // Fill builds the table's columns from the query's result set, so the
                            // grid's columns and their order follow the select statement.
                            adapter.Fill(m_DataTable);
                            dgMaterial.DataSource = m_DataTable;
                            dgMaterial.RowHeadersVisible = false;
                            dgMaterial.AutoResizeColumns();
                            oleDBConn.Close();
                        }
                    }
                }

                else if (m_DbType == Enumeration.DbApplicationType.Ardis)
                {
                    // Replaces the table object itself, so later filtering reads this new table's
                    // DefaultView.
                    m_DataTable = Utilities.Utility.ConvertArdisFileToDataTable(m_DbFullFileName, m_ArdisDataFile);
                    dgMaterial.DataSource = m_DataTable;
                    dgMaterial.RowHeadersVisible = false;
                    dgMaterial.AutoResizeColumns();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Only Enter starts filtering; every other key just edits the text.
        /// </summary>
        private void txtFilter_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                DataView dv = m_DataTable.DefaultView;

                string filterValue = txtFilter.Text;

                string filterWordValue = string.Empty;
                string filterStatement = string.Empty;
                // Split returns one more piece than there are separators, so subtracting 1 counts
                // each separator kind. For example, "oak 18" gives 0 + 0 + 1 = 1.
                int maxFilterCount = txtFilter.Text.Split('%').Length - 1;
                maxFilterCount = maxFilterCount + txtFilter.Text.Split('*').Length - 1;
                maxFilterCount = maxFilterCount + txtFilter.Text.Split(' ').Length - 1;
                int currentFilterCount = 0;
                // Each '%', ' ' or '*' ends the current word, formats it into the template and
                // appends AND while more separators remain. For "oak 18", the space adds T(oak)
                // AND, and the line after the loop adds T(18). Two separators in a row format an
                // empty word.
                for (int i = 0; i < filterValue.Length; i++)
                {
                    if (filterValue.Substring(i, 1) == "%" || filterValue.Substring(i, 1) == " " || filterValue.Substring(i, 1) == "*")
                    {
                        filterStatement += string.Format(System.Globalization.CultureInfo.CurrentCulture, m_FilterStatement, filterWordValue);
                        filterWordValue = string.Empty;
                        if (currentFilterCount < maxFilterCount)
                        {
                            filterStatement += " AND ";
                        }
                        currentFilterCount += 1;
                    }
                    else
                    {
                        filterWordValue = filterWordValue + filterValue.Substring(i, 1);
                    }
                }

                filterStatement += string.Format(System.Globalization.CultureInfo.CurrentCulture, m_FilterStatement, filterWordValue);

                // The filter is applied to the default view, and ToTable copies the matching rows
                // into a new table for the grid. m_DataTable keeps every row, so each new filter
                // starts again from the full data. The words are already in the statement, so it
                // is not formatted again. Text that the filter expression cannot take (a quote, a
                // bracket) is reported, as a failed load is, and the list stays as it was.
                try
                {
                    dv.RowFilter = filterStatement;
                    dgMaterial.DataSource = dv.ToTable();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void dgMaterial_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header clicks report RowIndex -1 and are ignored.
            if (e.RowIndex < 0)
            {
                return;
            }

            // Only cells 0 to 4 are copied. With fewer columns, the later arrays keep their null
            // entries.
            for (int i = 0; i < dgMaterial.Rows[e.RowIndex].Cells.Count; i++)
            {
                if (i == 0)
                {
                    m_DbValue1[0] = dgMaterial.Rows[e.RowIndex].Cells[i].Value.ToString();
                    m_DbValue1[1] = dgMaterial.Rows[e.RowIndex].Cells[i].OwningColumn.DataPropertyName.ToString();
                }

                if (i == 1)
                {
                    m_DbValue2[0] = dgMaterial.Rows[e.RowIndex].Cells[i].Value.ToString();
                    m_DbValue2[1] = dgMaterial.Rows[e.RowIndex].Cells[i].OwningColumn.DataPropertyName.ToString();
                }

                if (i == 2)
                {
                    m_DbValue3[0] = dgMaterial.Rows[e.RowIndex].Cells[i].Value.ToString();
                    m_DbValue3[1] = dgMaterial.Rows[e.RowIndex].Cells[i].OwningColumn.DataPropertyName.ToString();
                }

                if (i == 3)
                {
                    m_DbValue4[0] = dgMaterial.Rows[e.RowIndex].Cells[i].Value.ToString();
                    m_DbValue4[1] = dgMaterial.Rows[e.RowIndex].Cells[i].OwningColumn.DataPropertyName.ToString();
                }

                if (i == 4)
                {
                    m_DbValue5[0] = dgMaterial.Rows[e.RowIndex].Cells[i].Value.ToString();
                    m_DbValue5[1] = dgMaterial.Rows[e.RowIndex].Cells[i].OwningColumn.DataPropertyName.ToString();
                }
            }

            // Setting OK before closing lets the ShowDialog caller tell a pick from a dialog
            // closed any other way.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
