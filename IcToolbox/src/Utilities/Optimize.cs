/*
 * Turns CAD elements and a bound sheet table into Calronia 2D optimization input, runs the
 * optimizer and hands the results on through ProcessOptimizeResultsEvent. Run clears the part and
 * raw material lists held by the instance, fills them in GetOptimizationParts and
 * GetOptimizationSheets, and then calls DoOptimization. DoOptimization blocks the calling thread,
 * polling m_OptimizeIsRunning once a second until the finished handler or the timeout timer clears
 * it. The results event is raised from the finished handler, not from Run, and the timeout timer
 * is static, so every instance shares it.
 */
using Calronia.Optimize;
using Calronia.Optimize.Exceptions;
using IcToolbox.Configuration;
using IcToolbox.Custom;
using IcToolbox.Enumeration;
using IcToolbox.Properties;
using interop.ICApiIronCAD;
using OKEQuery;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace IcToolbox.Utilities
{
    /// <summary>
    /// One instance keeps its part and raw material lists between runs; each Run empties them
    /// before it fills them again.
    /// </summary>
    public class Optimize
    {
        #region Non Public members

        /// <summary>
        /// Refilled on every Run; one Part2D is added for each element that passes the optimize
        /// filter and has non-zero size.
        /// </summary>
        private Calronia.Optimize.PartList2D m_PartListToOptimize;
        private Calronia.Optimize.RawMaterialList m_RawMaterialListToOptimize;
        private CommonConfiguration m_CommonConfiguration;
        /// <summary>
        /// Set before the optimizer starts and cleared by the finished handler or by the timeout;
        /// the wait loop in DoOptimization ends only when it is false.
        /// </summary>
        private bool m_OptimizeIsRunning;
        private OKEQuery.OKEQuery m_OKEQuery;

        #endregion

        #region Event

        /// <summary>
        /// Raised with the optimizer's result list each time an optimization finishes.
        /// </summary>
        public event EventHandler<OptimisationProcessResultEventArgs> ProcessOptimizeResultsEvent;

        protected virtual void OnProcessOptimizeResults(OptimisationProcessResultEventArgs e)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot leave a null delegate.
            EventHandler<OptimisationProcessResultEventArgs> handler = ProcessOptimizeResultsEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Runs when the timer interval elapses; clearing the flag ends the wait loop even if the
        /// optimizer has not reported completion.
        /// </summary>
        private void TimeOutEvent(Object source, ElapsedEventArgs e)
        {
            m_OptimizeIsRunning = false;
        }

        #endregion

        #region Constructor

        public Optimize()
        {
            m_PartListToOptimize = new Calronia.Optimize.PartList2D();
            m_RawMaterialListToOptimize = new Calronia.Optimize.RawMaterialList();
            m_OKEQuery = new OKEQuery.OKEQuery();
        }

        #endregion

        #region Properties

        private Calronia.Optimize.PartList2D PartListToOptimize
        {
            get
            {
                return m_PartListToOptimize;
            }
            set
            {
                m_PartListToOptimize = value;
            }
        }

        private Calronia.Optimize.RawMaterialList RawMaterialListToOptimize
        {
            get
            {
                return m_RawMaterialListToOptimize;
            }
            set
            {
                m_RawMaterialListToOptimize = value;
            }
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Entry point. quantity multiplies the visible instance count of every part. A null
        /// element list shows a warning and returns after restoring the cursor.
        /// </summary>
        public void Run(List<IZElement> izElementList, BindingSource sheetList, CommonConfiguration commonConfiguration, int quantity)
        {
            Application.UseWaitCursor = true;
            Cursor.Current = Cursors.WaitCursor;

            if (izElementList == null)
            {
                Application.UseWaitCursor = false;
                Cursor.Current = Cursors.Default;

                MessageBox.Show(Resources.SelectAssembly, Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            m_CommonConfiguration = commonConfiguration;

            // Clearing both lists stops parts and sheets from an earlier run on this instance from
            // being optimized again.
            m_PartListToOptimize.List.Clear();
            m_RawMaterialListToOptimize.List.Clear();

            // DoOptimization catches its own errors and shows them in a message box, so exceptions
            // that reach here come mainly from gathering parts and sheets; the finally block
            // restores the cursor either way.
            try
            {
                GetOptimizationParts(izElementList, quantity);
                GetOptimizationSheets(sheetList);

                DoOptimization();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Application.UseWaitCursor = false;
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Builds one Part2D for each element accepted by Utility.IsOptimizeElement, using the size
        /// box for dimensions and counting the linked instances that are visible.
        /// </summary>
        private void GetOptimizationParts(List<IZElement> izElementList, int quantity)
        {
            foreach (IZElement izElement in izElementList)
            {
                // Controleer of het izElement weergegeven moet worden of opdat hij uit de optimaliseerlijst moet
                if (Utility.IsOptimizeElement(izElement, m_CommonConfiguration.OptimizeConfiguration.CalroniaCuttingIds, m_CommonConfiguration))
                {
                    // Ophalen grain, materiaal en lengte/breedte zwaar licht doorrstekkers
                    string switchLW = Utility.GetCustomParameter(izElement, Enumeration.Material.ictb_SwitchLW.ToString());
                    // Only the text "true", in any letter case, swaps length and width here.
                    bool direction = !string.IsNullOrEmpty(switchLW) && switchLW.ToLower() == "true";

                    double[] boxes = new double[3];
                    boxes = Utility.CalculateSizeBoxes(izElement, false);

                    // Size box index 0 is normally the length and index 1 the width; with the
                    // swap, a box of {600, 400, 18} gives length 400 and width 600.
                    decimal length = direction ? (decimal)boxes[1] : (decimal)boxes[0];
                    decimal width = direction ? (decimal)boxes[0] : (decimal)boxes[1];

                    decimal thickness = (decimal)boxes[2];

                    // Ophalen materiaal
                    string material = Utility.GetMaterial(izElement, m_CommonConfiguration);

                    // Ophalen grain boven, onder richting
                    bool grain = false;
                    int grain_number = 0;
                    // Only a parsed value of 1 sets grain; text that does not parse, or any other
                    // number, leaves it false.
                    if (int.TryParse(Utility.GetCustomParameter(izElement, Enumeration.Material.ictb_Grain.ToString()), out grain_number))
                    {
                        if (grain_number == 1) grain = true;
                        else if (grain_number == 0) grain = false;
                    }

                    int itemquantity = 0;
                    bool hidden = false;

                    IZSceneElement izSceneElement = (IZSceneElement)izElement;

                    // With more than one internally linked element, each linked instance is
                    // counted only if it and every ancestor up to the document are not hidden;
                    // otherwise the part counts once.
                    if (izSceneElement.GetInternallyLinkedElementsCount() > 1)
                    {
                        foreach (IZElement instanceElement in (object[])izSceneElement.GetInternallyLinkedElements())
                        {
                            IZElement temp = instanceElement;
                            if (temp != null && !temp.GetStateStatus(eZElementState.eZElementState_HideAll))
                            {
                                // Walks up the parents until the document; one hidden ancestor
                                // excludes the instance. For example, 3 linked instances with one
                                // inside a hidden sub-assembly give 2, and with quantity 5 the
                                // part is requested 10 times.
                                while (temp != null && temp.Type != eZElementType.eZElementType_Document)
                                {
                                    if (temp.GetStateStatus(eZElementState.eZElementState_HideAll))
                                    {
                                        hidden = true;
                                        break;
                                    }
                                    else
                                    {
                                        temp = temp.GetParent();
                                    }
                                }
                                if (!hidden)
                                {
                                    itemquantity++;
                                }
                                else
                                {
                                    // The flag is reset so that one hidden instance does not
                                    // exclude the instances checked after it.
                                    hidden = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        itemquantity = 1;
                    }

                    // Parts with any zero dimension are skipped; a part whose linked instances are
                    // all hidden is still added, with a quantity of 0.
                    if (length != 0 && width != 0 && thickness != 0)
                    {
                        // The grain flag is inverted for the optimizer: grain true is passed as 0
                        // and false as 1.
                        Calronia.Optimize.Part2D part =
                            new Calronia.Optimize.Part2D(
                                izElement.Id,
                                izElement.Name,
                                length,
                                width,
                                thickness,
                                material,
                                grain ? 0 : 1,
                                itemquantity * quantity);

                        m_PartListToOptimize.Add(part);
                    }
                }
            }
        }

        /// <summary>
        /// Reads columns 0 to 6 and 8 of each row into a RawMaterial; column 7 is not read. Every
        /// value is assigned from the row before it is used, so the initial values never reach a
        /// RawMaterial.
        /// </summary>
        private void GetOptimizationSheets(BindingSource sheetList)
        {
            string matName = string.Empty;
            int manual = 1;
            int matLength = 2800;
            int matWidth = 2100;
            int matThickness = 18;
            int matAmount = 1;
            decimal matPrice = 5.99M;
            decimal ResultValue = 0;
            Calronia.Optimize.Enumeration.RawMaterialType resultType = Calronia.Optimize.Enumeration.RawMaterialType.SheetWood;

            foreach (DataRowView row in sheetList)
            {
                matName = row[0].ToString();
                // decimal.TryParse sets its output to 0 on failure, so text that does not parse
                // gives a dimension or amount of 0; parsed values are floored, so "2800.7" becomes
                // 2800.
                decimal.TryParse(row[1].ToString(), out ResultValue);
                matLength = (int)Math.Floor(ResultValue);
                decimal.TryParse(row[2].ToString(), out ResultValue);
                matWidth = (int)Math.Floor(ResultValue);
                decimal.TryParse(row[3].ToString(), out ResultValue);
                matThickness = (int)Math.Floor(ResultValue);
                decimal.TryParse(row[4].ToString(), out ResultValue);
                matAmount = (int)Math.Floor(ResultValue);
                // Text that does not parse sets manual to 0, which is then passed to the
                // RawMaterial as 1, the same as any value other than 1.
                int.TryParse(row[5].ToString(), out manual);
                decimal.TryParse(row[6].ToString(), out ResultValue);
                matPrice = Math.Round(ResultValue, 2);
                // The cell is cast straight to the enum, so column 8 must hold a boxed value of
                // that enum or of its underlying type.
                resultType = (Calronia.Optimize.Enumeration.RawMaterialType)row[8];

                // Rows with a zero or negative amount, including ones whose amount did not parse,
                // add no sheet.
                if (matAmount > 0)
                {
                    // The id is the current list count, so the sheets that are added get ids 0, 1,
                    // 2 and so on.
                    RawMaterial rawMaterial = new RawMaterial(
                        m_RawMaterialListToOptimize.List.Count,
                        matLength,
                        matWidth,
                        matThickness,
                        matName,
                        manual == 1 ? 0 : 1,
                        matAmount,
                        0,
                        matPrice,
                        resultType);

                    // A sheet with the same material name, length, width and thickness as an
                    // earlier row is dropped, so the first such row sets the amount and price.
                    bool materialExist = false;
                    foreach (RawMaterial r in m_RawMaterialListToOptimize)
                    {
                        if (r.Material == matName && r.Length == rawMaterial.Length && r.Width == rawMaterial.Width && r.Thickness == rawMaterial.Thickness)
                        {
                            materialExist = true;
                            break;
                        }
                    }

                    if (!materialExist)
                    {
                        m_RawMaterialListToOptimize.Add(rawMaterial);
                    }
                }
            }
        }

        /// <summary>
        /// Configures the optimizer from OptimizeConfiguration, starts it and blocks until the flag
        /// is cleared. Any exception is shown in a message box and is not rethrown to Run.
        /// </summary>
        private void DoOptimization()
        {
            try
            {
                int waitTime = 0;

                // The flag must be set before the optimizer starts, or an early finish could be
                // overwritten and the loop would never end.
                m_OptimizeIsRunning = true;

                // Optimize Timeout?
                if (m_CommonConfiguration.OptimizeConfiguration.TimeOutTotal > 0)
                {
                    // TimeOutTotal is in seconds and the timer takes milliseconds, so 30 becomes
                    // 30000.
                    m_TimeoutTimer.Interval = (m_CommonConfiguration.OptimizeConfiguration.TimeOutTotal * 1000);
                    m_TimeoutTimer.AutoReset = true;
                    m_TimeoutTimer.Elapsed += TimeOutEvent;
                    m_TimeoutTimer.Start();
                }

                Optimize2D optimization = null;

                try
                {
                    optimization = new Optimize2D();
                }
                catch (OptimizeException ex)
                {
                    // Creation failures are rethrown into the outer catch, where they are shown in
                    // a message box.
                    throw ex;
                }

                if (optimization != null)
                {
                    // Voorinstellingen ophalen
                    OptimizeSettings optimizeSettings = new OptimizeSettings();
                    optimizeSettings.BladeWidthCutting = m_CommonConfiguration.OptimizeConfiguration.BladeWidth;
                    optimizeSettings.BladeWidthSheetmetalCutting = m_CommonConfiguration.OptimizeConfiguration.BladeWidthSheetmetal;
                    optimizeSettings.OptimizationLevel = m_CommonConfiguration.OptimizeConfiguration.OptimizationLevel;
                    optimizeSettings.OptimizeType = m_CommonConfiguration.OptimizeConfiguration.OptimizeType;
                    optimizeSettings.RandomSeed = m_CommonConfiguration.OptimizeConfiguration.RandomSeed;
                    optimizeSettings.TrimSheetBottomCutting = m_CommonConfiguration.OptimizeConfiguration.TrimSheetBottom;
                    optimizeSettings.TrimSheetTopCutting = m_CommonConfiguration.OptimizeConfiguration.TrimSheetTop;
                    optimizeSettings.TrimSheetLeftCutting = m_CommonConfiguration.OptimizeConfiguration.TrimSheetLeft;
                    optimizeSettings.TrimSheetRightCutting = m_CommonConfiguration.OptimizeConfiguration.TrimSheetRight;
                    optimizeSettings.TrimSheetBottomSheetmetalCutting = m_CommonConfiguration.OptimizeConfiguration.TrimSheetBottomSheetmetal;
                    optimizeSettings.TrimSheetTopSheetmetalCutting = m_CommonConfiguration.OptimizeConfiguration.TrimSheetTopSheetmetal;
                    optimizeSettings.TrimSheetLeftSheetmetalCutting = m_CommonConfiguration.OptimizeConfiguration.TrimSheetLeftSheetmetal;
                    optimizeSettings.TrimSheetRightSheetmetalCutting = m_CommonConfiguration.OptimizeConfiguration.TrimSheetRightSheetmetal;
                    optimizeSettings.ReminantMinimumLengthCutting = m_CommonConfiguration.OptimizeConfiguration.ReminantMinimumLength;
                    optimizeSettings.ReminantMinimumWidthCutting = m_CommonConfiguration.OptimizeConfiguration.ReminantMinimumWidth;
                    optimizeSettings.ReminantMinimumSurfaceCutting = m_CommonConfiguration.OptimizeConfiguration.ReminantMinimumSurface;
                    optimizeSettings.ReminantMinimumLengthSheetmetalCutting = m_CommonConfiguration.OptimizeConfiguration.ReminantMinimumLengthSheetmetal;
                    optimizeSettings.ReminantMinimumWidthSheetmetalCutting = m_CommonConfiguration.OptimizeConfiguration.ReminantMinimumWidthSheetmetal;
                    optimizeSettings.ReminantMinimumSurfaceSheetmetalCutting = m_CommonConfiguration.OptimizeConfiguration.ReminantMinimumSurfaceSheetmetal;
                    optimizeSettings.ResultLayoutToDisk = m_CommonConfiguration.OptimizeConfiguration.ResultLayoutToDisk;
                    optimizeSettings.ResultOutputFolder = m_CommonConfiguration.OptimizeConfiguration.ResultOutputFolder;

                    CostPriceSettings costPriceSettings = new CostPriceSettings();
                    costPriceSettings.CostRate = m_CommonConfiguration.OptimizeConfiguration.CuttingCostRate;
                    costPriceSettings.CuttingSpeed = m_CommonConfiguration.OptimizeConfiguration.CuttingSpeed;
                    costPriceSettings.SetupTime = m_CommonConfiguration.OptimizeConfiguration.CuttingTimeSetup;
                    costPriceSettings.SetupTimeSheet = m_CommonConfiguration.OptimizeConfiguration.CuttingSheetChangeTimeSetup;
                    costPriceSettings.CostRateSheetMetal = m_CommonConfiguration.OptimizeConfiguration.SheetmetalCuttingCostRate;
                    costPriceSettings.CuttingSpeedSheetmetal = m_CommonConfiguration.OptimizeConfiguration.SheetmetalCuttingSpeed;
                    costPriceSettings.SetupTimeSheetmetal = m_CommonConfiguration.OptimizeConfiguration.SheetmetalCuttingTimeSetup;
                    costPriceSettings.SetupTimeSheetSheetMetal = m_CommonConfiguration.OptimizeConfiguration.SheetmetalCuttingSheetChangeTimeSetup;

                    SheetLayoutSettings sheetLayoutSettings = new SheetLayoutSettings();
                    sheetLayoutSettings.ColorSheet = m_CommonConfiguration.OptimizeConfiguration.ColorSheet;
                    sheetLayoutSettings.ColorOptimizedPart = m_CommonConfiguration.OptimizeConfiguration.ColorOptimizedPart;
                    sheetLayoutSettings.ColorRest = m_CommonConfiguration.OptimizeConfiguration.ColorRest;
                    sheetLayoutSettings.ColorWaste = m_CommonConfiguration.OptimizeConfiguration.ColorWaste;
                    sheetLayoutSettings.FontPartName = m_CommonConfiguration.OptimizeConfiguration.FontPartName;
                    sheetLayoutSettings.FontPartSize = m_CommonConfiguration.OptimizeConfiguration.FontPartSize;
                    sheetLayoutSettings.FontSheet = m_CommonConfiguration.OptimizeConfiguration.FontSheet;
                    sheetLayoutSettings.FontPartSize = m_CommonConfiguration.OptimizeConfiguration.FontPartSize;
                    sheetLayoutSettings.PenCuttingLine = m_CommonConfiguration.OptimizeConfiguration.PenCuttingLine;
                    sheetLayoutSettings.PenHatchLine = m_CommonConfiguration.OptimizeConfiguration.PenHatchLine;
                    sheetLayoutSettings.PenSheetBorder = m_CommonConfiguration.OptimizeConfiguration.PenSheetBorder;

                    // Subscribing before DoOptimization is called makes sure a completion reported
                    // during the call is not missed.
                    optimization.OptimizationFinished += Optimize2D_OptimizationFinished;

                    try
                    {
                        // Do optimize process
                        optimization.DoOptimization(m_RawMaterialListToOptimize, m_PartListToOptimize, optimizeSettings, costPriceSettings, sheetLayoutSettings);

                        // Polls once a second; with no timeout configured, only the finished
                        // handler ends this wait.
                        while (m_OptimizeIsRunning)
                        {
                            waitTime++;

                            Thread.Sleep(1000);
                        }
                    }
                    finally
                    {
                        // Unsubscribing before Dispose means a disposed optimizer can no longer
                        // call back into this instance.
                        optimization.OptimizationFinished -= Optimize2D_OptimizationFinished;
                        optimization.Dispose();
                        optimization = null;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Optimize Timeout?
                if (m_CommonConfiguration.OptimizeConfiguration.TimeOutTotal > 0)
                {
                    // The handler is removed because the static timer is shared and TimeOutEvent
                    // is attached again on every run with a timeout.
                    m_TimeoutTimer.Stop();
                    m_TimeoutTimer.Elapsed -= TimeOutEvent;
                }
            }
        }

        /// <summary>
        /// Clears the running flag so that the wait loop in DoOptimization ends, then passes the
        /// result list on unchanged to ProcessOptimizeResultsEvent subscribers.
        /// </summary>
        private void Optimize2D_OptimizationFinished(object sender, Calronia.Optimize.Optimize2D.OptimisationFinishedEventArgs e)
        {
            m_OptimizeIsRunning = false;

            List<Calronia.Optimize.Result2D> results = e.result;

            OptimisationProcessResultEventArgs args = new OptimisationProcessResultEventArgs(results);

            // Event verwerking resultaten
            OnProcessOptimizeResults(args);
        }

        #endregion

        /// <summary>
        /// Carries the optimizer's Result2D list to ProcessOptimizeResultsEvent subscribers; the
        /// list is passed on as received.
        /// </summary>
        public class OptimisationProcessResultEventArgs : EventArgs
        {
            public OptimisationProcessResultEventArgs(List<Result2D> result)
            {
                m_optimisationResult = result;
            }

            public List<Result2D> result { get { return m_optimisationResult; } }

            private List<Result2D> m_optimisationResult;
        }

        /// <summary>
        /// Static, so all Optimize instances share one timer; runs on separate instances at the
        /// same time would attach their handlers to the same timer.
        /// </summary>
        static System.Timers.Timer m_TimeoutTimer = new System.Timers.Timer();
    }
}
