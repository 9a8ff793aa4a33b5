/*
 * Draws a sheet's cutting layout with GDI+. Integer input positions are divided by 100 and then by
 * scale, so each pixel covers 200 input units. Every drawing call shifts horizontally by half the
 * bitmap offset; vertically it also shifts by the sheet-font height and text offset, which leaves
 * a heading band at the top. CreateSheetLayout sizes the bitmap, and the other methods draw onto a
 * Graphics passed in by the caller, reading position arrays as start x, end x, start y, end y.
 */
using System;
using System.Drawing;

namespace Calronia.Optimize.Utilities
{
    internal class GraphicUtility
    {
        /// <summary>
        /// The second divisor after 100: an input of 280000 becomes 280000 / 100 / 2 = 1400 pixels.
        /// </summary>
        private const int scale = 2;

        private static float HorizontalCompensation(float x_bottom, float x_top, float bladeWith, float penCuttingLineWidth)
        {
            // Nonzero only when the two positions differ: a quarter of the blade width over 100,
            // plus the pen width, so blade 300 and pen 1 give 300/100/2/2 + 1 = 1.75.
            if (x_bottom - x_top != 0) return (bladeWith / 100 / 2 / 2) + penCuttingLineWidth;
            return 0;
        }
        private static float VerticalCompensation(float y_bottom, float y_top, float bladeWith, float penCuttingLineWidth)
        {
            if (y_bottom - y_top != 0) return (bladeWith / 100 / 2 / 2) + penCuttingLineWidth;
            return 0;
        }

        /// <summary>
        /// Create bitmap-graphics used by sheet layout
        /// </summary>
        /// <returns>New created BitmapGraphics</returns>
        internal static Bitmap CreateSheetLayout(int repositorySheetLength, int repositorySheetWidth, SheetLayoutSettings sheetLayoutSettings)
        {
            Bitmap newBitmapGraphics = null;

            // The divisions run in integer arithmetic before the decimal cast, so Math.Floor has
            // nothing left to drop; 280001 and 280199 both give 1400.
            int bitmapX = Convert.ToInt32(Math.Floor((decimal)(repositorySheetLength / 100 / scale)));
            int bitmapY = Convert.ToInt32(Math.Floor((decimal)(repositorySheetWidth / 100 / scale)));

            //increase size to write under sheet (sheet layout length, length sheet name, bitmap offset + widthpen/2)
            bitmapX = bitmapX + sheetLayoutSettings.OffsetBitmap + (int)sheetLayoutSettings.PenSheetBorder.Width / 2;
            // The height also reserves room for the heading: one sheet-font height plus the text
            // offset, on top of the bitmap offset and the full width of the border pen.
            bitmapY = bitmapY + sheetLayoutSettings.OffsetBitmap + sheetLayoutSettings.OffsetSheetText + (int)sheetLayoutSettings.PenSheetBorder.Width + sheetLayoutSettings.FontSheet.Height;

            // Any exception from the Bitmap constructor, such as a zero or negative size, is
            // caught, and the method then returns null.
            try
            {
                newBitmapGraphics = new System.Drawing.Bitmap(bitmapX, bitmapY);
                // Sets the resolution to 72 dpi on both axes.
                newBitmapGraphics.SetResolution(72.0F, 72.0F);
            }
            catch (NullReferenceException)
            {
                //Can occur if optimize part (m.2) length is less than modecut (15)
            }
            catch (Exception)
            {
            }
            return newBitmapGraphics;
        }

        /// <summary>
        /// Create sheet border
        /// </summary>
        internal static void CreateSheetBorder(Graphics sheetLayoutGraphics, int repositorySheetLength, int repositorySheetWidth, SheetLayoutSettings sheetLayoutSettings, OptimizeSettings optimizeSettings)
        {
            float x = 0, y = 0, rectangleLength = 0, rectangleWidth = 0;

            // Half the bitmap offset less half the scaled blade width; OffsetBitmap / 2 is integer
            // division, so an offset of 15 gives 7.
            x = sheetLayoutSettings.OffsetBitmap / 2 - optimizeSettings.BladeWidthCutting / 100 / 2;
            // Shifted down past the heading band that CreateSheetText writes at y = 0.
            y = sheetLayoutSettings.OffsetBitmap / 2 + sheetLayoutSettings.FontSheet.Height + sheetLayoutSettings.OffsetSheetText - optimizeSettings.BladeWidthCutting / 100 / 2;

            // Beyond the scaled sheet size, the rectangle grows by half the blade width over 100
            // and by one more pixel.
            rectangleLength = repositorySheetLength / 100 / scale + (optimizeSettings.BladeWidthCutting / 100 / 2) + 1;
            rectangleWidth = repositorySheetWidth / 100 / scale + (optimizeSettings.BladeWidthCutting / 100 / 2) + 1;
            sheetLayoutGraphics.DrawRectangle(sheetLayoutSettings.PenSheetBorder, x, y, rectangleLength, rectangleWidth);
        }

        internal static void CreateWasteHatch(Graphics sheetLayoutGraphics, int[] wastePosition, SheetLayoutSettings sheetLayoutSettings)
        {
            // marginy is the same heading-band shift that parts and cutting lines use; marginx is
            // zero.
            int marginx = 0, marginy = sheetLayoutSettings.OffsetBitmap / 2 + sheetLayoutSettings.FontSheet.Height + sheetLayoutSettings.OffsetSheetText;
            int leftBorder = 0, topBorder = 0, rightBorder = 0, bottomBorder = 0;
            int x = 0, y = 0, hatchLengthX = 0, hatchLengthY = 0;

            // The borders are bitmap pixels that include the offsets, while x, y and the hatch
            // lengths below stay as sheet-relative pixels.
            leftBorder = (wastePosition[0]) / 100 / scale + sheetLayoutSettings.OffsetBitmap / 2 + marginx;
            topBorder = (wastePosition[2]) / 100 / scale + sheetLayoutSettings.OffsetBitmap / 2 + marginy;
            rightBorder = (wastePosition[1]) / 100 / scale + sheetLayoutSettings.OffsetBitmap / 2 + marginx;
            bottomBorder = (wastePosition[3]) / 100 / scale + sheetLayoutSettings.OffsetBitmap / 2 + marginy;

            //hatch
            x = (wastePosition[0]) / 100 / scale;
            y = (wastePosition[2]) / 100 / scale;

            // Scaled extent of the waste area, e.g. from 20000 to 60000 gives 40000 / 100 / 2 =
            // 200.
            hatchLengthX = (wastePosition[1] - wastePosition[0]) / 100 / scale;
            hatchLengthY = (wastePosition[3] - wastePosition[2]) / 100 / scale;
        }

        internal static void CreatePartBackGround(Graphics sheetLayoutGraphics, int[] partPosition, SheetLayoutSettings sheetLayoutSettings, OptimizeSettings OptimizeSettings, Color backgroundColor)
        {
            // The fill starts one cutting-pen width left of the scaled part start, and vertically
            // half the blade width over 100 above it.
            float x = partPosition[0] / 100 / scale + sheetLayoutSettings.OffsetBitmap / 2 - sheetLayoutSettings.PenCuttingLine.Width;
            float y = partPosition[2] / 100 / scale + sheetLayoutSettings.OffsetBitmap / 2 + sheetLayoutSettings.FontSheet.Height + sheetLayoutSettings.OffsetSheetText - OptimizeSettings.BladeWidthCutting / 2 / 100;
            // Each side grows by half the blade width over 100; the integer part positions are
            // divided before conversion to float, so any fraction of a pixel is lost.
            float partLengthX = ((partPosition[1] - partPosition[0]) / 100 / scale) + OptimizeSettings.BladeWidthCutting / 100 / 2;
            float partLengthY = ((partPosition[3] - partPosition[2]) / 100 / scale) + OptimizeSettings.BladeWidthCutting / 100 / 2;
            // A brush is created on each call and disposed by the using block.
            using (SolidBrush brush = new SolidBrush(backgroundColor))
            {
                sheetLayoutGraphics.FillRectangle(brush, x, y, partLengthX, partLengthY);
            }
        }

        /// <summary>
        /// Add a new cutting line to the bitmap-graphics for Sheet Layout
        /// </summary>
        /// <param name="cuttingLine">Cutting Line</param>
        internal static void CreateCuttingLine(Graphics sheetLayoutGraphics, int[] cuttingLine, SheetLayoutSettings sheetLayoutSettings, OptimizeSettings optimizeSettings)
        {
            // Maps both line ends with the same offsets as parts, so lines line up with part
            // backgrounds.
            float x1 = cuttingLine[0] / 100 / scale + sheetLayoutSettings.OffsetBitmap / 2;
            float x2 = cuttingLine[1] / 100 / scale + sheetLayoutSettings.OffsetBitmap / 2;
            float y1 = cuttingLine[2] / 100 / scale + sheetLayoutSettings.OffsetBitmap / 2 + sheetLayoutSettings.FontSheet.Height + sheetLayoutSettings.OffsetSheetText;
            float y2 = cuttingLine[3] / 100 / scale + sheetLayoutSettings.OffsetBitmap / 2 + sheetLayoutSettings.FontSheet.Height + sheetLayoutSettings.OffsetSheetText;

            //Compensate to compensate blade diameter
            HorizontalCompensation(x2, x1, optimizeSettings.BladeWidthCutting, sheetLayoutSettings.PenCuttingLine.Width);//compensate top
            HorizontalCompensation(y2, y1, optimizeSettings.BladeWidthCutting, sheetLayoutSettings.PenCuttingLine.Width);//compensate bottom

            // Draws with the cutting pen between the mapped points; a horizontal cut has equal y
            // values and a vertical one equal x values.
            sheetLayoutGraphics.DrawLine(sheetLayoutSettings.PenCuttingLine, x1, y1, x2, y2);
        }

        internal static void CreateSheetText(Graphics sheetLayoutGraphics, string sheetText, SheetLayoutSettings sheetLayoutSettings)
        {
            float x = 0, y = 0;
            SizeF sizeText;
            sizeText = sheetLayoutGraphics.MeasureString(sheetText, sheetLayoutSettings.FontSheet);
            x = sheetLayoutSettings.OffsetBitmap / 2;
            y = 0;
            // Writes the heading at the top left of the band, at half the bitmap offset across and
            // y = 0, in the sheet font and colour.
            sheetLayoutGraphics.DrawString(sheetText, sheetLayoutSettings.FontSheet, sheetLayoutSettings.ColorFontSheet, x, y);
        }

        internal static void CreatePartText(Graphics sheetLayoutGraphics, string[] partText, int[] partPosition, SheetLayoutSettings sheetLayoutSettings)
        {
            // Vertical direction is used only for parts taller than wide; this one format object
            // serves every vertical DrawString.
            StringFormat textPart = new StringFormat();
            textPart.FormatFlags = StringFormatFlags.DirectionVertical;
            // Declared outside the loop and never reset, so once an index sets them they stay set
            // for all later indexes.
            bool textTooLarge = false, twoLineDisplay = false;
            float x, y;

            // Part edges in bitmap pixels with the same offsets as backgrounds and cutting lines;
            // middleX and middleY below centre the text.
            float partStartX = partPosition[0] / 100 / scale + sheetLayoutSettings.OffsetBitmap / 2;
            float partEndX = partPosition[1] / 100 / scale + sheetLayoutSettings.OffsetBitmap / 2;
            float partStartY = partPosition[2] / 100 / scale + sheetLayoutSettings.OffsetBitmap / 2 + sheetLayoutSettings.FontSheet.Height + sheetLayoutSettings.OffsetSheetText;
            float partEndY = partPosition[3] / 100 / scale + sheetLayoutSettings.OffsetBitmap / 2 + sheetLayoutSettings.FontSheet.Height + sheetLayoutSettings.OffsetSheetText;

            // Part extent in pixels, which decides the orientation and whether text fits.
            float partLengthX = (partPosition[1] - partPosition[0]) / 100 / scale;
            float partWidthY = (partPosition[3] - partPosition[2]) / 100 / scale;

            var sizePartName = sheetLayoutGraphics.MeasureString(partText[0], sheetLayoutSettings.FontPartName);
            SizeF sizePartSize;
            // With only a name, an empty string is measured so that the size text still has a
            // defined size in the fit tests.
            if (partText.Length > 1) { sizePartSize = sheetLayoutGraphics.MeasureString(partText[1], sheetLayoutSettings.FontPartSize); }
            else { sizePartSize = sheetLayoutGraphics.MeasureString("", sheetLayoutSettings.FontPartSize); }

            float middleX = ((partEndX + partStartX) / 2);
            float middleY = ((partEndY + partStartY) / 2);

            // Index 0 is the part name; every later index is handled as size text and draws
            // partText[1].
            for (int i = 0; i < partText.Length; i++)
            {
                if (i == 0)
                {
                    //Case : Part Name
                    if (partWidthY > partLengthX)
                    {
                        // Vertical text swaps the roles of the axes, so Height offsets x and Width
                        // offsets y; a name 40 wide and 10 high in a part centred at (100, 200)
                        // starts at (95, 180).
                        textTooLarge = true;
                        x = middleX - sizePartName.Height / 2;
                        y = middleY - sizePartName.Width / 2;
                    }
                    else
                    {
                        x = middleX - sizePartName.Width / 2;
                        y = middleY - sizePartName.Height / 2;
                    }
                }
                else
                {
                    twoLineDisplay = true;
                    //Case : Part Size
                    if (partWidthY > partLengthX)
                    {
                        textTooLarge = true;
                        // Vertically, the size text sits one and a half line heights left of
                        // centre, beside the name; horizontally it starts half a line below
                        // centre.
                        x = middleX - (sizePartSize.Height * 1.5F);
                        y = middleY - sizePartSize.Width / 2;
                    }
                    else
                    {
                        x = middleX - sizePartSize.Width / 2;
                        y = middleY + sizePartSize.Height / 2;
                    }
                }

                //Case vertical text display
                if (textTooLarge)
                {
                    if (twoLineDisplay)
                    {
                        // The size text is drawn only if both lines at 1.5 spacing fit across the
                        // part and the size text fits along it.
                        if (((sizePartSize.Height + sizePartName.Height) * 1.5 < partLengthX) && (sizePartSize.Width < partWidthY))
                        {
                            sheetLayoutGraphics.DrawString(partText[1], sheetLayoutSettings.FontPartSize, sheetLayoutSettings.ColorFontPartSize, x, y, textPart);
                        }
                    }
                    else
                    {
                        // An 8-pixel tolerance lets text slightly larger than the part still be
                        // drawn.
                        if (sizePartName.Height < partLengthX + 8)
                        {
                            if (sizePartName.Width < partWidthY + 8)
                            {
                                sheetLayoutGraphics.DrawString(partText[0], sheetLayoutSettings.FontPartName, sheetLayoutSettings.ColorFontPartName, x, y, textPart);
                            }
                            else
                            {
                                //Part name text too large, try to write the first word only
                                string splitName = partText[0].Split(' ')[0];
                                SizeF sizePartSplitName = sheetLayoutGraphics.MeasureString(splitName, sheetLayoutSettings.FontPartName);
                                if (sizePartSplitName.Width < partWidthY + 8)
                                {
                                    // The first word is centred on the part using its own measured
                                    // size.
                                    sheetLayoutGraphics.DrawString(splitName, sheetLayoutSettings.FontPartName, sheetLayoutSettings.ColorFontPartName, middleX - sizePartSplitName.Height / 2, middleY - sizePartSplitName.Width / 2, textPart);
                                }
                            }
                        }
                    }
                }
                //Case horizontal text display
                else
                {
                    if (twoLineDisplay)
                    {
                        if (((sizePartSize.Height + sizePartName.Height) * 1.5 < partWidthY) && (sizePartSize.Width < partLengthX))
                        {
                            sheetLayoutGraphics.DrawString(partText[1], sheetLayoutSettings.FontPartSize, sheetLayoutSettings.ColorFontPartSize, x, y);
                        }
                    }
                    else
                    {
                        if (sizePartName.Height < partWidthY + 8)
                        {
                            if (sizePartName.Width < partLengthX + 8)
                            {
                                sheetLayoutGraphics.DrawString(partText[0], sheetLayoutSettings.FontPartName, sheetLayoutSettings.ColorFontPartName, x, y);
                            }
                            else
                            {
                                // Same first-word fallback as in the vertical case, centred
                                // horizontally.
                                string splitName = partText[0].Split(' ')[0];
                                SizeF sizePartSplitName = sheetLayoutGraphics.MeasureString(splitName, sheetLayoutSettings.FontPartName);
                                if (sizePartSplitName.Width < partLengthX + 8)
                                {
                                    sheetLayoutGraphics.DrawString(splitName, sheetLayoutSettings.FontPartName, sheetLayoutSettings.ColorFontPartName, middleX - sizePartSplitName.Width / 2, middleY - sizePartSplitName.Height / 2);
                                }
                            }
                        }
                    }
                }
            }
            // Releases the StringFormat once all lines are drawn.
            textPart.Dispose();
        }
    }
}
