/*
 * Exercises the sheet optimizer end to end and checks, for each material result, which part
 * quantities were placed on sheets and which were left over. Each test builds sheets and parts,
 * runs them through Optimize and reads the results. One test also checks the drawn sheet bitmap
 * and the PNG files written to a temp folder. The last test builds a Result2D by hand to check the
 * summary's grouping and totals.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Calronia.Optimize;
using Calronia.Optimize.Enumeration;
using Xunit;

namespace CalroniaAddin.Tests
{
    public class Optimize2DTests
    {
        /// <summary>
        /// Returns whatever the OptimizationFinished handler captured. The list is read as soon as
        /// DoOptimization returns, so the helper relies on the event having been raised by then;
        /// otherwise it returns null. Missing settings fall back to a new OptimizeSettings, and the
        /// cost and layout settings are always defaults.
        /// </summary>
        private static List<Result2D> Optimize(RawMaterialList sheets, PartList2D parts, OptimizeSettings settings = null)
        {
            List<Result2D> results = null;
            Optimize2D optimization = new Optimize2D();
            optimization.OptimizationFinished += (sender, e) => results = e.result;
            optimization.DoOptimization(sheets, parts, settings ?? new OptimizeSettings(), new CostPriceSettings(), new SheetLayoutSettings());
            // Disposed once the results are held; the tests go on to read sheets and bitmaps from
            // them.
            optimization.Dispose();
            return results;
        }

        private static RawMaterialList Sheets(params RawMaterial[] sheets)
        {
            RawMaterialList list = new RawMaterialList();
            foreach (RawMaterial sheet in sheets) list.Add(sheet);
            return list;
        }

        private static PartList2D Parts(params Part2D[] parts)
        {
            PartList2D list = new PartList2D();
            foreach (Part2D part in parts) list.Add(part);
            return list;
        }

        /// <summary>
        /// Adds up OptimizeQuantity over every entry carrying the part id, so a part split over
        /// several entries is counted whole; an absent part gives 0.
        /// </summary>
        private static int Quantity(OptimizePartList2D list, int partId)
        {
            return list.List.Where(x => x.Part.Id == partId).Sum(x => x.OptimizeQuantity);
        }

        [Fact]
        public void TwoMaterialsAreOptimizedOnTheirOwnSheetsAndDrawnToDisk()
        {
            // A new folder for each run (a Guid in N format has no hyphens) keeps files from other
            // runs out of the PNG count below.
            string folder = Path.Combine(Path.GetTempPath(), "optimize2d-" + Guid.NewGuid().ToString("N"));
            OptimizeSettings settings = new OptimizeSettings { ResultLayoutToDisk = true, ResultOutputFolder = folder };
            RawMaterialList sheets = Sheets(
                new RawMaterial(0, 2800, 2070, 19, "Oak", 0, 2, 0, 15m, RawMaterialType.SheetWood),
                new RawMaterial(1, 1000, 500, 2, "Steel", 0, 1, 0, 40m, RawMaterialType.SheetMetal));
            // The flag before the quantity allows turning (1) or forbids it (0), as the rotation
            // test shows: Side may turn and comes four times, Top is fixed, and the steel plates
            // may not turn.
            PartList2D parts = Parts(
                new Part2D(1, "Side", 700, 500, 19, "Oak", 1, 4),
                new Part2D(2, "Top", 1800, 600, 19, "Oak", 0, 1),
                new Part2D(3, "Plate", 600, 400, 2, "Steel", 0, 2));

            List<Result2D> results = Optimize(sheets, parts, settings);

            // One result per material is expected, with oak first and steel second.
            Assert.Equal(2, results.Count);
            Result2D oak = results[0], steel = results[1];
            Assert.Single(oak.OptimizeSheetList.List);
            Assert.Equal(4, Quantity(oak.PartListOptimized, 1));
            Assert.Equal(1, Quantity(oak.PartListOptimized, 2));
            Assert.True(oak.AllPartsOptimize);
            Assert.Equal("Steel", steel.OptimizeSheetList.Material);
            // A 1000 x 500 sheet takes one unturned 600 x 400 plate; the 400 x 500 strip beside it
            // and the 600 x 100 strip below are both too small, so the second plate is expected
            // among the parts not placed.
            Assert.Equal(1, Quantity(steel.PartListOptimized, 3));
            Assert.Equal(1, Quantity(steel.PartListNotOptimized, 3));

            Sheet2D oakSheet = oak.OptimizeSheetList.List[0];
            // Percent of the sheet covered: 4 x 700 x 500 = 1,400,000 plus 1800 x 600 = 1,080,000
            // makes 2,480,000 of 2800 x 2070 = 5,796,000 mm², about 42.79, compared to two
            // decimals.
            Assert.Equal(100.0 * (4 * 700 * 500 + 1800 * 600) / (2800 * 2070), oakSheet.SurfaceCovered, 2);
            Assert.True(oakSheet.CuttingLength > 0);
            // The layout must show at least one pixel in the default colour for placed parts; the
            // scan samples every fifth pixel in both directions and stops at the first hit.
            Color part = new SheetLayoutSettings().ColorOptimizedPart;
            Bitmap layout = oakSheet.Layout;
            bool drawn = false;
            for (int x = 0; x < layout.Width && !drawn; x += 5)
                for (int y = 0; y < layout.Height && !drawn; y += 5)
                    drawn = layout.GetPixel(x, y).ToArgb() == part.ToArgb();
            Assert.True(drawn);
            string[] files = Directory.GetFiles(folder, "*.png");
            // Two images are expected, the oak sheet and the steel sheet, and the oak file is
            // matched only by its leading material and size.
            Assert.Equal(2, files.Length);
            Assert.Contains(files, f => Path.GetFileName(f).StartsWith("Oak 2800x2070x19mm_[1_1]"));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void PartLargerThanEverySheetIsNotOptimizedWithItsFullQuantity()
        {
            // Both materials have 2800 x 2070 sheets. Giant fits neither way (3000 > 2800, and
            // turned, 3000 > 2070), and Huge at 2900 is too long for either side.
            RawMaterialList sheets = Sheets(
                new RawMaterial(0, 2800, 2070, 19, "Oak", 0, 2, 0, 15m, RawMaterialType.SheetWood),
                new RawMaterial(1, 2800, 2070, 19, "Pine", 0, 2, 0, 15m, RawMaterialType.SheetWood));
            PartList2D parts = Parts(
                new Part2D(1, "Side", 700, 500, 19, "Oak", 1, 2),
                new Part2D(2, "Giant", 3000, 2500, 19, "Oak", 1, 2),
                new Part2D(3, "Huge", 2900, 100, 19, "Pine", 1, 3));

            List<Result2D> results = Optimize(sheets, parts);

            // Beside placed parts, and alone in its material so that no sheet is used at all.
            Assert.Equal(2, Quantity(results[0].PartListNotOptimized, 2));
            // The two Sides are placed, so Giant is the only entry left over for oak.
            Assert.Single(results[0].PartListNotOptimized.List);
            Assert.Empty(results[1].OptimizeSheetList.List);
            Assert.Equal(3, Quantity(results[1].PartListNotOptimized, 3));
            Assert.Single(results[1].PartListNotOptimized.List);
        }

        [Fact]
        public void PartThatMayNotRotateIsNotTurnedToFit()
        {
            // The door is 2500 long against a sheet 2070 high, so it fits only turned, as 2500 x
            // 1000; the flag before the quantity decides whether that turn is allowed.
            RawMaterialList sheets = Sheets(new RawMaterial(0, 2800, 2070, 19, "Oak", 0, 1, 0, 15m, RawMaterialType.SheetWood));

            List<Result2D> fixedGrain = Optimize(sheets, Parts(new Part2D(1, "Door", 1000, 2500, 19, "Oak", 0, 1)));
            List<Result2D> free = Optimize(sheets, Parts(new Part2D(1, "Door", 1000, 2500, 19, "Oak", 1, 1)));

            Assert.Equal(1, Quantity(fixedGrain[0].PartListNotOptimized, 1));
            Assert.Equal(1, Quantity(free[0].OptimizeSheetList.List[0].OptimizePartList, 1));
        }

        [Fact]
        public void SummaryGroupsEqualSheetsAndAddsTheirTotals()
        {
            RawMaterial oak = new RawMaterial(0, 2000, 1000, 19, "Oak", 0, 3, 0, 10m, RawMaterialType.SheetWood);
            Part2D side = new Part2D(1, "Side", 700, 500, 19, "Oak", 1, 3);
            OptimizePartList2D onSheet = new OptimizePartList2D();
            onSheet.Add(new OptimizePart2D(side, 3));
            OptimizeSheetList2D sheets = new OptimizeSheetList2D();
            // The two sheets carry 50 and 30 as their third argument and 12000 and 6000 as their
            // last; the expected totals are 40, the mean of 50 and 30, and 18, from 12000 + 6000.
            sheets.Add(new Sheet2D(oak, onSheet, 50, null, 12000));
            sheets.Add(new Sheet2D(oak, new OptimizePartList2D(), 30, null, 6000));
            CostPriceSettings costs = new CostPriceSettings { CuttingSpeed = 6, SetupTimeSheet = 60, CostRate = 2m };

            OptimizeSummary2D summary = Assert.Single(new Result2D(sheets, onSheet, new OptimizePartList2D(), costs).Summary());

            // Both sheets are of one raw material, so the summary holds a single group of quantity
            // 2; the empty second sheet still counts.
            Assert.Equal(2, summary.Quantity);
            Assert.Equal(18m, summary.CuttingLength);
            Assert.Equal(40m, summary.NetUsage);
            // 2 sheet changes of 60 s plus 18 m at 6 m/min: 300 s = 5 min.
            Assert.Equal(5m, summary.CuttingTime);
            // The 5 minutes at CostRate 2 give the 10 expected here.
            Assert.Equal(10m, summary.CuttingCosts);
            // 40 matches the two 2000 x 1000 sheets, 4 m² in all, at a price of 10.
            Assert.Equal(40m, summary.MaterialCosts);
            // Only the first sheet holds parts, so the group lists the single Side entry.
            Assert.Single(summary.Cast<OptimizePart2D>());
        }
    }
}
