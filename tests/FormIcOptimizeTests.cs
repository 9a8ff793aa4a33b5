/*
 * Drives the optimise window end to end over small scenes. It checks the sheet list built from
 * cutting parts, the optimised sheets with their layout images, the parts no sheet takes, the
 * messages for empty or invalid input, and layouts drawn with colours from a stored configuration
 * file. The support class makes cutting parts by setting size, ictb_Cutting and ictb_Material, and
 * finds controls by name anywhere in a form. It also clicks buttons while collecting the message
 * boxes they raise. Each test that optimises writes into its own temp folder and removes it at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calronia.Optimize;
using IcToolbox;
using IcToolbox.Configuration;
using IcToolbox.Utilities;
using interop.ICApiIronCAD;
using Xunit;

namespace CalroniaAddin.Tests
{
    public class FormIcOptimizeTests
    {
        /// <summary>
        /// With quantity 2 and a linked side there are 4 sides, 2 tops and 2 plates to place. Giant
        /// is the part no sheet takes, and both its instances are listed as not optimised.
        /// </summary>
        [Fact]
        public void OptimizeShowsTheUsedSheetsTheirLayoutsAndThePartsThatDoNotFit()
        {
            string folder = Path.Combine(Path.GetTempPath(), "optimizeform-" + Guid.NewGuid().ToString("N"));
            HostApp app = new HostApp();
            HostDoc doc = app.NewScene("Cabinet");
            HostElement cabinet = doc.AddElement(null, "Cabinet", eZElementType.eZElementType_Assembly);
            HostElement side = FormIcOptimizeTestSupport.Part(doc, cabinet, "Side", "Oak", 700, 500, 19);
            doc.AddElement(cabinet, "Side", eZElementType.eZElementType_Part).LinkTo(side);
            FormIcOptimizeTestSupport.Part(doc, cabinet, "Top", "Oak", 1800, 600, 19);
            FormIcOptimizeTestSupport.Part(doc, cabinet, "Giant", "Oak", 3000, 2500, 19);
            // The sheet-metal plate gets its thickness from ThicknessMm rather than from the 0 in
            // its size.
            FormIcOptimizeTestSupport.Part(doc, cabinet, "Plate", "Steel", 600, 400, 0, eZElementType.eZElementType_SheetMetal).ThicknessMm = 2;

            using (FormIcOptimize form = new FormIcOptimize(app, FormIcOptimizeTestSupport.Configuration(folder), false))
            {
                form.ShowInTaskbar = true;
                form.Show();
                // The sheet list grid is bound through a BindingSource to a DataTable, where
                // column 0 holds the material and column 8 the raw material type.
                DataTable sheetList = (DataTable)((BindingSource)FormIcOptimizeTestSupport.Find<DataGridView>(form, "dgvSheetList").DataSource).DataSource;
                Assert.Equal(new[] { "Oak", "Steel" }, sheetList.Select().Select(r => (string)r[0]));
                Assert.Equal(Calronia.Optimize.Enumeration.RawMaterialType.SheetMetal, (Calronia.Optimize.Enumeration.RawMaterialType)sheetList.Rows[1][8]);
                FormIcOptimizeTestSupport.Find<NumericUpDown>(form, "nudQuantity").Value = 2;

                List<string> boxes = FormIcOptimizeTestSupport.Click(form, "btnOptimize");

                Assert.Empty(boxes);
                DataGridView sheets = FormIcOptimizeTestSupport.Find<DataGridView>(form, "dgvOptimizedSheets");
                List<Sheet2D> used = sheets.Rows.Cast<DataGridViewRow>().Select(r => (Sheet2D)r.DataBoundItem).ToList();
                Assert.Equal(new[] { "Oak", "Steel" }, used.Select(s => s.Material));
                // Sums OptimizeQuantity over every placed entry with that part name, across all
                // sheets.
                Func<string, int> placed = name => used.SelectMany(s => s.OptimizePartList.List).Where(p => p.Part.PartName == name).Sum(p => p.OptimizeQuantity);
                Assert.Equal(new[] { 4, 2, 2 }, new[] { placed("Side"), placed("Top"), placed("Plate") });
                // The picture box shows the layout of the current sheet row, the first one after
                // optimising, and follows the current cell when it moves.
                Assert.Same(used[0].Layout, FormIcOptimizeTestSupport.Find<PictureBox>(form, "picLayout").Image);
                sheets.CurrentCell = sheets.Rows[1].Cells[0];
                Assert.Same(used[1].Layout, FormIcOptimizeTestSupport.Find<PictureBox>(form, "picLayout").Image);

                DataGridViewRow notOptimized = Assert.Single(FormIcOptimizeTestSupport.Find<DataGridView>(form, "dgvNotOptimizedParts").Rows.Cast<DataGridViewRow>());
                Assert.Equal("Giant", notOptimized.Cells["Part"].Value);
                Assert.Equal(2, notOptimized.Cells["Quantity"].Value);
                List<OptimizeSummary2D> summary = FormIcOptimizeTestSupport.Find<DataGridView>(form, "dgvSummary").Rows.Cast<DataGridViewRow>().Select(r => (OptimizeSummary2D)r.DataBoundItem).ToList();
                Assert.Equal(2, summary.Count);
                // The steel row is priced with the configuration's sheet-metal rates: 40 s a sheet, 10 m/min, 2 an hour.
                Assert.Equal(Math.Round((40 + (decimal)used[1].CuttingLength * 6) / 60 * 2, 2), summary[1].CuttingCosts);
                // One PNG per used sheet lands in the output folder.
                Assert.Equal(2, Directory.GetFiles(folder, "*.png").Length);
                // The status text ends with the output folder.
                Assert.EndsWith(folder, form.Controls.OfType<StatusStrip>().Single().Items[0].Text);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void NothingToOptimizeIsReportedAndWithoutConfigurationOptimizeIsDisabled()
        {
            HostApp app = new HostApp();
            HostDoc doc = app.NewScene("Empty");
            // Without ictb_Cutting the handle is not a cutting part, so the sheet list stays
            // empty.
            doc.AddElement(null, "Handle", eZElementType.eZElementType_Part).SizeMm = new double[] { 100, 20, 20 };
            string folder = Path.Combine(Path.GetTempPath(), "optimizeform-" + Guid.NewGuid().ToString("N"));

            using (FormIcOptimize form = new FormIcOptimize(app, FormIcOptimizeTestSupport.Configuration(folder), false))
            {
                form.Show();
                Assert.Equal(0, FormIcOptimizeTestSupport.Find<DataGridView>(form, "dgvSheetList").Rows.Count);

                Assert.Equal(new[] { "No parts were optimized" }, FormIcOptimizeTestSupport.Click(form, "btnOptimize"));
                Assert.Equal(0, FormIcOptimizeTestSupport.Find<DataGridView>(form, "dgvOptimizedSheets").Rows.Count);
                // Nothing optimised means nothing is written, so the output folder is never
                // created.
                Assert.False(Directory.Exists(folder));
            }
            // With no configuration the window opens, but its optimise button is disabled.
            using (FormIcOptimize form = new FormIcOptimize(app, null, false))
            {
                form.Show();
                Assert.False(FormIcOptimizeTestSupport.Find<Button>(form, "btnOptimize").Enabled);
            }
        }

        [Fact]
        public void ASheetAmountOfZeroLeavesItsPartsUnplacedAndNoStockAtAllIsRefused()
        {
            HostApp app = new HostApp();
            HostDoc doc = app.NewScene("Cabinet");
            FormIcOptimizeTestSupport.Part(doc, null, "Side", "Oak", 700, 500, 19);
            FormIcOptimizeTestSupport.Part(doc, null, "Back", "Pine", 700, 500, 8);
            string folder = Path.Combine(Path.GetTempPath(), "optimizeform-" + Guid.NewGuid().ToString("N"));

            using (FormIcOptimize form = new FormIcOptimize(app, FormIcOptimizeTestSupport.Configuration(folder), false))
            {
                form.Show();
                DataGridView sheetList = FormIcOptimizeTestSupport.Find<DataGridView>(form, "dgvSheetList");
                // Row 1 is pine, the material of Back. Its sheet amount in column 4 set to 0
                // leaves Back unplaced while oak still cuts.
                sheetList.Rows[1].Cells[4].Value = 0;

                Assert.Empty(FormIcOptimizeTestSupport.Click(form, "btnOptimize"));
                DataGridView sheets = FormIcOptimizeTestSupport.Find<DataGridView>(form, "dgvOptimizedSheets");
                Assert.Equal("Oak", ((Sheet2D)sheets.Rows.Cast<DataGridViewRow>().Single().DataBoundItem).Material);
                Assert.Equal("Back", FormIcOptimizeTestSupport.Find<DataGridView>(form, "dgvNotOptimizedParts").Rows.Cast<DataGridViewRow>().Single().Cells["Part"].Value);

                sheetList.Rows[0].Cells[4].Value = 0;
                // Once every sheet amount is 0, the click is refused with a message instead of
                // producing an empty result.
                Assert.Equal(new[] { "Enter a valid sheet quantity" }, FormIcOptimizeTestSupport.Click(form, "btnOptimize"));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TheStoredConfigurationDrawsTheLayoutsAndACancelledFolderDialogKeepsItsFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "optimizeconfiguration-" + Guid.NewGuid().ToString("N"));
            // The configuration folder exists, but the layouts folder named in the file does not.
            Directory.CreateDirectory(folder);
            string layouts = Path.Combine(folder, "layouts");
            // A file as the add-in writes it from the defaults, with its own sheet colour and a
            // folder that no longer exists.
            Serializer.Save(new OptimizeConfiguration { ColorSheet = Color.Yellow, OutputFolderOptimize = layouts }, Path.Combine(folder, "OptimizeConfiguration.xml"));
            // Reads the stored file from the given configuration folder.
            OptimizeConfiguration configuration = new OptimizeConfiguration(new ConfigurationLocation { ConfigurationFolder = folder });
            // The missing output folder makes reading open a dialog. ToolboxBoxes closes it
            // unanswered, and the stored path is kept, as the layouts below land in it.
            using (ToolboxBoxes boxes = new ToolboxBoxes(dialog: dialog => dialog.Close()))
            {
                // Reading still reports success after the cancelled dialog.
                Assert.True(configuration.ReadConfigurationFile());
            }

            HostApp app = new HostApp();
            HostDoc doc = app.NewScene("Remnants");
            // Each leaves a strip along its sheet below the default minimum width of a remnant:
            // 565 mm of oak (600 for boards), 285 mm of steel (300 for sheet metal).
            FormIcOptimizeTestSupport.Part(doc, null, "Top", "Oak", 2700, 1500, 19);
            FormIcOptimizeTestSupport.Part(doc, null, "Plate", "Steel", 2900, 1200, 0, eZElementType.eZElementType_SheetMetal).ThicknessMm = 2;
            // The configuration read from the file, not a fresh default, drives this optimisation.
            using (FormIcOptimize form = new FormIcOptimize(app, new CommonConfiguration(null, configuration, null), false))
            {
                form.Show();
                Assert.Empty(FormIcOptimizeTestSupport.Click(form, "btnOptimize"));

                List<Bitmap> sheets = FormIcOptimizeTestSupport.Find<DataGridView>(form, "dgvOptimizedSheets").Rows.Cast<DataGridViewRow>().Select(r => ((Sheet2D)r.DataBoundItem).Layout).ToList();
                // The layouts folder now exists, with one image per sheet.
                Assert.Equal(2, Directory.GetFiles(layouts, "*.png").Length);
                // Samples every fifth pixel in each direction for an exact colour match, so a
                // region narrower than 5 px can be missed.
                Func<Bitmap, Color, bool> shows = (layout, color) => Enumerable.Range(0, layout.Width / 5).Any(x => Enumerable.Range(0, layout.Height / 5).Any(y => layout.GetPixel(x * 5, y * 5).ToArgb() == color.ToArgb()));
                // The top-right pixel of each layout is drawn in the sheet colour read from the
                // file.
                Assert.All(sheets, layout => Assert.Equal(Color.Yellow.ToArgb(), layout.GetPixel(layout.Width - 1, 0).ToArgb()));
                // Strips narrower than the remnant minimum are drawn as waste and never in the
                // remnant colour.
                Assert.All(sheets, layout => Assert.True(shows(layout, configuration.ColorWaste) && !shows(layout, configuration.ColorRest)));
            }
            Directory.Delete(folder, true);
        }
    }

    /// <summary>Scene parts, a configuration in a temp folder, and clicks that read and close the message boxes.</summary>
    internal static class FormIcOptimizeTestSupport
    {
        internal static CommonConfiguration Configuration(string folder)
        {
            // Only the optimise part is set, with its output folder; the other two parts stay
            // null.
            return new CommonConfiguration(null, new OptimizeConfiguration { OutputFolderOptimize = folder }, null);
        }

        internal static HostElement Part(HostDoc doc, HostElement parent, string name, string material, double length, double width, double thickness, eZElementType type = eZElementType.eZElementType_Part)
        {
            // The size is length, width and thickness in mm, and ictb_Cutting set to 1 is what
            // puts the part into the sheet list.
            HostElement part = doc.AddElement(parent, name, type);
            part.SizeMm = new double[] { length, width, thickness };
            part.SetProperty("ictb_Cutting", "1");
            part.SetProperty("ictb_Material", material);
            return part;
        }

        internal static T Find<T>(Form form, string name) where T : Control
        {
            // Searches the whole control tree. Single throws when the name is missing or found
            // twice, and the cast throws on a control of another type.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Clicks the button and returns the texts of the message boxes shown meanwhile, closing them.</summary>
        internal static List<string> Click(Form form, string button)
        {
            // Each box text is cut after its first ": ", which drops the caption prefix so that
            // tests compare only the message.
            return TestSupport.MessageBoxes(() => Find<Button>(form, button).PerformClick()).Select(box => box.Substring(box.IndexOf(": ") + 2)).ToList();
        }
    }
}
