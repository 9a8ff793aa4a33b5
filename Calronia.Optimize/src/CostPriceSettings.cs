/*
 * Holds cutting speeds, setup times and cost rates as plain settable values, each with a
 * sheet-metal twin; Optimize1D passes it unchanged into every Result1D it builds.
 */
namespace Calronia.Optimize
{
    using System;

    public class CostPriceSettings
    {

        public CostPriceSettings()
        {
        }

        public Int32 CuttingSpeed { get; set; }

        public Int32 CuttingSpeedSheetmetal { get; set; }

        public Int32 SetupTime { get; set; }

        public Int32 SetupTimeSheetmetal { get; set; }

        public Int32 SetupTimeSheet { get; set; }

        public Int32 SetupTimeSheetSheetMetal { get; set; }

        public Decimal CostRate { get; set; }

        public Decimal CostRateSheetMetal { get; set; }
    }
}
