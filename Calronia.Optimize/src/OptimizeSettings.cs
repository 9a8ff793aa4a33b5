/*
 * Holds the tuning values for a cutting run, with separate plain and sheet-metal members for blade
 * width, the four edge trims and the minimum remnant size. The constructor sets defaults for every
 * property except ResultOutputFolder, which stays null. Most setters store the value as given, but
 * the two blade widths are multiplied by 100 on set and returned scaled, and the two minimum
 * surfaces are rounded to two decimals. OptimalRepository2D reads the trims and picks a set by
 * raw-material type; Optimize1D reads TimeOutSheet, ResultLayoutToDisk and ResultOutputFolder.
 */
namespace Calronia.Optimize
{
    using System;
    using Calronia.Optimize.Enumeration;

    public class OptimizeSettings
    {
        private Int32 m_OptimizationLevel;
        private Int32 m_RandomSeed;
        /// <summary>
        /// Stored in hundredths; the getter returns the scaled value.
        /// </summary>
        private Int32 m_BladeWidthCutting;
        private Int32 m_BladeWidthSheetmetalCutting;
        private Int32 m_TrimSheetTopCutting;
        private Int32 m_TrimSheetBottomCutting;
        private Int32 m_TrimSheetLeftCutting;
        private Int32 m_TrimSheetRightCutting;
        private Int32 m_TrimSheetTopSheetmetalCutting;
        private Int32 m_TrimSheetBottomSheetmetalCutting;
        private Int32 m_TrimSheetLeftSheetmetalCutting;
        private Int32 m_TrimSheetRightSheetmetalCutting;
        private Decimal m_ReminantMinimumSurfaceCutting;
        private Int32 m_ReminantMinimumWidthCutting;
        private Int32 m_ReminantMinimumLengthCutting;
        private Decimal m_ReminantMinimumSurfaceSheetmetalCutting;
        private Int32 m_ReminantMinimumWidthSheetmetalCutting;
        private Int32 m_ReminantMinimumLengthSheetmetalCutting;
        private OptimizeType m_OptimizeType;
        private String m_ResultOutputFolder;
        private Int32 m_TimeOutSheet;
        private Int32 m_TimeOutTotal;
        private Boolean m_UseAlternativeSheetSize;
        private Boolean m_UseAlternativeSheetSizeSelfCreated;
        private Boolean m_ResultLayoutToDisk;

        public OptimizeSettings()
        {
            // Goes through the setter, so the value stored and read back is 500; sheet metal gets
            // 0.
            this.BladeWidthCutting = 5;
            this.BladeWidthSheetmetalCutting = 0;
            this.OptimizationLevel = 50;
            this.RandomSeed = 1;
            this.OptimizeType = OptimizeType.GuillotineMultiStage;
            // Trims stay in whole units here; OptimalRepository2D multiplies them by 100 when
            // loading sheets.
            this.TrimSheetTopCutting = 15;
            this.TrimSheetBottomCutting = 15;
            this.TrimSheetLeftCutting = 15;
            this.TrimSheetRightCutting = 15;
            this.TrimSheetTopSheetmetalCutting = 5;
            this.TrimSheetBottomSheetmetalCutting = 5;
            this.TrimSheetLeftSheetmetalCutting = 5;
            this.TrimSheetRightSheetmetalCutting = 5;
            // Remnant limits default to 1200 by 600 for both plain and sheet-metal cutting.
            this.ReminantMinimumLengthCutting = 1200;
            this.ReminantMinimumWidthCutting = 600;
            // Decimal(12, 0, 0, false, 1) is 12 with one decimal place, i.e. 1.2.
            this.ReminantMinimumSurfaceCutting = new Decimal(12, 0, 0, false, 1);
            this.ReminantMinimumLengthSheetmetalCutting = 1200;
            this.ReminantMinimumWidthSheetmetalCutting = 600;
            this.ReminantMinimumSurfaceSheetmetalCutting = new Decimal(12, 0, 0, false, 1);
            // A TimeOutSheet above 0 makes Optimize1D stop and detach its timer on finish; 0 or
            // less skips that.
            this.TimeOutSheet = 10;
            this.TimeOutTotal = 30;
            this.UseAlternativeSheetSize = false;
            this.UseAlternativeSheetSizeSelfCreated = false;
            this.ResultLayoutToDisk = false;
        }

        public int BladeWidthCutting
        {
            get { return m_BladeWidthCutting; }
            // The value reads back 100 times larger: set 5, get 500, and writing 500 back stores
            // 50000; inputs above 21474836 overflow Int32.
            set { m_BladeWidthCutting = value * 100; }
        }

        public int BladeWidthSheetmetalCutting
        {
            get { return m_BladeWidthSheetmetalCutting; }
            // Same scaling as BladeWidthCutting, so the default 0 stays 0.
            set { m_BladeWidthSheetmetalCutting = value * 100; }
        }

        public int OptimizationLevel
        {
            get { return m_OptimizationLevel; }
            set { m_OptimizationLevel = value; }
        }

        public int RandomSeed
        {
            get { return m_RandomSeed; }
            set { m_RandomSeed = value; }
        }

        public OptimizeType OptimizeType
        {
            get { return m_OptimizeType; }
            set { m_OptimizeType = value; }
        }

        public int TrimSheetTopCutting
        {
            get { return m_TrimSheetTopCutting; }
            set { m_TrimSheetTopCutting = value; }
        }

        public int TrimSheetBottomCutting
        {
            get { return m_TrimSheetBottomCutting; }
            set { m_TrimSheetBottomCutting = value; }
        }

        public int TrimSheetLeftCutting
        {
            get { return m_TrimSheetLeftCutting; }
            set { m_TrimSheetLeftCutting = value; }
        }

        public int TrimSheetRightCutting
        {
            get { return m_TrimSheetRightCutting; }
            set { m_TrimSheetRightCutting = value; }
        }

        public int TrimSheetTopSheetmetalCutting
        {
            get { return m_TrimSheetTopSheetmetalCutting; }
            set { m_TrimSheetTopSheetmetalCutting = value; }
        }

        public int TrimSheetBottomSheetmetalCutting
        {
            get { return m_TrimSheetBottomSheetmetalCutting; }
            set { m_TrimSheetBottomSheetmetalCutting = value; }
        }

        public int TrimSheetLeftSheetmetalCutting
        {
            get { return m_TrimSheetLeftSheetmetalCutting; }
            set { m_TrimSheetLeftSheetmetalCutting = value; }
        }

        public int TrimSheetRightSheetmetalCutting
        {
            get { return m_TrimSheetRightSheetmetalCutting; }
            set { m_TrimSheetRightSheetmetalCutting = value; }
        }

        public int ReminantMinimumLengthCutting
        {
            get { return m_ReminantMinimumLengthCutting; }
            set { m_ReminantMinimumLengthCutting = value; }
        }

        public int ReminantMinimumWidthCutting
        {
            get { return m_ReminantMinimumWidthCutting; }
            set { m_ReminantMinimumWidthCutting = value; }
        }

        public Decimal ReminantMinimumSurfaceCutting
        {
            get { return m_ReminantMinimumSurfaceCutting; }
            // Math.Round's default to-even rule applies: 1.235 becomes 1.24 and 1.225 becomes
            // 1.22.
            set { m_ReminantMinimumSurfaceCutting = System.Math.Round(value, 2); }
        }

        public int ReminantMinimumLengthSheetmetalCutting
        {
            get { return m_ReminantMinimumLengthSheetmetalCutting; }
            set { m_ReminantMinimumLengthSheetmetalCutting = value; }
        }

        public int ReminantMinimumWidthSheetmetalCutting
        {
            get { return m_ReminantMinimumWidthSheetmetalCutting; }
            set { m_ReminantMinimumWidthSheetmetalCutting = value; }
        }

        public Decimal ReminantMinimumSurfaceSheetmetalCutting
        {
            get { return m_ReminantMinimumSurfaceSheetmetalCutting; }
            // Rounded the same way as ReminantMinimumSurfaceCutting.
            set { m_ReminantMinimumSurfaceSheetmetalCutting = System.Math.Round(value, 2); }
        }

        /// <summary>
        /// Null unless set; Optimize1D skips saving layouts when it is null or empty, and creates
        /// the folder when it is missing.
        /// </summary>
        public String ResultOutputFolder
        {
            get { return m_ResultOutputFolder; }
            set { m_ResultOutputFolder = value; }
        }

        /// <summary>
        /// Has effect only together with a non-empty ResultOutputFolder.
        /// </summary>
        public Boolean ResultLayoutToDisk
        {
            get { return m_ResultLayoutToDisk; }
            set { m_ResultLayoutToDisk = value; }
        }

        public int TimeOutTotal
        {
            get { return m_TimeOutTotal; }
            set { m_TimeOutTotal = value; }
        }

        /// <summary>
        /// Defaults to 10; only its sign is read by Optimize1D when a run finishes.
        /// </summary>
        public int TimeOutSheet
        {
            get { return m_TimeOutSheet; }
            set { m_TimeOutSheet = value; }
        }

        public bool UseAlternativeSheetSize
        {
            get { return m_UseAlternativeSheetSize; }
            set { m_UseAlternativeSheetSize = value; }
        }

        public bool UseAlternativeSheetSizeSelfCreated
        {
            get { return m_UseAlternativeSheetSizeSelfCreated; }
            set { m_UseAlternativeSheetSizeSelfCreated = value; }
        }

    }
}
