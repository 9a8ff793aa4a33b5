/*
 * Exercises the Generate window against a kitchen scene loaded from test data and against small
 * scenes built in code. It checks the cutting, purchase, CNC and Proteus files the window writes,
 * its title and configuration check, and the row, quantity, barcode and product-label helpers it
 * calls. The support class builds a full toolbox configuration with export folders and placeholder
 * database files under a new temp folder. It opens the window with chosen outputs checked, clicks
 * Generate and returns the progress text, and reads written files back as delimited rows. CSV
 * column numbers there count from 1, so column n lands at field index n - 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IcToolbox;
using IcToolbox.Configuration;
using IcToolbox.Custom;
using IcToolbox.Utilities;
using interop.ICApiIronCAD;
using Xunit;

namespace CalroniaAddin.Tests
{
    /// <summary>Helpers of the Generate tests: a configuration in a temp folder, the kitchen scene, the window.</summary>
    internal static class GenerateTestSupport
    {
        /// <summary>A valid configuration: the export folders cut, cnc, purchase (and proteus) under a new temp folder.</summary>
        internal static CommonConfiguration Configuration(out string folder, bool proteus = false)
        {
            // All four export folders exist before the window opens; proteus is made even when no
            // Proteus configuration is used.
            folder = Path.Combine(Path.GetTempPath(), "generate-" + Guid.NewGuid().ToString("N"));
            foreach (string sub in new[] { "cut", "cnc", "purchase", "proteus" })
            {
                Directory.CreateDirectory(Path.Combine(folder, sub));
            }
            // Empty files stand at both database paths so that those paths exist.
            File.WriteAllText(Path.Combine(folder, "materials.mdb"), string.Empty);
            File.WriteAllText(Path.Combine(folder, "edgebands.mdb"), string.Empty);
            ConfigurationLocation location = new ConfigurationLocation { ConfigurationFolder = folder };
            // CsvDecimal "," writes 720.5 as 720,5, ReplaceCRLF "_" turns line breaks inside
            // values into "_", and a ";" inside a value comes out as ",". CreateSubFolder puts
            // each file under a folder named after the scene.
            IcToolboxConfiguration toolbox = new IcToolboxConfiguration(location)
            {
                DbMaterialFullFileName = Path.Combine(folder, "materials.mdb"),
                DbEdgebandFullFileName = Path.Combine(folder, "edgebands.mdb"),
                ExportPathCutting = Path.Combine(folder, "cut"),
                ExportPathCnc = Path.Combine(folder, "cnc") + "\\",
                ExportPathPurchase = Path.Combine(folder, "purchase"),
                CreateSubFolder = true,
                TotalizeLinkedParts = true,
                UseConfigurationName = true,
                UseConfigurationNameCnc = true,
                ProductLabelCncFiles = true,
                ReplaceCRLF = "_",
                CsvDelimiter = ";",
                CsvDecimal = ",",
                GrainChar = "G",
                NonGrainChar = "N",
                CncBarCodeFormat = "{0}/{1}/{2}",
                CncBarCodeFormatProperty1 = "productlabel",
                CncBarCodeFormatProperty2 = "material",
                CncBarCodeFormatProperty3 = "quantity",
                CsvColumnNrProject = 1, CsvColumnNrProduct = 2, CsvColumnNrPart = 3, CsvColumnNrMaterial = 4, CsvColumnNrGrain = 5,
                CsvColumnNrLength = 6, CsvColumnNrWidth = 7, CsvColumnNrThickness = 8, CsvColumnNrQuantity = 9, CsvColumnNrL1 = 10,
                CsvColumnNrRemarks1 = 11, CsvColumnNrRemarks3 = 12, CsvColumnNrCncBarcode = 13, CsvColumnNrSawTemplate = 14, CsvColumnNrLaminateTop = 15,
                CsvColumnNrQuantityPurchase = 1, CsvColumnNrPartPurchase = 2, CsvColumnNrDescriptionPurchase = 3, CsvColumnNrPartnumberPurchase = 4,
            };
            // The configuration stays null unless it is asked for, and the tests show no Proteus
            // file is then written.
            ProteusConfiguration proteusConfiguration = null;
            if (proteus)
            {
                // As the add-in does: the Proteus configuration is used when its file is present.
                Serializer.Save(new ProteusConfiguration
                {
                    ExportPath = Path.Combine(folder, "proteus"),
                    StartRow = 2,
                    ColumnSalesOrderSpecAmark = 1, ColumnSalesOrderSpecXDimSize = 2, ColumnSalesOrderSpecYDimSize = 3, ColumnSalesOrderSpecQuantity = 4,
                    ColumnSalesOrderLineDescription = 5, ColumnSalesOrderLineQuantity = 6, ColumnSalesOrderSpecX1EdgeCode = 7,
                }, Path.Combine(folder, "ProteusConfiguration.xml"));
                // Loaded back from the saved file, so the configuration comes from disk.
                proteusConfiguration = new ProteusConfiguration(location);
                Assert.True(proteusConfiguration.ReadConfigurationFile());
            }
            return new CommonConfiguration(toolbox, new OptimizeConfiguration(), proteusConfiguration);
        }

        internal static HostDoc Kitchen(HostApp app)
        {
            // The kitchen scene is read from data/generate under the test run's base directory.
            return app.LoadScene(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "generate", "kitchen.xml"));
        }

        /// <summary>Opens the Generate window on the app as the add-in does, with these outputs checked.</summary>
        internal static FormIcGenerate Open(HostApp app, CommonConfiguration configuration, params string[] outputs)
        {
            FormIcGenerate form = new FormIcGenerate(app, configuration);
            form.Show();
            // DoEvents lets the window's load handling run before the checkboxes are set.
            Application.DoEvents();
            Check(form, outputs);
            return form;
        }

        /// <summary>Checks these outputs of the Generate window and unchecks the others.</summary>
        internal static void Check(FormIcGenerate form, params string[] outputs)
        {
            // Any output not named is unchecked, so Open with no outputs leaves all three off.
            foreach (string box in new[] { "chkCutting", "chkCnc", "chkPurchase" })
            {
                ((CheckBox)form.Controls.Find(box, true).Single()).Checked = outputs.Contains(box);
            }
        }

        /// <summary>Clicks Generate and returns the progress text.</summary>
        internal static string Generate(FormIcGenerate form)
        {
            ((Button)form.AcceptButton).PerformClick();
            // DoEvents lets queued work from the click finish before the progress box is read.
            Application.DoEvents();
            return form.Controls.Find("txtProgress", true).Single().Text;
        }

        /// <summary>The lines of a written file, split into fields.</summary>
        internal static string[][] Rows(string path, char delimiter = ';')
        {
            // Splits on every delimiter, so a delimiter inside a value would split that value; the
            // writer replaces such delimiters, which keeps the field count fixed.
            return File.ReadAllLines(path).Select(l => l.Split(delimiter)).ToArray();
        }

        internal static string[] Files(string folder)
        {
            // Paths are made relative by cutting off the folder and one separator, then sorted so
            // that tests compare a stable list.
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(f => f.Substring(folder.Length + 1)).OrderBy(f => f).ToArray();
        }
    }

    public class GenerateTests
    {
        [Fact]
        public void OpensWithTheVersionInTheTitleAndAValidatedConfiguration()
        {
            HostApp app = new HostApp();
            GenerateTestSupport.Kitchen(app);
            CommonConfiguration configuration = GenerateTestSupport.Configuration(out string folder);
            // An empty line-break replacement is set here; opening the window replaces it with a
            // single space.
            configuration.IcToolboxConfiguration.ReplaceCRLF = string.Empty;
            FormIcGenerate form = GenerateTestSupport.Open(app, configuration);

            AssemblyName name = typeof(FormIcGenerate).Assembly.GetName();
            // The title holds the file version, then the assembly version's minor revision as the
            // build.
            Assert.Equal("Calronia IC Toolbox - Generate [v" + System.Diagnostics.FileVersionInfo.GetVersionInfo(typeof(FormIcGenerate).Assembly.Location).FileVersion + " build " + name.Version.MinorRevision + "]", form.Text);
            Assert.Equal(" ", configuration.IcToolboxConfiguration.ReplaceCRLF);
            form.Close();
        }

        [Fact]
        public void WritesTheCuttingListOneRowPerActiveCuttingElement()
        {
            HostApp app = new HostApp();
            GenerateTestSupport.Kitchen(app);
            FormIcGenerate form = GenerateTestSupport.Open(app, GenerateTestSupport.Configuration(out string folder), "chkCutting");

            Assert.EndsWith("Export data created", GenerateTestSupport.Generate(form));
            // One cutting file in the scene's subfolder, named by scene and configuration name.
            Assert.Equal(new[] { "kitchen/kitchen_Variant A.csv" }, GenerateTestSupport.Files(folder + "/cut"));
            string[][] rows = GenerateTestSupport.Rows(folder + "/cut/kitchen/kitchen_Variant A.csv");
            Assert.Equal(new[] { "Side", "Shelf", "Door" }, rows.Select(r => r[2]));
            // Every row has 35 fields, more than the highest configured column.
            Assert.All(rows, r => Assert.Equal(35, r.Length));
            // In column order: project, upper-cased product label, part, upper-cased material,
            // grain G, sizes with a decimal comma, quantity, L1 edge, remarks, the barcode filled
            // from product label, material and quantity, the saw template and an empty laminate.
            Assert.Equal(new[] { "kitchen_Variant A", "CABINET", "Side", "OAK,MATT", "G", "720,5", "560", "18", "1", "ABS 2", "drill", "CNC", "CABINET/OAK,MATT/1", "ST:1:0", "" }, rows[0].Take(15));
            // The shelf is N for non-grain, with quantity 2, no L1 edge and no third remark, and a
            // saw template listing 2 3.
            Assert.Equal(new[] { "N", "2", "", "", "ST:2 3:0" }, new[] { rows[1][4], rows[1][8], rows[1][9], rows[1][11], rows[1][13] });
            form.Close();
        }

        [Fact]
        public void ExcelCuttingListEndsInTheNotInstalledWarningAndTheExportCompletes()
        {
            HostApp app = new HostApp();
            GenerateTestSupport.Kitchen(app);
            CommonConfiguration configuration = GenerateTestSupport.Configuration(out string folder);
            configuration.IcToolboxConfiguration.ExcelTemplateFile = Path.Combine(folder, "template.xlsx");
            FormIcGenerate form = GenerateTestSupport.Open(app, configuration, "chkCutting");

            string progress = null;
            // The only message box is the Excel warning, and the CSV is still written with its
            // three rows.
            Assert.Equal(new[] { "Calronia IC Toolbox: Excel is not installed. The Excel cutting list is not created." }, TestSupport.MessageBoxes(() => progress = GenerateTestSupport.Generate(form)));
            Assert.EndsWith("Export data created", progress);
            Assert.Equal(3, File.ReadAllLines(folder + "/cut/kitchen/kitchen_Variant A.csv").Length);
            form.Close();
        }

        [Fact]
        public void WritesThePurchaseList()
        {
            HostApp app = new HostApp();
            GenerateTestSupport.Kitchen(app);
            // The quantity box is set to 3, so the single handle is listed with quantity 3.
            FormIcGenerate form = GenerateTestSupport.Open(app, GenerateTestSupport.Configuration(out string folder), "chkPurchase");
            ((NumericUpDown)form.Controls.Find("nudQuantity", true).Single()).Value = 3;

            GenerateTestSupport.Generate(form);
            Assert.Equal(new[] { "kitchen/kitchen.csv" }, GenerateTestSupport.Files(folder + "/purchase"));
            string[][] rows = GenerateTestSupport.Rows(folder + "/purchase/kitchen/kitchen.csv");
            Assert.Single(rows);
            // Quantity, part, description and part number, then an empty fifth field.
            Assert.Equal(new[] { "3", "Handle", "Handle steel", "H-128", "" }, rows[0].Take(5));
            // Only purchase was checked, so no cutting file is written.
            Assert.Empty(Directory.GetFiles(folder + "/cut"));
            form.Close();
        }

        [Fact]
        public void ExportsOnePartFilePerCncElementThroughATemporaryScene()
        {
            HostApp app = new HostApp();
            HostDoc doc = GenerateTestSupport.Kitchen(app);
            // Counted before generating, to show afterwards that the temporary scene added nothing
            // to the kitchen.
            int elements = doc.AllElements().Count();
            CommonConfiguration configuration = GenerateTestSupport.Configuration(out string folder);
            Directory.CreateDirectory(folder + "/cnc/kitchen");
            // A stale file in the CNC subfolder; only the new part files remain afterwards.
            File.WriteAllText(folder + "/cnc/kitchen/old part", "old");
            // The assembly marked for CNC is an element the export rejects, and the progress text
            // names it.
            doc.FindByName("Cabinet").SetProperty("ictb_Cnc", "True");
            FormIcGenerate form = GenerateTestSupport.Open(app, configuration, "chkCnc");

            string progress = GenerateTestSupport.Generate(form);
            Assert.Contains("invalid element for export: [Cabinet]", progress);
            Assert.Contains("temporary scene closed", progress);
            // One file per CNC part, named by product label, part name and configuration name.
            Assert.Equal(new[] { "kitchen/CABINET_Door_Variant A", "kitchen/CABINET_Side_Variant A" }, GenerateTestSupport.Files(folder + "/cnc"));
            string[] door = File.ReadAllLines(folder + "/cnc/kitchen/CABINET_Door_Variant A");
            Assert.Equal("eZModelType_IronCAD eZElementType_Part Door", door[0]);
            // The door file holds its position and anchor matrices, and the side's position has -1
            // in its third axis.
            Assert.Equal("position 1 0 0 0 0 1 0 0 0 0 1 0 0.3 0.1 0.05 1", door[2]);
            Assert.Equal("anchor 1 0 0 0 0 1 0 0 0 0 1 0 0.3 0.1 0.05 1", door[3]);
            Assert.StartsWith("position 1 0 0 0 0 1 0 0 0 0 -1 0", File.ReadAllLines(folder + "/cnc/kitchen/CABINET_Side_Variant A")[2]);
            // Afterwards the kitchen is active again, the temporary scene is gone and the element
            // count is unchanged.
            Assert.Same(doc, app.ActiveDoc);
            Assert.Single(app.Documents);
            Assert.Equal(elements, doc.AllElements().Count());
            form.Close();
        }

        [Fact]
        public void WritesTheProteusFileOnlyWhenItsConfigurationIsPresent()
        {
            HostApp app = new HostApp();
            GenerateTestSupport.Kitchen(app);
            // With Proteus configured, checking cutting alone also writes the Proteus file.
            FormIcGenerate form = GenerateTestSupport.Open(app, GenerateTestSupport.Configuration(out string folder, true), "chkCutting");

            GenerateTestSupport.Generate(form);
            string[][] rows = GenerateTestSupport.Rows(folder + "/proteus/kitchen/kitchen_Variant A.csv");
            // With StartRow 2 the first row is blank; rows 1 to 3 are the parts and row 4 is the
            // purchased handle.
            Assert.Equal(new[] { "", "Side", "Shelf", "Door", "" }, rows.Select(r => r[0]));
            Assert.Equal(new[] { "Side", "720,5", "560", "1", "Oak veneer", "", "ABS 2" }, rows[1].Take(7));
            // A purchase item fills only the sales-order line description and quantity columns.
            Assert.Equal(new[] { "", "", "", "", "Handle", "1", "" }, rows[4].Take(7));
            form.Close();

            // No kitchen folder may appear at the root of the temp folder's drive; without a
            // Proteus configuration, nothing is written there.
            string root = Path.Combine(Path.GetPathRoot(folder), "kitchen");
            form = GenerateTestSupport.Open(app, GenerateTestSupport.Configuration(out folder), "chkCutting", "chkPurchase");
            GenerateTestSupport.Generate(form);
            Assert.Empty(Directory.GetFiles(folder + "/proteus"));
            Assert.False(Directory.Exists(root));
            form.Close();
        }

        [Fact]
        public void CloseClosesTheWindow()
        {
            HostApp app = new HostApp();
            GenerateTestSupport.Kitchen(app);
            FormIcGenerate form = GenerateTestSupport.Open(app, GenerateTestSupport.Configuration(out string folder));

            ((Button)form.CancelButton).PerformClick();
            // The cancel button disposes the window and removes it from the open forms.
            Assert.True(form.IsDisposed);
            Assert.DoesNotContain(form, Application.OpenForms.Cast<Form>());
        }

        [Fact]
        public void CsvRowPlacesTheColumnsAndCleansDelimitersLineBreaksAndSizes()
        {
            HostApp app = new HostApp();
            HostDoc doc = app.NewScene("Office");
            // The ";" in name and material, the line break in the material and the width of
            // 400.254 test the cleaning and rounding of values.
            HostElement top = doc.AddElement(null, "Top;1", eZElementType.eZElementType_Part);
            top.SizeMm = new[] { 600, 400.254, 18 };
            top.SetProperty("ictb_Cutting", "True");
            top.SetProperty("ictb_Material", "Oak;A\r\nB");
            top.SetProperty("ictb_SwitchLW", "TRUE");
            top.SetProperty("ictb_MaterialLaminateTop", "hpl;white");
            top.SetProperty("ictb_GrainLaminateTop", "L");
            CommonConfiguration configuration = GenerateTestSupport.Configuration(out string folder);
            IcToolboxConfiguration toolbox = configuration.IcToolboxConfiguration;
            // Lower case is kept, and 2 mm is added to length and width of parts from 240000 mm2
            // upward.
            toolbox.MaterialCapitals = false;
            toolbox.FixedOverDimension = 2;
            toolbox.MinumumSurfaceFixedOverDimension = 240000;
            // Column 0 drops the project, and the material moves to column 1, leaving its old
            // column 4 empty.
            toolbox.CsvColumnNrProject = 0;
            toolbox.CsvColumnNrMaterial = 1;
            FormIcGenerate form = new FormIcGenerate(app, configuration);

            // 600 x 400.254 = 240152.4 mm2 reaches the minimum, so 2 mm is added, giving 602 and
            // 402.254, written as 402,25. The switch then puts 402,25 in length and 602 in width.
            string[] row = form.CreateCsvRow(top, "P", "Job", new CncBarcodePropertiesFileInfo(doc))[0].Split(';');
            Assert.Equal(new[] { "Oak,A_B", "", "Top,1", "", "L", "402,25", "602", "18", "1" }, row.Take(9));
            // The laminate-top material, with its ";" turned into ",", fills column 15.
            Assert.Equal("hpl,white", row[14]);

            // At 250000 the surface is too small for the over-dimension, and with the switch
            // cleared the sizes keep their order.
            toolbox.MinumumSurfaceFixedOverDimension = 250000;
            top.SetProperty("ictb_SwitchLW", null);
            row = form.CreateCsvRow(top, "P", "Job", new CncBarcodePropertiesFileInfo(doc))[0].Split(';');
            Assert.Equal(new[] { "600", "400,25" }, row.Skip(5).Take(2));
        }

        [Fact]
        public void QuantityCountsTheLinkedInstancesOutsideInactiveAssembliesTimesTheQuantityBox()
        {
            HostApp app = new HostApp();
            HostDoc doc = GenerateTestSupport.Kitchen(app);
            CommonConfiguration configuration = GenerateTestSupport.Configuration(out string folder);
            FormIcGenerate form = new FormIcGenerate(app, configuration);
            ((NumericUpDown)form.Controls.Find("nudQuantity", true).Single()).Value = 2;
            HostElement shelf = doc.FindByName("Shelf");

            // Totalising linked parts counts the shelf's two instances times the box: 2 x 2 = 4.
            // Without it only the box value of 2 remains.
            Assert.Equal("4", form.CreateCsvRow(shelf, "P", "Job", new CncBarcodePropertiesFileInfo(doc))[0].Split(';')[8]);
            configuration.IcToolboxConfiguration.TotalizeLinkedParts = false;
            Assert.Equal("2", form.CreateCsvRow(shelf, "P", "Job", new CncBarcodePropertiesFileInfo(doc))[0].Split(';')[8]);

            // Quantity 0 under an assembly with a saw template: no copies, an empty sequence.
            ((NumericUpDown)form.Controls.Find("nudQuantity", true).Single()).Value = 0;
            string[] side = form.CreateCsvRow(doc.FindByName("Side"), "P", "Job", new CncBarcodePropertiesFileInfo(doc))[0].Split(';');
            // The quantity is 0, and the saw template has an empty sequence between its colons.
            Assert.Equal(new[] { "0", "ST::0" }, new[] { side[8], side[13] });
        }

        [Fact]
        public void CncBarcodeFillsTheTemplateWithTheNamedProperties()
        {
            HostApp app = new HostApp();
            HostDoc doc = GenerateTestSupport.Kitchen(app);
            CommonConfiguration configuration = GenerateTestSupport.Configuration(out string folder);
            IcToolboxConfiguration toolbox = configuration.IcToolboxConfiguration;
            HostElement side = doc.FindByName("Side");
            CncBarcodePropertiesFileInfo file = new CncBarcodePropertiesFileInfo(doc);
            // 7 is the quantity the barcode's quantity property yields.
            CncBarCodePropertiesElementInfo element = new CncBarCodePropertiesElementInfo(side, configuration, 7);
            toolbox.CncBarCodeFormat = "{0}|{1}|{2}|{3}|{4}";
            toolbox.CncBarCodeFormatProperty1 = "CadId";
            toolbox.CncBarCodeFormatProperty2 = "partname";
            toolbox.CncBarCodeFormatProperty3 = "filename";
            toolbox.CncBarCodeFormatProperty4 = "bompartnumber";
            toolbox.CncBarCodeFormatProperty5 = "size";

            // CadId gives the element id and filename the scene name; size fills an empty slot.
            Assert.Equal(side.Id + "|Side|kitchen|P-01|", Utility.CreateCncBarcode(side, toolbox, file, element));
            toolbox.CncBarCodeFormatProperty1 = "directory";
            toolbox.CncBarCodeFormatProperty2 = "bomdescription";
            toolbox.CncBarCodeFormatProperty3 = "productlabel";
            toolbox.CncBarCodeFormatProperty4 = "material";
            toolbox.CncBarCodeFormatProperty5 = "quantity";
            // directory comes from the file info, bomdescription from the part, and product label
            // and material come upper-cased.
            Assert.Equal(file.Directory + "|Side panel|CABINET|OAK,MATT|7", Utility.CreateCncBarcode(side, toolbox, file, element));
            toolbox.CncBarCodeFormat = string.Empty;
            // An empty format yields an empty barcode, whatever properties are named.
            Assert.Equal(string.Empty, Utility.CreateCncBarcode(side, toolbox, file, element));
        }

        [Fact]
        public void ProductLabelIsTheNameOfTheNearestMarkedAncestor()
        {
            HostApp app = new HostApp();
            HostDoc doc = app.NewScene("Office");
            HostElement desk = doc.AddElement(null, "Desk;2", eZElementType.eZElementType_Assembly);
            desk.SetProperty("ictb_ProductLabel", "True");
            HostElement drawer = doc.AddElement(desk, "Drawer", eZElementType.eZElementType_Assembly);
            HostElement front = doc.AddElement(drawer, "Front", eZElementType.eZElementType_Part);
            HostElement loose = doc.AddElement(null, "Loose", eZElementType.eZElementType_Part);
            IcToolboxConfiguration toolbox = GenerateTestSupport.Configuration(out string folder).IcToolboxConfiguration;

            // The marked desk two levels up labels the front, upper-cased and with ";" turned into
            // ",".
            Assert.Equal("DESK,2", Utility.GetProductLabel(front, toolbox));
            // A marked element does not label itself; only its ancestors count, and a part with
            // none gets an empty label.
            Assert.Equal(string.Empty, Utility.GetProductLabel(desk, toolbox));
            Assert.Equal(string.Empty, Utility.GetProductLabel(loose, toolbox));
        }

        [Fact]
        public void EmptySceneWritesNoFiles()
        {
            HostApp app = new HostApp();
            app.NewScene("Empty");
            FormIcGenerate form = GenerateTestSupport.Open(app, GenerateTestSupport.Configuration(out string folder), "chkCutting", "chkCnc", "chkPurchase");

            Assert.EndsWith("Export data created", GenerateTestSupport.Generate(form));
            // All three outputs ran over the empty scene, yet none of the export folders gains an
            // entry.
            Assert.Empty(Directory.GetFileSystemEntries(folder + "/cut").Concat(Directory.GetFileSystemEntries(folder + "/cnc")).Concat(Directory.GetFileSystemEntries(folder + "/purchase")));
            form.Close();
        }

        [Fact]
        public void NoOutputChosenOnlyReportsTheEnd()
        {
            HostApp app = new HostApp();
            GenerateTestSupport.Kitchen(app);
            FormIcGenerate form = GenerateTestSupport.Open(app, GenerateTestSupport.Configuration(out string folder));

            string progress = GenerateTestSupport.Generate(form);
            // With nothing checked no generation step runs, and only the closing line is reported.
            Assert.DoesNotContain("Generating data", progress);
            Assert.EndsWith("Export data created", progress);
            Assert.Empty(Directory.GetFileSystemEntries(folder + "/cut"));
            form.Close();
        }
    }
}
