/*
 * Writes two fixed custom parameters onto a drawing document, then walks every sheet of the
 * drawing and reads each text item on it. A null drawing is ignored. Any COM failure raised by the
 * parameter writes or the sheet walk is rethrown as an ArgumentException.
 */
namespace IcToolbox.Utilities
{
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;

    using IcToolbox.Properties;

    using interop.ICApiIronCAD;

    internal sealed class TitleBlockUtility
    {
        public TitleBlockUtility()
        {
        }

        // title block support
        internal static void UpdateTitleBlock(IZDrawingDoc iZDrawingDoc)
        {
        }

        public void SetTitleBlockUpdateInfo(IZDrawingDoc izDrawingDoc)
        {
            if (izDrawingDoc == null)
            {
                return;
            }

            // Utility.SetCustomParameter is called with this IZDoc view of the same drawing
            // object.
            IZDoc drawingDoc = (IZDoc)izDrawingDoc;

            try
            {
                // Set the document level parameters
                const string propOneName = "property1";
                const string propTwoName = "property2";
                Utility.SetCustomParameter(drawingDoc, propOneName, "property1Value");
                Utility.SetCustomParameter(drawingDoc, propTwoName, "property2Value");

                string pDrawingName = string.Empty;

                ZArray pSheetZArray = izDrawingDoc.GetTDSheetsZArray();
                // The count comes back through an out parameter, so a drawing with zero sheets
                // skips the loop entirely.
                pSheetZArray.Count(out int count);
                for (int i = 0; i < count; ++i)
                {
                    pSheetZArray.Get(i, out object sheetItem);

                    IZTDSheet pSheet = sheetItem as IZTDSheet;
                    ZArray pSheetTextZArray = pSheet.GetSheetText();
                    // Text items are counted per sheet, so each sheet's inner loop runs over its
                    // own items only.
                    pSheetTextZArray.Count(out int sheetTextCount);

                    for (int j = 0; j < sheetTextCount; ++j)
                    {
                        pSheetTextZArray.Get(j, out object sheetTextItem);
                    }
                } // End of for loop

            }
            catch (COMException e)
            {
                // Only e.Message is carried over, inserted into the UpdateTitleBlockFailed
                // resource text using the current culture.
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resources.UpdateTitleBlockFailed, e.Message));
            }
        }
    }
}
