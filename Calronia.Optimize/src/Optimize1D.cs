/*
 * Turns a finished one-dimensional Cut1DX run into a Result1D with one drawn layout per used stock
 * bar. optimization_OnFinish stops the per-sheet timeout timer when one is set, builds the result
 * with CreateResult, appends it to m_ResultTotal and lowers the running count. CreateResult walks
 * every utilized repository piece, finds its RawMaterial and its parts through the external Ids
 * stored when the job was loaded, draws parts, labels and cut lines into a bitmap, and tallies
 * counts per bar and in total. It then lists what each part still lacks. OptimizationFinished
 * carries a list of Result1D to its subscribers.
 */
namespace Calronia.Optimize
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.IO;
    using System.Drawing.Imaging;
    using System.Timers;
    using Calronia.Optimize.Utilities;

    public partial class Optimize1D : IDisposable
    {
        /// <summary>
        /// The engine whose results CreateResult reads back by bar index and demand index.
        /// </summary>
        private interop.optimal1dx.Cut1DX m_Optimization;
        private OptimizeSettings m_OptimizeSettings;
        private CostPriceSettings m_CostPriceSettings;
        /// <summary>
        /// Searched by Id with List.Find, so if two parts share an Id only the first is ever
        /// matched.
        /// </summary>
        private PartList1D m_PartListToOptimize;
        /// <summary>
        /// Searched by the raw-material Id from the engine; with duplicate Ids the first entry
        /// wins.
        /// </summary>
        private RawMaterialList m_RawMaterialListForOptimize;
        /// <summary>
        /// Holds each demand part once per unit; read when no bar set a material, to decide which
        /// parts count as leftovers.
        /// </summary>
        private OptimalPieces1D m_Pieces;       
        /// <summary>
        /// Static, so all Optimize1D instances share one timer.
        /// </summary>
        private static System.Timers.Timer m_TimeoutTimer = new System.Timers.Timer();
        /// <summary>
        /// Lowered once per finished result and forced to 0 by TimeOutEvent.
        /// </summary>
        private int m_OptimizationsRunning;

        private void optimization_OnFinish()
        {
            // The timer is stopped and TimeOutEvent detached only when TimeOutSheet is above 0; a
            // new delegate removes the earlier one because delegates to the same method and target
            // compare equal.
            if (m_OptimizeSettings.TimeOutSheet > 0)
            {
                m_TimeoutTimer.Stop();
                m_TimeoutTimer.Elapsed -= new System.Timers.ElapsedEventHandler(TimeOutEvent);
            }

            // Counted before the try, so a failed CreateResult still counts as finished.
            m_OptimizationCountOut++;
            try
            {
                Result1D result = this.CreateResult();
                m_ResultTotal.Add(result);
                // The running count drops on both the success and the failure path, so a failing
                // result still ends its run.
                m_OptimizationsRunning--;                
            }
            catch (Exception e)
            {
                m_OptimizationsRunning--;
                // Rethrown as a plain Exception carrying only the message.
                throw new Exception(e.Message);
            }
        }

        private void TimeOutEvent(object source, ElapsedEventArgs e)
        {
            // Sets the count to 0 however many are still in progress, so it reads as none running.
            m_OptimizationsRunning = 0;
        }
        private int m_OptimizationCountIn;
        /// <summary>
        /// Rises once per optimization_OnFinish call, whether or not the result was built.
        /// </summary>
        private int m_OptimizationCountOut;

        public event EventHandler<OptimisationFinishedEventArgs> OptimizationFinished;
        public class OptimisationFinishedEventArgs : EventArgs
        {
            private List<Result1D> m_optimisationResult;
      
            /// <summary>
            /// Keeps the list it is given by reference, so later additions to that list show
            /// through result.
            /// </summary>
            public OptimisationFinishedEventArgs(List<Result1D> result)
            {
                m_optimisationResult = result;
            }

            public List<Result1D> result
            {
                get
                {
                    return this.m_optimisationResult;
                }
            }
        }

        protected virtual void OnOptimisationFinished(OptimisationFinishedEventArgs e)
        {
            // Raise the event.  Systems that want to receive it will have
            // subscribed at runtime.
            EventHandler<OptimisationFinishedEventArgs> tempEvent = OptimizationFinished;
            // Copying the delegate to a local first means a subscriber leaving between the null
            // check and the call cannot cause a null reference.
            if (tempEvent != null)
            {
                tempEvent(this, e);
            }
        }

        /// <summary>
        /// Gets one Result1D per finished optimization, in finish order.
        /// </summary>
        private List<Result1D> m_ResultTotal;

        /// <summary>
        /// Everything is read from the current Cut1DX state: one Bar1D per utilized repository
        /// piece, a running total per part, and a leftover list built at the end.
        /// </summary>
        private Result1D CreateResult()
        {
            try
            {
                System.Int32 extRawMaterialId = 0;
                SheetLayoutSettings sheetLayoutSettings = new SheetLayoutSettings();
                Graphics sheetGraphics = null;
                Bitmap sheetBitmap = null;
                // Reused buffer of four values, two positions along the bar then two across it,
                // all in hundredths.
                Int32[] sheetGraphicCoordinates = new Int32[4];
                Int32 utilizedDemandPieceCount;
                Int32 demandPieceIndex;
                Int32 linkedRepositoryPieceIndex;
                Int32 repositoryIndex;
                Int32 pieceLength;
                Int32 utilizedAngleStart;
                Int32 utilizedAngleEnd;
                Double pieceAngle2Start;
                Double pieceAngle2End;
                Double pieceExtra;
                
                Int32 barLength;
                Int32 barWidth;
                OptimizeBarList1D optimalBarList = new OptimizeBarList1D();
                OptimizePartList1D optimalPartList = new OptimizePartList1D();
                OptimizePartList1D optimalBarPartList = null;

                // Overwritten by each bar's material, so after the loop it holds the last bar's
                // material and stays empty when no bar was used; the leftover logic depends on
                // both cases.
                String optimizeMaterial = String.Empty;




                //toList start
                int barCount = m_Optimization.TotalNumberOfUtilizedRepositoryPieces;
                // barCount also feeds the [n/total] labels and the saved file names.
                for (int barIndex = 0; barIndex < barCount; barIndex++)  // de patronen
                {
                    double balkWaste = 0d;
                    // Besides the waste this returns repositoryIndex, which selects the stock
                    // piece read next.
                    m_Optimization.GetWaste(barIndex, out balkWaste, out repositoryIndex, out linkedRepositoryPieceIndex);

                    Int32 balkLength;
                    Double balkCost;
                    Int32 balkPriority;

                    // extRawMaterialId comes back as the Id given when the repository was loaded;
                    // if no RawMaterial has it, Find returns null and the next line throws into
                    // the outer catch.
                    m_Optimization.GetRepositoryPiece2(repositoryIndex, out balkLength, out balkCost, out balkPriority, out extRawMaterialId);

                    RawMaterial rawMaterial = m_RawMaterialListForOptimize.List.Find(x => x.Id == extRawMaterialId);
                    optimizeMaterial = rawMaterial.Material;

                    // Scaled to hundredths before the cast, like the parts: a length of 6000.7
                    // becomes 600070.
                    barLength = (Int32)(rawMaterial.Length * 100);
                    barWidth = (Int32)(rawMaterial.Width * 100);

                    // After these two lines balkWaste holds the used fraction: a 600000 bar with
                    // 150000 waste gives 0.75, passed to Bar1D as 75 and as 450000 minus
                    // MinReusedWaste.
                    balkWaste = balkLength - balkWaste;
                    balkWaste = balkWaste / balkLength;

                    // von der zu geringen Breite schließen wir auf eine Kappsäge >> 45x4000 mm entspricht 1:100
                    if ((Convert.ToDouble(barWidth) / Convert.ToDouble(barLength)) < 0.04)
                    {
                        // A width under 4% of the length, e.g. 45 on 6000 (0.0075), is drawn 150
                        // units (15000 hundredths) wide; only the drawing changes, the RawMaterial
                        // keeps its width.
                        barWidth = 150 * 100;
                    }

                    // A fresh bitmap per bar; only its Graphics is disposed below, since the
                    // bitmap goes into Bar1D and may be saved.
                    sheetBitmap = GraphicUtility.CreateSheetLayout(barLength, barWidth, sheetLayoutSettings);
                    sheetGraphics = Graphics.FromImage(sheetBitmap);
                    sheetGraphics.Clear(sheetLayoutSettings.ColorSheet);
                    sheetGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    sheetGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    sheetGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                    String layoutText;
                    // Renders like "[3/7] material 6000.0x45.0x20.0", numbers with one decimal in
                    // the current culture.
                    layoutText = String.Format(CultureInfo.CurrentCulture, "[{4}/{5}] {0} \t{1:F1}x{2:F1}x{3:F1}", rawMaterial.Material, rawMaterial.Length, rawMaterial.Width, rawMaterial.Thickness, barIndex + 1, barCount);
                    GraphicUtility.CreateSheetText(sheetGraphics, layoutText, sheetLayoutSettings);

                    optimalBarPartList = new OptimizePartList1D();
                    // Queried per bar; this also overwrites repositoryIndex and extRawMaterialId
                    // from GetWaste.
                    m_Optimization.GetNumberOfUtilizedDemandPieces(barIndex, out utilizedDemandPieceCount, out repositoryIndex, out extRawMaterialId);
                    Int32 lengthCounter = 0;
                    // First pass: part backgrounds, labels and tallies; cut lines follow in a
                    // second pass so they are drawn over the parts.
                    for (Int32 i = 0; i < utilizedDemandPieceCount; i++)  // de deelstukken
                    {
                        System.Int32 extPartId = 0;
                        m_Optimization.GetUtilizedDemandPiece(barIndex, i, out repositoryIndex, out demandPieceIndex, out linkedRepositoryPieceIndex, out utilizedAngleStart, out utilizedAngleEnd, out extRawMaterialId, out extPartId);
                        // Returns the length in hundredths and the part Id written when the demand
                        // pieces were loaded.
                        m_Optimization.GetDemandPiece2(demandPieceIndex, out pieceLength, out pieceAngle2Start, out pieceAngle2End, out pieceExtra, out extPartId);

                        String pieceText;
                        // Back from hundredths for display: 123456 shows as 1234.6.
                        pieceText = String.Format(CultureInfo.CurrentCulture, "{0:F1}", new decimal(pieceLength) / new decimal(100));

                        // Pieces are laid end to end from 0: lengths 200000 and 150000 span 0 to
                        // 200000 and 200000 to 350000.
                        sheetGraphicCoordinates[0] = lengthCounter;
                        lengthCounter += pieceLength;
                        sheetGraphicCoordinates[1] = lengthCounter;
                        sheetGraphicCoordinates[2] = 0;
                        sheetGraphicCoordinates[3] = barWidth;

                        GraphicUtility.CreatePartBackGround(sheetGraphics, sheetGraphicCoordinates, sheetLayoutSettings, m_OptimizeSettings, sheetLayoutSettings.ColorOptimizedPart);

                        // Null when no part has this Id; the tallies then skip the piece and the
                        // label reads "unknown optimizedPart".
                        Part1D myPart = m_PartListToOptimize.List.Find(x => x.Id == extPartId);
                        OptimizePart1D barPart = optimalBarPartList.List.Find(x => x.Part.Id == extPartId);

                        // Per-bar tally: the first unit of a part on this bar adds an entry, later
                        // units increment it; parts of another material are not counted.
                        if (barPart != null && barPart.Part.Material == optimizeMaterial)
                        {
                            barPart.OptimizeQuantity++;
                        }
                        else if (myPart != null && myPart.Material == optimizeMaterial)
                        {
                            barPart = new OptimizePart1D(myPart, 1);
                            optimalBarPartList.Add(barPart);
                        }

                        // Running total over all bars, so the label shows this unit's ordinal: the
                        // third unit of a part needing 5 reads [3/5]; it stays 0 when no tally
                        // applies.
                        Int32 partIdCountInSheeting = 0;
                        OptimizePart1D partResult = optimalPartList.List.Find(x => x.Part.Id == extPartId);

                        if (partResult != null)
                        {
                            partResult.OptimizeQuantity++;
                            partIdCountInSheeting = partResult.OptimizeQuantity;
                        }
                        else if (myPart != null && myPart.Material == optimizeMaterial)
                        {
                            partResult = new OptimizePart1D(myPart, 1);
                            optimalPartList.Add(partResult);
                            partIdCountInSheeting = 1;
                        }

                        String partTextSheet = "unknown optimizedPart";
                        if (myPart != null)
                        {
                            partTextSheet = String.Format(CultureInfo.CurrentCulture, @"[{0}] {1} [{2}/{3}]", myPart.Id, myPart.PartName, partIdCountInSheeting, myPart.QuantityRequired);
                        }
                        String[] partText = { partTextSheet, pieceText };
                        // Text row at minus a third of the width, rounded up in size: 15000 gives
                        // -5000 and 100 gives -34.
                        sheetGraphicCoordinates[2] = (Int32)Math.Ceiling((new decimal(barWidth) / new decimal(3))) * -1;
                        GraphicUtility.CreatePartText(sheetGraphics, partText, sheetGraphicCoordinates, sheetLayoutSettings);
                    }

                    m_Optimization.GetNumberOfUtilizedDemandPieces(barIndex, out utilizedDemandPieceCount, out repositoryIndex, out extRawMaterialId);
                    // Positions restart at 0 and each line is drawn at a piece's end, e.g. 200000
                    // then 350000.
                    lengthCounter = 0;
                    for (Int32 i = 0; i < utilizedDemandPieceCount; i++)
                    {
                        // An exception for one cut line is swallowed and the loop goes on with the
                        // next.
                        try
                        {
                            System.Int32 extPartId = 0;
                            m_Optimization.GetUtilizedDemandPiece(barIndex, i, out repositoryIndex, out demandPieceIndex, out linkedRepositoryPieceIndex, out utilizedAngleStart, out utilizedAngleEnd, out extRawMaterialId, out extPartId);
                            m_Optimization.GetDemandPiece2(demandPieceIndex, out pieceLength, out pieceAngle2Start, out pieceAngle2End, out pieceExtra, out extPartId);

                            lengthCounter += pieceLength;

                            sheetGraphicCoordinates[0] = lengthCounter;
                            sheetGraphicCoordinates[1] = lengthCounter;
                            // Equal x values with y from barWidth to 0 give one line across the
                            // full width.
                            sheetGraphicCoordinates[2] = barWidth;
                            sheetGraphicCoordinates[3] = 0;

                            GraphicUtility.CreateCuttingLine(sheetGraphics, sheetGraphicCoordinates, sheetLayoutSettings, m_OptimizeSettings);
                        }
                        catch (Exception) { }
                    }

                    GraphicUtility.CreateSheetBorder(sheetGraphics, barLength, barWidth, sheetLayoutSettings, m_OptimizeSettings);
                    sheetGraphics.Dispose();

                    // The last argument is the used length minus the engine's MinReusedWaste.
                    Bar1D optimalBar = new Bar1D(rawMaterial, optimalBarPartList, (balkWaste * 100), sheetBitmap, ((balkLength * balkWaste) - m_Optimization.MinReusedWaste));
                    optimalBarList.Add(optimalBar);

                    // Saving needs both the flag and a non-empty folder; otherwise the bitmap
                    // stays only in the Bar1D.
                    if (m_OptimizeSettings.ResultLayoutToDisk && !String.IsNullOrEmpty(m_OptimizeSettings.ResultOutputFolder))
                    {
                        try
                        {
                            String imageOutputDirectory;
                            imageOutputDirectory = m_OptimizeSettings.ResultOutputFolder;
                            if (!Directory.Exists(imageOutputDirectory))
                            {
                                Directory.CreateDirectory(imageOutputDirectory);
                            }
                            // Builds folder\name_[n_total].png, with characters invalid in file
                            // names replaced by "_"; an existing file of that name is deleted
                            // before saving.
                            imageOutputDirectory = String.Format(@"{0}\{1}_[{2}_{3}].png", imageOutputDirectory, OptimizeUtilities.ReplaceInvalidCharactersFileName(rawMaterial.ToString(), "_", false), barIndex + 1, barCount);
                            if (File.Exists(imageOutputDirectory))
                            {
                                File.Delete(imageOutputDirectory);
                            }
                            sheetBitmap.Save(imageOutputDirectory, ImageFormat.Png);
                        }
                        catch (System.Runtime.InteropServices.ExternalException e)
                        {
                            // Errors are shown in a message box and the loop continues with the
                            // next bar.
                            System.Windows.Forms.MessageBox.Show(e.Message);
                        }
                        catch (Exception e)
                        {
                            System.Windows.Forms.MessageBox.Show(e.Message);
                        }
                    }
                }
                //toList end

                OptimizePartList1D overbleibsel = new OptimizePartList1D();
                // Each part falls into one of three cases: placed at least once, never placed in
                // the resolved material, or no bar used at all.
                foreach (Part1D part in m_PartListToOptimize)
                {
                    OptimizePart1D partResult = optimalPartList.List.Find(x => x.Part.Id == part.Id);
                    if (partResult != null && partResult.Part.Material == optimizeMaterial)
                    {
                        // The shortfall is the leftover: 5 required and 3 placed gives 2, while an
                        // exact match adds nothing.
                        if (partResult.OptimizeQuantity != part.QuantityRequired)
                        {
                            OptimizePart1D optimizedPart = new OptimizePart1D(partResult.Part, (part.QuantityRequired - partResult.OptimizeQuantity));
                            overbleibsel.Add(optimizedPart);
                        }
                    }
                    else if (part.Material == optimizeMaterial)
                    {
                        // A part of the resolved material that was never placed is a leftover with
                        // its full quantity.
                        OptimizePart1D optimizedPart = new OptimizePart1D(part, part.QuantityRequired);
                        overbleibsel.Add(optimizedPart);
                        // The part list gets a copy with 0 placed, so the leftover entry keeps its
                        // full quantity.
                        if (optimizedPart.OptimizeQuantity == optimizedPart.Part.QuantityRequired)
                        {
                            optimalPartList.Add(new OptimizePart1D(part, 0));
                        }
                    }
                    //nicht passende teile noch belassen
                    else if (!String.IsNullOrEmpty(part.Material) && String.IsNullOrEmpty(optimizeMaterial))
                    {
						// A part not found in m_Pieces.PartList by material and Id, e.g. with
						// quantity 0 when the pieces were loaded, gets no leftover entry.
						foreach (Part1D duplicatePart in m_Pieces.PartList)
						{
	                        // No bar was used: the part is a leftover once (m_Pieces.PartList holds
	                        // it once per unit), with its full quantity.
	                        if (duplicatePart.Material == part.Material && duplicatePart.Id == part.Id)
	                        {
	                            OptimizePart1D optimizedPart = new OptimizePart1D(part, part.QuantityRequired);
	                            overbleibsel.Add(optimizedPart);
	                            break;
	                        }
	                    }
                    }
                }

                // m_CostPriceSettings is passed through unchanged.
                return new Result1D(optimalBarList, optimalPartList, overbleibsel, m_CostPriceSettings);
            }
            catch (Exception e)
            {
                // Rethrown as a plain Exception with the message only.
                throw new Exception(e.Message);
            }
        }

        #region IDisposable Members

        private bool disposed = false;
        private System.Runtime.InteropServices.SafeHandle handle;

        public void Dispose()
        {
            Dispose(true);
            GC.Collect();
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
