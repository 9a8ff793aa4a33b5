/*
 * Checks the optimiser's cost and time calculation in two ways. End to end, a small cabinet scene
 * is optimised through the window, and its calculation XML and summary grid are compared with
 * figures worked out by hand. Directly, Calculation objects are built from made-up sheets,
 * edgebands, CNC items and sheet-metal items. The support class turns scene parts into edged or
 * purchased parts, wraps a placed part on a default-sized sheet, and fills every item list a test
 * leaves out with an empty one. Rates a test does not set keep the OptimizeConfiguration defaults
 * that the figures rest on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Calronia.Optimize;
using Calronia.Optimize.Enumeration;
using IcToolbox;
using IcToolbox.Configuration;
using IcToolbox.Custom;
using interop.ICApiIronCAD;
using Xunit;

namespace CalroniaAddin.Tests
{
    public class CalculationTests
    {
        /// <summary>
        /// Quantity 2 doubles every instance: the side is present twice (part and link), so there
        /// are four sides, two tops and three handle instances, which give six purchased handles.
        /// </summary>
        [Fact]
        public void OptimizeWithCalculationWritesItsXmlAndShowsItsTotals()
        {
            // Each run gets its own folder for the XML and layouts. It is deleted at the end only
            // when every assertion before it has passed.
            string folder = Path.Combine(Path.GetTempPath(), "calculation-" + Guid.NewGuid().ToString("N"));
            HostApp app = new HostApp();
            HostDoc doc = app.NewScene("Cabinet");
            HostElement cabinet = doc.AddElement(null, "Cabinet", eZElementType.eZElementType_Assembly);
            // Each side gets ABS1 on L1 and L2 and ABS2 on W1, that is 700 + 700 mm of ABS1 and
            // 500 mm of ABS2, with W2 left bare.
            HostElement side = CalculationTestSupport.Edged(FormIcOptimizeTestSupport.Part(doc, cabinet, "Side", "Oak", 700, 500, 19), "ABS1", "ABS1", "ABS2");
            // The linked copy is a second instance of the same part, so the side counts twice per
            // cabinet.
            doc.AddElement(cabinet, "Side", eZElementType.eZElementType_Part).LinkTo(side);
            // Switched, so its L1 band runs along the 600 mm side.
            HostElement top = CalculationTestSupport.Edged(FormIcOptimizeTestSupport.Part(doc, cabinet, "Top", "Oak", 1800, 600, 19), "ABS1");
            top.SetProperty("ictb_SwitchLW", "True");
            // Marking the top for CNC makes it the one CNC panel, and the features of its
            // Drillings group are what the CNC figure counts.
            top.SetProperty("ictb_Cnc", "True");
            HostElement drillings = doc.AddElement(top, "Drillings", eZElementType.eZElementType_Group);
            // A subtracting feature and a cut-with-body feature: together the two features per
            // panel in the CNC figure.
            doc.AddElement(drillings, "Hole", eZElementType.eZElementType_Feature).OperationType = eZOperationType.zSub;
            doc.AddElement(drillings, "Groove", eZElementType.eZElementType_Feature).OperationType = eZOperationType.zCutWithBody;
            // The handle, its link and the spare all share part number H-128, so the XML merges
            // them into one purchase row.
            HostElement handle = CalculationTestSupport.Purchase(doc, cabinet, "Handle", "H-128");
            doc.AddElement(cabinet, "Handle", eZElementType.eZElementType_Part).LinkTo(handle);
            CalculationTestSupport.Purchase(doc, cabinet, "Spare handle", "H-128");

            CommonConfiguration configuration = FormIcOptimizeTestSupport.Configuration(folder);
            configuration.OptimizeConfiguration.CreateCalculationXml = true;
            configuration.OptimizeConfiguration.CreateCalculationSummary = true;
            // Sheet-metal rates are set although the scene has no sheet metal; the wood cutting
            // figures below must come out unchanged.
            configuration.OptimizeConfiguration.SheetmetalCuttingSheetChangeTimeSetup = 600;
            configuration.OptimizeConfiguration.SheetmetalCuttingSpeed = 5;
            // The third argument turns the calculation on; the second test shows that with false
            // neither the group box nor the XML appears.
            using (FormIcOptimize form = new FormIcOptimize(app, configuration, true))
            {
                form.Show();
                FormIcOptimizeTestSupport.Find<NumericUpDown>(form, "nudQuantity").Value = 2;
                Assert.Empty(FormIcOptimizeTestSupport.Click(form, "btnOptimize"));

                // Each row of the optimised-sheets grid is bound to a Sheet2D, and only one oak
                // sheet is expected.
                List<Sheet2D> sheets = FormIcOptimizeTestSupport.Find<DataGridView>(form, "dgvOptimizedSheets").Rows.Cast<DataGridViewRow>().Select(r => (Sheet2D)r.DataBoundItem).ToList();
                Assert.Equal(new[] { "Oak" }, sheets.Select(s => s.Material));
                string path = Path.Combine(folder, "Cabinet_Calculation.xml");
                XElement xml = XDocument.Load(path).Root;
                // Reads a top-level total from the XML with the invariant culture, since the file
                // writes decimal points.
                Func<string, decimal> total = name => decimal.Parse(xml.Element(name).Value, CultureInfo.InvariantCulture);

                // By hand: one sheet, cut at 20 m/min, 300 s setup, 120 s per sheet.
                decimal cuttingTime = Math.Ceiling((300 + 120 + (decimal)sheets[0].CuttingLength * 3) / 60);
                Assert.Equal(cuttingTime, total("CuttingTimeTotal"));
                Assert.Equal(58.51m, total("CuttingCostsMaterial"));
                // ABS1 (700 + 700) x 4 + 600 x 2 = 6800 mm, ABS2 500 x 4 = 2000 mm at 2 m/min:
                // 300 + 2 x 90 + 204 + 60 = 744 s, 13 min at 1; material 8.8 m x 0.50.
                Assert.Equal(new[] { "ABS1:6800", "ABS2:2000" }, xml.Element("CalculationItemEdgband").Elements().Select(e => e.Element("Material").Value + ":" + e.Element("Length").Value));
                Assert.Equal(13m, total("EdgebandingTimeTotal"));
                // Time and material add up: 13 min at rate 1 plus 4.40 for material makes 17.40.
                Assert.Equal(17.40m, total("EdgebandingCostsTotal"));
                // Two panels with two features: 300 + 2 x 30 + 4 x 5 = 380 s, 7 min at 2.
                Assert.Equal(7m, total("CncTimeTotal"));
                // 7 min at the CNC rate of 2 is 14.
                Assert.Equal(14m, total("CncCostsTotal"));
                XElement purchase = xml.Element("CalculationItemsPurchase").Elements().Single();
                // Quantity 6 is three H-128 instances times the quantity box of 2.
                Assert.Equal("H-128 6", purchase.Element("PartNumber").Value + " " + purchase.Element("Quantity").Value);
                Assert.Equal(59.94m, total("PurchaseItemsCostsTotal"));
                // 300 s setup + 6 cut parts x 90 s + 6 handles x 90 s = 23 min at 1.
                Assert.Equal(23m, total("AssemblyTimeTotal"));
                // Cutting time is priced at 2 per minute, as the third test also shows, and
                // assembly at 1, so its 23 min adds 23.
                decimal costs = cuttingTime * 2 + 58.51m + 17.40m + 14m + 23m + 59.94m;
                Assert.Equal(costs, total("CostsTotal"));
                // TimeTotal adds the whole-minute cutting, edgebanding, CNC and assembly times;
                // purchase items add cost but no time.
                Assert.Equal(cuttingTime + 13 + 7 + 23, total("TimeTotal"));

                Assert.True(FormIcOptimizeTestSupport.Find<GroupBox>(form, "grpCalculation").Visible);
                // Maps each grid row from the label in its first cell to the value in its second;
                // ToDictionary throws if two rows share a label.
                Dictionary<string, object> shown = FormIcOptimizeTestSupport.Find<DataGridView>(form, "dgvCalculation").Rows.Cast<DataGridViewRow>().ToDictionary(r => (string)r.Cells[0].Value, r => r.Cells[1].Value);
                Assert.Equal(costs, shown["Total costs"]);
                // Per-item costs divide by the quantity of 2 and round to cents.
                Assert.Equal(Math.Round(costs / 2, 2), shown["Costs per item"]);
                Assert.Equal(14m, shown["CNC costs"]);
                // The first status item ends with the path of the XML just written.
                Assert.EndsWith(path, form.Controls.OfType<StatusStrip>().Single().Items[0].Text);
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Two windows share one configuration. With false the calculation is not made at all; with
        /// true and XML writing off, only the grid is filled.
        /// </summary>
        [Fact]
        public void TheCalculationIsMadeOnlyWhenEnabledAndWrittenOnlyWhenSet()
        {
            HostApp app = new HostApp();
            HostDoc doc = app.NewScene("Cabinet");
            FormIcOptimizeTestSupport.Part(doc, null, "Side", "Oak", 700, 500, 19);
            string folder = Path.Combine(Path.GetTempPath(), "calculation-" + Guid.NewGuid().ToString("N"));
            CommonConfiguration configuration = FormIcOptimizeTestSupport.Configuration(folder);
            configuration.OptimizeConfiguration.CreateCalculationXml = true;
            configuration.OptimizeConfiguration.CreateCalculationSummary = true;

            using (FormIcOptimize form = new FormIcOptimize(app, configuration, false))
            {
                form.Show();
                Assert.Empty(FormIcOptimizeTestSupport.Click(form, "btnOptimize"));
                Assert.False(FormIcOptimizeTestSupport.Find<GroupBox>(form, "grpCalculation").Visible);
                // Although CreateCalculationXml is set, no XML is written while the calculation is
                // off.
                Assert.Empty(Directory.GetFiles(folder, "*.xml"));
            }

            configuration.OptimizeConfiguration.CreateCalculationXml = false;
            using (FormIcOptimize form = new FormIcOptimize(app, configuration, true))
            {
                form.Show();
                Assert.Empty(FormIcOptimizeTestSupport.Click(form, "btnOptimize"));
                // The summary grid still shows its 25 rows when no XML is written.
                Assert.Equal(25, FormIcOptimizeTestSupport.Find<DataGridView>(form, "dgvCalculation").Rows.Count);
                Assert.Empty(Directory.GetFiles(folder, "*.xml"));
            }
            // The optimise runs have left files in the folder, so it exists to be deleted.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Two wood sheets with 3 and 2 placed parts and one sheet-metal sheet with 4; each kind is
        /// timed and priced in its own rows.
        /// </summary>
        [Fact]
        public void WoodAndSheetMetalSheetsAreTimedWithTheirOwnRates()
        {
            List<Sheet2D> sheets = new List<Sheet2D>
            {
                CalculationTestSupport.Sheet(RawMaterialType.SheetWood, 12000, 3),
                CalculationTestSupport.Sheet(RawMaterialType.SheetWood, 12000, 2),
                CalculationTestSupport.Sheet(RawMaterialType.SheetMetal, 5000, 4),
            };
            // Only the sheet-change setup is set; every other rate keeps its default.
            OptimizeConfiguration cfg = new OptimizeConfiguration { SheetmetalCuttingSheetChangeTimeSetup = 600 };
            Calculation calculation = CalculationTestSupport.Calculation(cfg, sheets: sheets);

            // Wood: 300 + 2 x 120 + 24 m / 20 x 60 = 612 s, 11 min at 2; two sheets of 5.88 m2 at 9.95.
            Assert.Equal(11m, calculation.CuttingTimeTotal);
            Assert.Equal(22m, calculation.CuttingCosts);
            // Two wood sheets of 5.88 m2 make 11.76 m2, and at 9.95 that is 117.012, given as
            // 117.01.
            Assert.Equal(117.01m, calculation.CuttingCostsMaterial);
            // Sheet metal: 120 + 600 + 5 m / 10 x 60 = 750 s, 13 min at 2; 4.5 m2 at 9.95.
            Assert.Equal(13m, calculation.SheetmetalCuttingTimeTotal);
            Assert.Equal(26m, calculation.SheetmetalCuttingCosts);
            // 4.5 m2 x 9.95 = 44.775, given as 44.78.
            Assert.Equal(44.78m, calculation.SheetmetalCostsCuttingMaterial);
            // Every placed part is assembled: 300 + 9 x 90 = 1110 s.
            Assert.Equal(9, calculation.AssemblyOptimizeItemCount);
            // Assembly time is not rounded up to whole minutes: 1110 s stays 18.5 min.
            Assert.Equal(18.5m, calculation.AssemblyTimeTotal);
            // The totals hold both cutting rows.
            Assert.Equal(42.5m, calculation.TimeTotal);
            // 11 + 13 + 18.5 = 42.5 min of time. The cost total adds both cutting time costs, both
            // material costs and 18.5 for assembly at rate 1.
            Assert.Equal(22m + 117.01m + 26m + 44.78m + 18.5m, calculation.CostsTotal);
            // Read again, from its cache.
            Assert.Equal(11m, calculation.CuttingTimeTotal);
        }

        /// <summary>
        /// Even an empty calculation books the 300 s assembly setup, while steps with no items book
        /// nothing.
        /// </summary>
        [Fact]
        public void SetupTimesCountOnlyForStepsWithItemsButAssemblyAlwaysHasOne()
        {
            OptimizeConfiguration cfg = new OptimizeConfiguration { CncCostRate = 3, EdgebandingCostRate = 1 };
            Calculation empty = CalculationTestSupport.Calculation(cfg, quantity: 2);
            Assert.Equal(new[] { 0m, 0m, 0m, 0m }, new[] { empty.CuttingTimeTotal, empty.EdgebandingTimeTotal, empty.CncTimeTotal, empty.SheetmetalBendingTimeTotal });
            // 300 s is 5 min, and at rate 1 over a quantity of 2 that is 2.5 per item.
            Assert.Equal(5m, empty.TimeTotal);
            Assert.Equal(2.5m, empty.CostsTotalPerItem);

            HostElement panel = new HostApp().NewScene("Panel").AddElement(null, "Panel", eZElementType.eZElementType_Part);
            // One panel element backs both CNC items, which still count as two. The edgeband
            // lengths are in mm with a price of 0 for none. The sheet-metal item's 3 costs 300 s
            // each on top of a 600 s setup.
            Calculation calculation = CalculationTestSupport.Calculation(cfg,
                edgebands: new List<CalculationItemEdgband> { new CalculationItemEdgband("ABS1", "", 2500, 0), new CalculationItemEdgband("ABS2", "", 1500, 4m) },
                cnc: new List<CalculationItemCnc> { new CalculationItemCnc(panel, 10), new CalculationItemCnc(panel, 0) },
                sheetmetal: new List<CalculationItemSheetmetal> { new CalculationItemSheetmetal("Bracket", "Steel", 3) });

            // 300 + 2 x 90 + 2.5 / 2 x 60 + 1.5 / 2 x 60 = 600 s; a band without a price takes the default.
            Assert.Equal(10m, calculation.EdgebandingTimeTotal);
            // Prices read back per band: ABS1's 0 has become the default 0.5, and ABS2 keeps its
            // 4.
            Assert.Equal(new[] { 0.5m, 4m }, calculation.ItemsEdgeBand.Select(e => e.Price));
            // 300 + 2 x 30 + 10 x 5 = 410 s, 7 min at the CNC rate.
            Assert.Equal(7m, calculation.CncTimeTotal);
            // The second CNC argument counts features at 5 s each, so 10 and 0 add 50 s to the
            // setup and 30 s per item: 410 s rounds up to 7 min, which at rate 3 is 21.
            Assert.Equal(21m, calculation.CncCostsTotal);
            // 600 + 3 x 300 = 1500 s.
            Assert.Equal(25m, calculation.SheetmetalBendingTimeTotal);
        }
    }

    /// <summary>Edged and purchased scene parts, optimised sheets and a calculation over given items.</summary>
    internal static class CalculationTestSupport
    {
        /// <summary>
        /// Assigns the names in the order L1, L2, W1, W2, so fewer names leave the later edges
        /// unset; at most four names are accepted.
        /// </summary>
        internal static HostElement Edged(HostElement part, params string[] edges)
        {
            string[] names = { "ictb_L1", "ictb_L2", "ictb_W1", "ictb_W2" };
            for (int i = 0; i < edges.Length; i++)
            {
                // An entry at position i goes to the edge at the same position of the name table.
                part.SetProperty(names[i], edges[i]);
            }
            return part;
        }

        internal static HostElement Purchase(HostDoc doc, HostElement parent, string name, string partNumber)
        {
            // A 128 x 10 x 30 mm part with the given BOM part number. It has no ictb_Cutting, only
            // ictb_Purchase, so it is listed as bought in.
            HostElement part = doc.AddElement(parent, name, eZElementType.eZElementType_Part);
            part.SizeMm = new double[] { 128, 10, 30 };
            part.BOMPartNumber = partNumber;
            part.SetProperty("ictb_Purchase", "True");
            return part;
        }

        /// <summary>A default-sized sheet (9.95 per m2) holding one part placed the given number of times.</summary>
        internal static Sheet2D Sheet(RawMaterialType type, double cuttingLengthMm, int parts)
        {
            // Wood sheets are 2800 x 2100 x 19 oak, and any other type is 3000 x 1500 x 2 steel.
            bool wood = type == RawMaterialType.SheetWood;
            RawMaterial rawMaterial = new RawMaterial(1, wood ? 2800 : 3000, wood ? 2100 : 1500, wood ? 19 : 2, wood ? "Oak" : "Steel", 0, 99, 0, 9.95m, type);
            OptimizePartList2D placed = new OptimizePartList2D();
            // The part record carries the count and is placed that many times, so the parts placed
            // on the sheet equal the parts argument.
            placed.Add(new OptimizePart2D(new Part2D(1, "Part", 500, 400, rawMaterial.Thickness, rawMaterial.Material, 1, parts), parts));
            // The cutting length goes in as mm; the tests' time figures read 12000 as 12 m.
            return new Sheet2D(rawMaterial, placed, 0, null, cuttingLengthMm);
        }

        internal static Calculation Calculation(OptimizeConfiguration cfg, int quantity = 1, List<Sheet2D> sheets = null, List<CalculationItemEdgband> edgebands = null,
            List<CalculationItemCnc> cnc = null, List<CalculationItemSheetmetal> sheetmetal = null)
        {
            // Each sheet feeds both an optimise item and a sheet item, so a null list becomes
            // empty before both projections.
            sheets = sheets ?? new List<Sheet2D>();
            // Only the optimise part of the configuration is set. Purchase and production items
            // are always empty, and every other list not given becomes empty.
            return new Calculation("Test", quantity, new CommonConfiguration(null, cfg, null), edgebands ?? new List<CalculationItemEdgband>(), cnc ?? new List<CalculationItemCnc>(),
                new List<CalculationItemPurchase>(), new List<CalculationItemProduction>(), sheets.Select(s => new CalculationItemOptimize(s)).ToList(),
                sheets.Select(s => new CalculationItemSheet(s)).ToList(), sheetmetal ?? new List<CalculationItemSheetmetal>());
        }
    }
}
