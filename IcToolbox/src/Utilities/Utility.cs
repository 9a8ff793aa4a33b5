#region usings
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;

using IcToolbox.Configuration;
using IcToolbox.Custom;
using IcToolbox.Enumeration;

using interop.ICApiIronCAD;

using OKEQuery;

using IcToolboxResources = IcToolbox.Properties.Resources;
#endregion

namespace IcToolbox.Utilities
{
    /// <summary>
    /// Utilities are functions that are commonly used, but may not fit into any one type.
    /// </summary>
    internal sealed class Utility
    {
        #region Private fields
        /// <summary>
        /// Query object created for each Utility instance; the static methods of this class never
        /// read it and use the OKEQuery passed to them as an argument instead.
        /// </summary>
        private OKEQuery.OKEQuery m_OKEQuery;
        private static int debugCounter;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Utility"/> class (default).
        /// </summary>
        public Utility()
        {
            m_OKEQuery = new OKEQuery.OKEQuery();
        }
        #endregion

        #region Event log function
        /// <summary>Create the Eventlog</summary>
        internal static EventLog CreateEventLog()
        {
            // Builds an EventLog bound to a fixed source and log name and returns it in every
            // case, also when the source could not be registered; registering a new event source
            // needs rights to create it, which is why a failure is caught and only reported.
            EventLog eventLog = new EventLog();
            eventLog.Source = "CalroniaIcToolbox";
            eventLog.Log = "CalroniaEvents";
            
            // SourceExists is tested first because CreateEventSource throws when the source is
            // already registered, so a normal run after the first registration skips the create
            // call entirely.
            if (!EventLog.SourceExists(eventLog.Source))
            {
                try
                {
                    //This source is registered to CalroniaEvent
                    EventLog.CreateEventSource(eventLog.Source, eventLog.Log);
                }
                catch (Exception)
                {
                    // The failure goes to the console only; the returned EventLog keeps the same
                    // Source and Log settings and no exception reaches the caller.
                    Console.WriteLine(
                        string.Format(CultureInfo.CurrentCulture, "Cannot create the eventLog. Please run as Administrator once to create the eventLog\n",
                        Assembly.GetExecutingAssembly().GetName().Version)
                    );
                }
            }
            return eventLog;
        }
        #endregion
        #region File utils

        #region AddText
        /// <summary>
        /// Appends value at the stream's current position as UTF-8 with each tab widened to four
        /// spaces, e.g. "a\tb" is written as the bytes of "a    b". The stream is neither flushed
        /// nor closed here, so the caller owns it and decides when the text reaches disk; value
        /// must not be null because Replace is called on it directly, while a null stream is
        /// rejected with ArgumentNullException.
        /// </summary>
        internal static void AddText(FileStream fileStream, string value)
        {
            if (fileStream == null)
            {
                throw new ArgumentNullException(nameof(fileStream));
            }

            string tabExpandedValue = value.Replace("\t", "    ");
            // we use UTF8 instead of UNICODE
            byte[] values = new UTF8Encoding(true).GetBytes(tabExpandedValue);
            // GetBytes emits no byte order mark even though the encoder was built with true; that
            // flag only affects GetPreamble, so repeated calls append plain UTF-8 text with no
            // markers in between.
            fileStream.Write(values, 0, values.Length);
        }
        #endregion
        #endregion

        #region IcTool

        /// <summary>
        /// Berekenen van de afmetingen van een elementen .
        /// </summary>
        /// <param name="izElement">Element waarvoor berekeningen worden uitgevoerd.</param>
        /// <returns>array van drie elementen die 0(lengte), 1(breedte) en 2(hoogte) bevat in mm.</returns>
        internal static double[] CalculateSizeBoxes(IZElement izElement, bool isOikemaCabinet)
        {
            // Result layout is slot 0 length, slot 1 width, slot 2 height, converted to
            // millimetres by multiplying by 1000. Element types other than assembly, part, sheet
            // metal, feature or sheet-metal feature return the zero box {0, 0, 0}; an additive
            // feature as first child returns {-1, -1, -1}; an assembly ends with zeros too unless
            // a sheet-metal feature is its first child, because both measuring branches at the end
            // skip assemblies.
            double[] boxSize = new double[]{0, 0, 0};
            double[] izNewBox;
            IZElement izFirstChild;
            IZPart izPart;
            IZSizeBox izSizeBox;
            IZSheetMetalPart izSheetMetalPart;
            bool isSizebox = false;

            try
            {
                // Reading Type on an element that has gone from the model raises COMException; it
                // is turned into a plain Exception that asks the user to refresh the tree, so
                // callers see Exception rather than COMException here.
                if (izElement.Type != eZElementType.eZElementType_Assembly && izElement.Type != eZElementType.eZElementType_SheetMetalFeature
                    && izElement.Type != eZElementType.eZElementType_Feature && izElement.Type != eZElementType.eZElementType_Part
                    && izElement.Type != eZElementType.eZElementType_SheetMetal)
                {
                    return boxSize;
                }
            }
            catch (COMException)
            {
                throw new Exception(string.Format(CultureInfo.CurrentCulture, "Element does not exitst. Refresh tree."));
            }

            // The first child chooses the method: a sheet-metal feature means the flat pattern is
            // measured, a feature means a size box is read, and otherwise the element's own type
            // decides between size box and body bounding box.
            izFirstChild = izElement.GetFirstChild();

            if (izFirstChild != null && izFirstChild.Type == eZElementType.eZElementType_SheetMetalFeature)
            {
                // GetUnfoldedElement rebuilds and returns the flat part of a sheet-metal element
                // (or the element itself for other types), and that part's body bounding box is
                // measured. As used here the box holds the minimum corner at indices 0 to 2 and
                // the maximum corner at 3 to 5, so each extent is maximum minus minimum.
                IZElement unfoldElement  = GetUnfoldedElement(izElement);
                izPart = (IZPart)unfoldElement;
                ZBody izBody = izPart.GetBody(true);
                izNewBox = new double[6];
                izNewBox = (double[])izBody.GetBoundingBox();

                boxSize[0] = (izNewBox[3] - izNewBox[0]) * 1000;
                boxSize[1] = (izNewBox[4] - izNewBox[1]) * 1000;

                // boxSize was zeroed at the start of the method, so this test passes and the Z
                // extent is filled in before the thickness comparison.
                if (boxSize[2] == 0)
                {
                    boxSize[2] = (izNewBox[5] - izNewBox[2]) * 1000;
                }

                izSheetMetalPart = (IZSheetMetalPart)unfoldElement;
                // Sheet thickness in millimetres; each of the three flat-pattern extents is
                // compared with it after rounding both to two decimals to find which axis runs
                // through the sheet.
                double pplaatDikte = izSheetMetalPart.Thickness * 1000;
                bool isMatch = false;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Round(boxSize[i], 2)== Math.Round(pplaatDikte,2))
                    {
                        isMatch = true;
                        break;
                    }
                }

                // Axis choice: if Z matches the thickness, or no axis matches, the result is X by
                // Y; if X matches, it is Y by Z; otherwise Y matched and it is Z by X. In each
                // case slot 2 receives the thickness. Example: extents X 600, Y 18, Z 400 with
                // thickness 18 give {400, 600, 18}.
                if (Math.Round(boxSize[2], 2) == Math.Round(pplaatDikte,2) || !isMatch)
                {
                    boxSize[0] = (izNewBox[3] - izNewBox[0]) * 1000;
                    boxSize[1] = (izNewBox[4] - izNewBox[1]) * 1000;
                    boxSize[2] = pplaatDikte;
                    return boxSize;

                }
                else if (Math.Round(boxSize[0], 2) == Math.Round(pplaatDikte,2))
                {
                    boxSize[0] = (izNewBox[4] - izNewBox[1]) * 1000;
                    boxSize[1] = (izNewBox[5] - izNewBox[2]) * 1000;
                    boxSize[2] = pplaatDikte;
                    return boxSize;

                }

                boxSize[0] = (izNewBox[5] - izNewBox[2]) * 1000;
                boxSize[1] = (izNewBox[3] - izNewBox[0]) * 1000;
                boxSize[2] = pplaatDikte;
                return boxSize;
            }

            if (izFirstChild != null && izFirstChild.Type == eZElementType.eZElementType_Feature)
                {
                // An additive feature as first child returns {-1, -1, -1}, a value distinct from
                // the zero box of unsupported types; any other feature as first child is measured
                // through its size box further down.
                if (((IZFeature)izFirstChild).OperationType == eZOperationType.eZOperationType_Additive)
                {
                    boxSize[0] = -1;
                    boxSize[1] = -1;
                    boxSize[2] = -1;
                    return boxSize;
                }

                isSizebox = true;
            
                
            }
            else if (izElement != null && izElement.Type == eZElementType.eZElementType_Part)
                {
                    isSizebox = false;
                }
            else if (izElement != null && izElement.Type == eZElementType.eZElementType_Assembly)
                {
                    isSizebox = true;
                }
            else
                {
                    // Reached only for sheet metal, features and sheet-metal features whose first
                    // child is not a feature. A feature element is its own size box and is read
                    // directly; a sheet-metal element falls through with isSizebox still false and
                    // is measured by its body bounding box below.
                    if (izElement.Type == eZElementType.eZElementType_Assembly)
                    {
                        boxSize[0] = 0;
                        boxSize[1] = 0;
                        boxSize[2] = 0;
                        return boxSize;
                    }

                    if (izElement.Type == eZElementType.eZElementType_Feature)
                    {
                        izSizeBox = (IZSizeBox)izElement;
                        boxSize[0] = izSizeBox.Length * 1000;
                        boxSize[1] = izSizeBox.Width * 1000;
                        boxSize[2] = izSizeBox.Height * 1000;
                        return boxSize;
                    }
                }

            // Size-box path: here the first child is a feature, used as the size box and reset
            // before its length, width and height are read.
            if (izElement.Type != eZElementType.eZElementType_Assembly && isSizebox)
            {
                izSizeBox = (IZSizeBox)izFirstChild;
                

                if (izFirstChild.Type == eZElementType.eZElementType_Assembly)
                {
                    izSizeBox.Reset(false);
                }
                else
                {
                    izSizeBox.Reset(true);
                }

                // isOikemaCabinet reverses the outer slots: height goes to slot 0 and length to
                // slot 2, width stays in slot 1. Example: a box of length 0.6, width 0.5 and
                // height 0.72 gives {600, 500, 720} normally and {720, 500, 600} with the flag
                // set.
                if (isOikemaCabinet) 
                {
                    boxSize[0] = izSizeBox.Height * 1000;
                    boxSize[1] = izSizeBox.Width * 1000;
                    boxSize[2] = izSizeBox.Length * 1000;
                }
                else
                {
                    boxSize[0] = izSizeBox.Length * 1000;
                    boxSize[1] = izSizeBox.Width * 1000;
                    boxSize[2] = izSizeBox.Height * 1000;
                }
            }
            else if (izElement.Type != eZElementType.eZElementType_Assembly)
            {
                // Part and sheet-metal path: measures the body's bounding box; a part keeps its X,
                // Y and Z extents, while sheet metal replaces Z with the sheet thickness. A
                // COMException from the body query is swallowed, leaving the slots filled so far,
                // all zeros if the body could not be read at all.
                izPart = (IZPart)izElement;
                try
                {
                    ZBody izBody = izPart.GetBody(true);
                    izNewBox = new double[6];
                    izNewBox = (double[])izBody.GetBoundingBox();

                    boxSize[0] = (izNewBox[3] - izNewBox[0]) * 1000;
                    boxSize[1] = (izNewBox[4] - izNewBox[1]) * 1000;
                    if (boxSize[2] == 0)
                    {
                        boxSize[2] = (izNewBox[5] - izNewBox[2]) * 1000;
                    }

                    if (izElement.Type == eZElementType.eZElementType_SheetMetal)
                    {
                        izSheetMetalPart = (IZSheetMetalPart)izElement;
                        boxSize[2] = izSheetMetalPart.Thickness * 1000;
                        return boxSize;
                    }

                }
                catch( COMException)
                {
                }

               
            }

            return boxSize;
        }
        /// <summary>
        /// De opgegeven custom parameter ophalen van het element
        /// </summary>
        /// <param name="izElement">Het element</param>
        /// <param name="customDataProperty">De IcToolBox parameter.</param>
        /// <returns>Waarde van de parameter</returns>
        internal static string GetCustomParameter(IZElement izElement, string customDataProperty)
        {
            // A null element raises ArgumentNullException, with the formatted text passed as the
            // exception's parameter name.
            if (izElement == null)
            {
                throw new ArgumentNullException(
                    string.Format(CultureInfo.CurrentCulture, "no elementSelected")
                    );
            }

            // Only elements of a scene document are read; elements owned by any other document
            // type report an empty string.
            if (izElement.OwningDoc.Type != eZDocType.eZDocType_SceneDoc)
            {
                return string.Empty;
            }

            try
            {
                // An empty string comes back for a missing manager, an empty manager, an absent
                // name or a COM failure, so a caller cannot tell an unset property from one
                // holding empty text. A stored value is returned through ToString, so numbers come
                // back as their text form.
                IZCustomPropMgr izCustomPropertyMgr = izElement.get_CustomPropMgr(true);

                if (izCustomPropertyMgr != null && izCustomPropertyMgr.Count > 0)
                {
                    // GetPropertyIndex is consulted before GetValueByName so an absent name yields
                    // an empty string instead of a lookup on a missing key.
                    return  GetPropertyIndex(izCustomPropertyMgr, customDataProperty) == -1 ? string.Empty : izCustomPropertyMgr.GetValueByName(customDataProperty).ToString();
                }
            }
            catch (COMException)
            {
                return string.Empty;
            }
            return string.Empty;
        }
        /// <summary>
        /// Zet de opgegeven customdataparameter naar de opgegeven waarde.
        /// </summary>
        /// <param name="izElement">element waarvoor de waarde wordt ingesteld.</param>
        /// <param name="customDataProperty">De IcToolBox parameter.</param>
        /// <param name="value">De waarde.</param>
        internal static void SetCustomParameter(IZElement izElement, string customDataProperty, object value)
        {
            // A null element raises ArgumentException here, unlike the ArgumentNullException
            // thrown by GetCustomParameter for the same case.
            if (izElement == null)
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, "no element selected")
                    );
            }

            // A null value is treated as empty text, and empty text removes the property instead
            // of storing an empty one; for example passing null for "ictb_Cnc" clears that flag
            // from the element.
            string stringValue = value == null? string.Empty : value.ToString();
            // The property manager is fetched outside the try block, so a COMException from this
            // call reaches the caller instead of the message box below.
            IZCustomPropMgr izCustomPropMgr = izElement.get_CustomPropMgr(true);

            try
            {
                // An existing entry is removed first and the new one added afterwards, so this
                // method replaces an entry rather than adding a second one under the same name; an
                // update is a delete followed by an insert.
                if (GetPropertyIndex(izCustomPropMgr, customDataProperty) != -1)
                {
                    izCustomPropMgr.RemoveByName(customDataProperty);
                }

                if (!string.IsNullOrEmpty(stringValue))
                {
                    izCustomPropMgr.AddCustomProp(customDataProperty, stringValue, true);
                }
            }
            catch (COMException exception)
            {
                // COM failures are shown to the user in a message box and not rethrown, so the
                // caller carries on as if the write had succeeded.
                MessageBox.Show("Unexpected COMException: [" + exception.Source + "] " + exception.Message);
            }
        }

        /// <summary>
        /// Zet de opgegeven customdataparameter naar de opgegeven waarde.
        /// </summary>
        /// <param name="izDoc">document waarvoor de waarde wordt ingesteld.</param>
        /// <param name="customDataProperty">De IcToolBox parameter.</param>
        /// <param name="value">De waarde.</param>
        internal static void SetCustomParameter(IZDoc izDoc, string customDataProperty, object value)
        {
            // A null document raises ArgumentNullException carrying the formatted text as
            // parameter name. value must not be null here, since ToString is called on it
            // directly, unlike the element overload.
            if (izDoc == null)
            {
                throw new ArgumentNullException(
                    string.Format(CultureInfo.CurrentCulture, "general Error setting CustomParameter izDoc")
                    );
            }

            string stringValue = value.ToString();
            IZCustomDocPropertiesMgr izCustomDocPropertiesMgr = izDoc.CustomDocPropertiesMgr;
            

            // Empty text deletes the document property when it exists; any other text is written
            // through set_PropertyValue. Example: the value 0 becomes "0" and is stored, while
            // string.Empty removes the entry.
            if (string.IsNullOrEmpty(stringValue))
            {
                if (GetPropertyIndex(izCustomDocPropertiesMgr, customDataProperty) != -1)
                {
                    izCustomDocPropertiesMgr.DeleteProperty(customDataProperty);
                }
            }
            else
            {
                 izCustomDocPropertiesMgr.set_PropertyValue(customDataProperty, stringValue);
            }
        }

        /// <summary>
        /// Return index of asked key value.
        /// </summary>
        /// <param name="izCustomPropertyMgr">The iz custom property mgr.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        internal static int GetPropertyIndex(IZCustomPropMgr izCustomPropertyMgr, string name)
        {
            // Linear scan over the manager's entries, returning the zero-based position of the
            // first key equal to name under case-sensitive ordinal comparison, or -1 when none
            // matches. Each entry's value is fetched by GetAt as well, though only the key is
            // compared.
            for (int i = 0; i < izCustomPropertyMgr.Count; i++)
            {
                string key;
                object val;
                izCustomPropertyMgr.GetAt(i, out key, out val);
                if (key.Equals(name))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Return index of asked key value.
        /// </summary>
        /// <param name="izCustomDocPropertiesMgr">Cusotm docpropertiesmanager.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private static int GetPropertyIndex(IZCustomDocPropertiesMgr izCustomDocPropertiesMgr, string name)
        {
            // Document property names are read with a one-based index (i + 1) while the position
            // returned is the zero-based i; the callers in this class only compare the result with
            // -1. Access violations and COM failures during the scan are both reported as -1,
            // meaning not found.
            try
            {
                for (int i = 0; i < izCustomDocPropertiesMgr.PropertyCount; i++)
                {
                    if (izCustomDocPropertiesMgr.GetPropertyNameAtIndex(i + 1).Equals(name))
                    {
                        return i;
                    }
                }
            }
            catch (AccessViolationException)
            {
                //Work around for issue od Microsoft and IronCAD | ICDSCRIETIS-1685 | NFPC-1330
                return -1;
            }
            catch (COMException)
            {
                //Work around for another issue od Microsoft and IronCAD
                return -1;
            }

            return -1;
        }
        #endregion

        #region Reads data from default csv file
        /// <summary>
        /// Reads a semicolon-separated file of key;value lines into a dictionary, e.g. the line
        /// "Width;600" gives the entry Width = "600"; third and later fields are ignored. A line
        /// without a semicolon, an empty line included, throws IndexOutOfRangeException, and a key
        /// seen twice throws ArgumentException from Dictionary.Add. FileShare.ReadWrite lets the
        /// file be read while another process holds it open for writing.
        /// </summary>
        internal static Dictionary<string, string> ReadCsvFile(string fileName)
        {
            int counter = 0;
            Dictionary<string, string> sCsvData = new Dictionary<string, string>();
            List<string> item = new List<string>();

            using (StreamReader csvFile = new StreamReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))  
            {

                while (!csvFile.EndOfStream)
                {
                    counter = counter + 1;
                    string[] parameter = csvFile.ReadLine().Split(';');

                    item.Clear();
                    sCsvData.Add(parameter[0], parameter[1]);
                }
            }

            return sCsvData;
        }

        #endregion

        #region Element list
        /// <summary>
        /// Haalt lijst met elementen
        /// </summary>
        /// <param name="scene doc">Actieve scene doc.</param>
        /// <param name="onlyToolboxElement">haal alleen elementen waarop de tooboxparameters zijn ingesteld</param>
        /// <returns>lijst met elementen</returns>
        internal static List<IZElement> GetElementList(IZSceneDoc izSceneDoc, bool onlyToolboxElement, bool oneLevel, CommonConfiguration commonConfiguration)
        {
            // Builds the list from the scene document's top-level children; with oneLevel false
            // each visible child's subtree is added through CallRecursiveElement. That walk is
            // given false as its filter, so descendants are added whether or not they are optimise
            // or purchase elements; only the top level applies onlyToolboxElement.
            List<IZElement> izElementList = new List<IZElement>();

            if (izSceneDoc.GetChildrenElementsCount() > 0)
            {
                
                    // GetFirstChild and GetNextChild advance a cursor held by the document; the
                    // recursive helper reaches children through GetChildrenZArray instead, so the
                    // recursion does not move this loop's cursor.
                    for (IZElement izElement = izSceneDoc.GetFirstChild(); izElement != null; izElement = izSceneDoc.GetNextChild())
                    {
                        // A hidden top-level element is skipped together with its whole subtree,
                        // because the recursive call sits inside this test.
                        if (!izElement.GetStateStatus(eZElementState.eZElementState_HideAll))//Alleen zichtbare elementen
                        {
                            if (izElement.Type == eZElementType.eZElementType_Assembly || izElement.Type == eZElementType.eZElementType_Part || izElement.Type == eZElementType.eZElementType_SheetMetal)
                            {
                                IZSceneElement izSceneElement = (IZSceneElement)izElement;

                                bool found = false;

                                //See if it is a linked element
                                if (izSceneElement.GetInternallyLinkedElementsCount() > 1)
                                {
                                    // Linked copies: when the element shares its definition with
                                    // other elements, it is skipped if another copy with a
                                    // different Id is already in the list, so a linked group is
                                    // listed once, by the copy met first.
                                    int linkedDocCount = izSceneElement.GetInternallyLinkedElementsCount();

                                    foreach (IZElement linkedElement in ((object[])izSceneElement.GetInternallyLinkedElements()))
                                    {

                                        for (int i = 0; i < izElementList.Count; i++)
                                        {
                                            if (izElementList[i].Id == linkedElement.Id && izElement.Id != linkedElement.Id)
                                            {
                                                found = true;
                                                break;
                                            }
                                        }

                                        if (found)
                                        {
                                            break;
                                        }
                                    }
                                }

                                if (!found)
                                {
                                    string str = string.Empty;

                                // Elements without ictb_CalroniaProduct are filtered by the optimise
                                // or purchase rules when asked to. Elements with it are added only
                                // when their parent is not the document itself.
                                if (string.IsNullOrEmpty(GetCustomParameter(izElement, Processes.ictb_CalroniaProduct.ToString())))
                                {
                                    // With onlyToolboxElement set and a configuration given, an
                                    // element without the product marker is kept only if
                                    // IsOptimizeElement or IsPurchaselement accepts it; a null
                                    // configuration turns the filter off and every such element is
                                    // added.
                                    if (onlyToolboxElement && commonConfiguration != null)
                                    {
                                        if (IsOptimizeElement(izElement, commonConfiguration.OptimizeConfiguration.CalroniaCuttingIds, commonConfiguration) || IsPurchaselement(izElement, commonConfiguration))
                                        {
                                            izElementList.Add(izElement);
                                        }
                                        
                                    }
                                    else
                                    {
                                        izElementList.Add(izElement);
                                        }
                                    }
                                else
                                    {
                                        IZElement parentIZElement = izElement.GetParent();
                                        if (parentIZElement != null)
                                        {
                                            if (parentIZElement.Type != eZElementType.eZElementType_Document) 
                                            {
                                                izElementList.Add(izElement);
                                            }
                                        }
                                    }
                                }
                            }

                            // The subtree is walked even when the element itself was skipped as a
                            // linked duplicate or filtered out, so its descendants can still enter
                            // the list.
                            if (!oneLevel)
                            {
                                CallRecursiveElement(izElement, izElementList, false, commonConfiguration);
                            }
                        }
                    }
                }
            
            return izElementList;
        }
        #endregion
        #region Unique element list
        /// <summary>
        /// Haalt lijst met elementen
        /// </summary>
        /// <param name="scene doc">Actieve scene doc.</param>
        /// <param name="onlyToolboxElement">haal alleen elementen waarop de tooboxparameters zijn ingesteld</param>
        /// <returns>lijst met elementen</returns>
        internal static List<IZElement> GetElementListUnique(IZSceneDoc izSceneDoc, bool onlyToolboxElement, bool oneLevel, CommonConfiguration commonConfiguration)
        {
            // Same walk as GetElementList but without the linked-copy check, so each visible
            // linked copy that passes the filters is listed; its recursion,
            // CallRecursiveElementUnique, omits that check as well.
            List<IZElement> izElementList = new List<IZElement>();

            if (izSceneDoc.GetChildrenElementsCount() > 0)
            {

                for (IZElement izElement = izSceneDoc.GetFirstChild(); izElement != null; izElement = izSceneDoc.GetNextChild())
                {
                    if (!izElement.GetStateStatus(eZElementState.eZElementState_HideAll))//Alleen zichtbare elementen
                    {
                        if (izElement.Type == eZElementType.eZElementType_Assembly || izElement.Type == eZElementType.eZElementType_Part || izElement.Type == eZElementType.eZElementType_SheetMetal)
                        {
                            IZSceneElement izSceneElement = (IZSceneElement)izElement;
                            string str = string.Empty;

                            // The product-marker rule matches GetElementList: marked elements are
                            // kept only when their parent is not the document itself, others
                            // follow the onlyToolboxElement filter.
                            if (string.IsNullOrEmpty(GetCustomParameter(izElement, Processes.ictb_CalroniaProduct.ToString())))
                            {
                                if (onlyToolboxElement && commonConfiguration != null)
                                {
                                    if (IsOptimizeElement(izElement, commonConfiguration.OptimizeConfiguration.CalroniaCuttingIds, commonConfiguration) || IsPurchaselement(izElement, commonConfiguration))
                                    {
                                        izElementList.Add(izElement);
                                    }

                                }
                                else
                                {
                                    izElementList.Add(izElement);
                                }
                            }
                            else
                            {
                                IZElement parentIZElement = izElement.GetParent();
                                if (parentIZElement != null)
                                {
                                    if (parentIZElement.Type != eZElementType.eZElementType_Document)
                                    {
                                        izElementList.Add(izElement);
                                    }
                                }
                            }
                        }

                        // Descendants are added without filtering because false is passed for
                        // onlyOptimizeElement, so a null configuration is accepted on this path.
                        if (!oneLevel)
                        {
                            CallRecursiveElementUnique(izElement, izElementList, false, commonConfiguration);
                        }
                    }
                   
                }
            }

            return izElementList;
        }

        #endregion

        #region GetSelectedElementList
        /// <summary>
        /// Haalt lijst met geselecteerde elementen
        /// </summary>
        /// <param name="scene doc">Actieve scene doc.</param>
        /// <param name="onlyToolboxElement">haal alleen elementen waarop de tooboxparameters zijn ingesteld</param>
        /// <returns>lijst met geselecteerde elementen</returns>
        internal static List<IZElement> GetSelectedElementList(IZSceneDoc izSceneDoc, bool onlyToolboxElement, bool oneLevel, CommonConfiguration commonConfiguration)
        {
            // Collects parts, sheet metal and assemblies from the current selection and returns
            // null, not an empty list, when nothing qualifies, so callers have to test for null
            // before indexing.
            IZSelectionMgr izSelectMgr = izSceneDoc.SelectionMgr;
            List<IZElement> izElementList = new List<IZElement>();

            if (izSelectMgr != null)
            {
                Array izSelElements = (Array)izSelectMgr.GetSelectedElements();

                if (izSelElements.Length > 0)
                {
                    for (int i = 0; i < izSelElements.Length; i++)
                    {
                        IZElement izElement = (IZElement)izSelElements.GetValue(i);

                        // When an element has selected faces the method stops and returns the list
                        // gathered so far, which may be empty but is not null; elements later in
                        // the selection are not examined.
                        if (izSelectMgr.GetSelectedFacesCount(izElement) > 0)
                        {
                            return izElementList;
                        }

                        if (izElement.Type == eZElementType.eZElementType_Part || izElement.Type == eZElementType.eZElementType_SheetMetal)
                        {

                            // Parts and sheet metal are filtered by IsOptimizeElement or
                            // IsPurchaselement only when both onlyToolboxElement and a
                            // configuration are given; ExportElementsToStepfile passes a null
                            // configuration and so receives them unfiltered.
                            if (onlyToolboxElement && commonConfiguration != null)
                            {
                                if (IsOptimizeElement(izElement, commonConfiguration.OptimizeConfiguration.CalroniaCuttingIds, commonConfiguration) || IsPurchaselement(izElement, commonConfiguration))
                                {
                                    izElementList.Add(izElement);
                                }
                            }
                            else
                            {
                                izElementList.Add(izElement);
                            }
                            
                        }
                        else if (izElement.Type == eZElementType.eZElementType_Assembly)
                        {
                            // An assembly is added itself without filtering, and with oneLevel
                            // false its subtree follows through CallRecursiveElement with
                            // onlyToolboxElement as the optimise filter; that walk does not accept
                            // purchase-only elements. Selected features and other types are
                            // ignored.
                            izElementList.Add(izElement);

                            if (!oneLevel)
                            {
                                CallRecursiveElement(izElement, izElementList, onlyToolboxElement, commonConfiguration);
                            }
                        }
                    }
                }
            }

            if (izElementList.Count > 0)
            {
                return izElementList;
            }

            return null;
        }
        #endregion

        #region ElementCount
        /// <summary>
        /// Haalt aantal anatal documenten en elementen
        /// </summary>
        /// <param name="doc">Actieve doc.</param>
        /// <returns>lijst met elementen</returns>
        internal static int ElementCount(IZDoc izDoc)
        {
            // Counts the visible assemblies, parts and sheet metal below the top-level children of
            // a scene document; the top-level children themselves are not counted and their own
            // visibility is not checked. izDoc must be a scene document or the cast throws
            // InvalidCastException. A null configuration makes the walk add every such descendant
            // and descend into product-marked ones as well, while linked copies still count once.
            int aantal =0;

            IZSceneDoc izSceneDoc = (IZSceneDoc)izDoc;

            List<IZElement> izElementList = new List<IZElement>();

            if (izSceneDoc.GetChildrenElementsCount() > 0)
            {
                IZElement izElement = izSceneDoc.GetFirstChild();
                while (izElement != null)
                {
                    CallRecursiveElement(izElement, izElementList, false, null);
                    izElement = izSceneDoc.GetNextChild();
                }
            }

            return izElementList.Count;
        }
        #endregion

        #region Material list
        /// <summary>
        /// Haalt de lijst met gebruikte materialen op
        /// </summary>
        /// <param name="doc">Actieve doc.</param>
        /// <returns>lijst met materialen</returns>
        internal static List<MaterialItem> GetUsedMaterialList(IZDoc izDoc, CommonConfiguration commonConfiguration, OKEQuery.OKEQuery okeQuery)
        {
            // Two lists travel through the walk: the item list that is returned and a code list
            // used to skip codes already added. Both are handed to
            // CallRecursiveElementWithCodeList after each top-level child, so codes found at any
            // depth are checked against the same record.
            List<MaterialItem> izMaterialItemList = new List<MaterialItem>();
            List<string> izMaterialCodeList = new List<string>();

            IZSceneDoc izSceneDoc = (IZSceneDoc)izDoc;

            if (izSceneDoc.GetChildrenElementsCount() > 0)
            {
                IZElement izElement = izSceneDoc.GetFirstChild();
                while (izElement != null)
                {
                    // Only the top-level element's own values depend on this visibility test; the
                    // subtree walk after it runs for hidden top-level elements too and checks
                    // visibility child by child.
                    if (!izElement.GetStateStatus(eZElementState.eZElementState_HideAll))//Alleen zichtbare elementen
                    {
                        if (izElement.Type == eZElementType.eZElementType_Assembly || izElement.Type == eZElementType.eZElementType_Part || izElement.Type == eZElementType.eZElementType_SheetMetal)
                        {
                            // cutting is read once here; the scene-analyzer branch below writes
                            // ictb_Cutting but does not update this local, so an element tagged
                            // there is not handled by the cutting block in the same call.
                            string cutting = GetCustomParameter(izElement, Processes.ictb_Cutting.ToString());

                            // This is the scene-analyzer fallback for elements with no
                            // ictb_Cutting flag: the process id is looked up in CalroniaProcessId1
                            // onward. The scene analyzer cannot always put a process in the first
                            // slot.
                            if (commonConfiguration.IcToolboxConfiguration.SaMaterialProcessId > 0 && string.IsNullOrEmpty(cutting))
                            {
                                // Slot search: each test reads the next process-id parameter only
                                // while the value so far differs from the configured id, so
                                // reading stops at the first match. Example: with
                                // SaMaterialProcessId 12 and slots "5" and "12", slot 2 is read,
                                // matches, and slots 3 to 5 stay unread. The id is formatted with
                                // the current culture and compared as exact text, so "012" does
                                // not match 12.
                                string materialProcessId = string.Empty;

                                //Ophalen voor de zekerheid ook het 2 of eventueel 3 of 4 of 5 process optie, omdat scene analyzer bepaalde processen niet in de eerste slot kan ontvangen.
                                materialProcessId = GetCustomParameter(izElement, "CalroniaProcessId1");
                                if (!materialProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaMaterialProcessId)))
                                {
                                    materialProcessId = GetCustomParameter(izElement, "CalroniaProcessId2");
                                }
                                if (!materialProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaMaterialProcessId)))
                                {
                                    materialProcessId = GetCustomParameter(izElement, "CalroniaProcessId3");
                                }
                                if (!materialProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaMaterialProcessId)))
                                {
                                    materialProcessId = GetCustomParameter(izElement, "CalroniaProcessId4");
                                }
                                if (!materialProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaMaterialProcessId)))
                                {
                                    materialProcessId = GetCustomParameter(izElement, "CalroniaProcessId5");
                                }

                                if (materialProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaMaterialProcessId)))
                                {
                                    // A match adds a SheetWood item named after NameShort, with a
                                    // fixed description, grain "0" and the measured Z size rounded
                                    // to two decimals as thickness. This item is not entered in
                                    // the code list, so another element with the same NameShort
                                    // adds its own item; ictb_Cutting is then set to "True" on the
                                    // element.
                                    double[] izBoxArray = new double[]{ 0, 0, 0};
                                    double[] izNewBoxXYZ = new double[] { 0, 0, 0};

                                    izBoxArray = CalculateSizeBoxes(izElement, false);

                                    string customMaterial = GetCustomParameter(izElement, "NameShort");
                                    string laminaTop = "0";
                                    string materialDescription = "conversion material";
                                    MaterialItem izMaterialItem = new MaterialItem(customMaterial, materialDescription, laminaTop, Math.Round(izBoxArray[2], 2), izNewBoxXYZ, string.Empty, MaterialType.SheetWood);
                                    izMaterialItemList.Add(izMaterialItem);

                                    Utility.SetCustomParameter(izElement, Processes.ictb_Cutting.ToString(), "True");
                                }
                            }

                        // Toolbox path: the core material and the two laminates are each added
                        // once per code. Sizes are measured only inside the core-material block;
                        // when that block is skipped because the core code is empty or already
                        // listed, izBoxArray stays all zeros and the laminate items get thickness
                        // 0.
                        if (!string.IsNullOrEmpty(cutting))
                        {
                            string material = GetCustomParameter(izElement, Material.ictb_Material.ToString());
                            string materialDescription = GetCustomParameter(izElement, Material.ictb_MaterialDescription.ToString());
                            string materialGrain = GetCustomParameter(izElement, Material.ictb_Grain.ToString());

                            string materialLaminateTop = GetCustomParameter(izElement, Material.ictb_MaterialLaminateTop.ToString());
                            string materialLaminateGrainTop = GetCustomParameter(izElement, Material.ictb_GrainLaminateTop.ToString());

                            string materialLaminateBottom = GetCustomParameter(izElement, Material.ictb_MaterialLaminateBottom.ToString());
                            string materialLaminateGrainBottom = GetCustomParameter(izElement, Material.ictb_GrainLaminateBottom.ToString());

                            double[] izBoxArray = new double[3];
                            double[] izNewBoxXYZ = new double[3];

                            if (!string.IsNullOrEmpty(material) && !izMaterialCodeList.Contains(material))
                            {
                                izBoxArray = CalculateSizeBoxes(izElement, false);

                                MaterialItem izMaterialItem = new MaterialItem(material, materialDescription, materialGrain ,Math.Round(izBoxArray[2],2), izNewBoxXYZ, string.Empty, MaterialType.SheetWood);
                                izMaterialItemList.Add(izMaterialItem);
                                izMaterialCodeList.Add(material);

                                // With the integration flag on, the element's type decides whether
                                // the item is also passed to OKEUtility.SyncParaflexMaterial; only
                                // panel and side types are synced. A failure of
                                // getOikemaElementType shows a warning and ends the whole method
                                // with null, discarding everything collected so far, so callers
                                // have to handle a null result.
                                if (commonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                                {
                                    OKEQuery.OKEQuery.OikemaElementType type = OKEQuery.OKEQuery.OikemaElementType.OIKEMA_NONE;
                                    try
                                    {
                                        type = okeQuery.getOikemaElementType(izElement);
                                    }
                                    catch (Exception)
                                    {
                                        System.Windows.Forms.MessageBox.Show(Properties.Resources.SingleInstanceWarning, "Calronia IC Toolbox", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                                        return null;
                                    }
                                    
                                    
                                    if ((type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL) || (type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE))
                                    {
                                        OKEUtility.SyncParaflexMaterial(commonConfiguration, izMaterialItem);
                                    }
                                }
                            }

                            // Example: core "MDF18" already listed and top laminate "W980" new
                            // adds only W980, taking the core's description and thickness 0
                            // because the box was not measured for this element.
                            if (!string.IsNullOrEmpty(materialLaminateTop) && !izMaterialCodeList.Contains(materialLaminateTop))
                            {
                                MaterialItem izMaterialItem = new MaterialItem(materialLaminateTop, materialDescription, materialLaminateGrainTop, Math.Round(izBoxArray[2],2), izNewBoxXYZ, string.Empty, MaterialType.SheetWood);
                                izMaterialItemList.Add(izMaterialItem);
                                izMaterialCodeList.Add(materialLaminateTop);

                                if (commonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                                {
                                    OKEQuery.OKEQuery.OikemaElementType type = OKEQuery.OKEQuery.OikemaElementType.OIKEMA_NONE;
                                    try
                                    {
                                        type = okeQuery.getOikemaElementType(izElement);
                                    }
                                    catch (Exception)
                                    {
                                        System.Windows.Forms.MessageBox.Show(Properties.Resources.SingleInstanceWarning, "Calronia IC Toolbox", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                                        return null;
                                    }
                                    
                                    if ((type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL) || (type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE))
                                    {
                                        OKEUtility.SyncParaflexMaterial(commonConfiguration, izMaterialItem); 
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(materialLaminateBottom) && !izMaterialCodeList.Contains(materialLaminateBottom))
                            {
                                MaterialItem izMaterialItem = new MaterialItem(materialLaminateBottom, materialDescription, materialLaminateGrainBottom, Math.Round(izBoxArray[2],2), izNewBoxXYZ, string.Empty, MaterialType.SheetWood);
                                izMaterialItemList.Add(izMaterialItem);
                                izMaterialCodeList.Add(materialLaminateBottom);

                                if (commonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                                {
                                    
                                    OKEQuery.OKEQuery.OikemaElementType type = OKEQuery.OKEQuery.OikemaElementType.OIKEMA_NONE;
                                    try
                                    {
                                        type = okeQuery.getOikemaElementType(izElement);
                                    }
                                    catch (Exception)
                                    {
                                        System.Windows.Forms.MessageBox.Show(Properties.Resources.SingleInstanceWarning, "Calronia IC Toolbox", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                                        return null;
                                    }
                                    
                                    if ((type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL) || (type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE))
                                    {
                                        OKEUtility.SyncParaflexMaterial(commonConfiguration, izMaterialItem); 
                                    }
                                }
                            }
                            }
                        }
                    }

                    /*Recursive call to get all materialcodes from a document SEE-439 */
                    CallRecursiveElementWithCodeList(izElement, izMaterialItemList, izMaterialCodeList, commonConfiguration, okeQuery);
                    izElement = izSceneDoc.GetNextChild();

                }
            }

            return izMaterialItemList;
        }

        /// <summary>
        /// Maps the first four edgeband items, in the L1, L2, W1, W2 order that GetEdgeBand
        /// produces, to synced edgeband records in the same order. A null or empty list returns
        /// null; a list with one to three items throws ArgumentOutOfRangeException at the first
        /// missing index, and items after the fourth are ignored.
        /// </summary>
        internal static List<ParaFlexEdgeband> CreateParaflexEdgeBandList(CommonConfiguration commonConfiguration, List<EdgeBandItem> edgeBandItemList)
        {
            if (edgeBandItemList == null || edgeBandItemList.Count == 0)
            {
                return null;
            }

            List<ParaFlexEdgeband> paraflexEdgeBandList = new List<ParaFlexEdgeband>();

            ParaFlexEdgeband EdgeL1 = OKEUtility.SyncParaflexEdgeband(commonConfiguration, edgeBandItemList[0]);
            ParaFlexEdgeband EdgeL2 = OKEUtility.SyncParaflexEdgeband(commonConfiguration, edgeBandItemList[1]);
            ParaFlexEdgeband EdgeW1 = OKEUtility.SyncParaflexEdgeband(commonConfiguration, edgeBandItemList[2]);
            ParaFlexEdgeband EdgeW2 = OKEUtility.SyncParaflexEdgeband(commonConfiguration, edgeBandItemList[3]);

            paraflexEdgeBandList.Add(EdgeL1);
            paraflexEdgeBandList.Add(EdgeL2);
            paraflexEdgeBandList.Add(EdgeW1);
            paraflexEdgeBandList.Add(EdgeW2);

            return paraflexEdgeBandList;
        }
        #endregion

        #region Used edgeband list

        /// <summary>
        /// Haalt de lijst met gebruikte banden op
        /// </summary>
        /// <param name="doc">Actieve doc.</param>
        /// <returns>lijst met materialen</returns>
        internal static List<EdgeBandItem> GetUsedEdgeBandList(IZDoc izDoc, CommonConfiguration commonConfiguration, OKEQuery.OKEQuery okeQuery)
        {
            // Collects unique edgeband codes from the four edge parameters of each visible
            // top-level assembly, part or sheet metal, then from their subtrees through
            // CallRecursiveElementWithCodeList, using one shared code list for the whole document.
            DateTime startdatetime = System.DateTime.Now;

            List<EdgeBandItem> izEdgeBandItemList = new List<EdgeBandItem>();
            List<string> izEdgeBandCodeList = new List<string>();

            IZSceneDoc izSceneDoc = (IZSceneDoc)izDoc;

            

            if (izSceneDoc.GetChildrenElementsCount() > 0)
            {
                IZElement izElement = izSceneDoc.GetFirstChild();
                while (izElement != null)
                {
                    if (!izElement.GetStateStatus(eZElementState.eZElementState_HideAll))//Alleen zichtbare element
                    {
                        if (izElement.Type == eZElementType.eZElementType_Assembly || izElement.Type == eZElementType.eZElementType_Part || izElement.Type == eZElementType.eZElementType_SheetMetal)
                        {
                            string edgeband = string.Empty;
                            
                            // Edges are read in the fixed order L1, L2, W1, W2; an empty parameter
                            // or a code already in the code list adds nothing.
                            for (int i = 0; i < 4; i++)
                            {
                                if (i == 0)
                                {
                                    edgeband = GetCustomParameter(izElement, Edges.ictb_L1.ToString());
                                }
                                else if (i == 1)
                                {
                                    edgeband = GetCustomParameter(izElement, Edges.ictb_L2.ToString());
                                }
                                else if (i == 2)
                                {
                                    edgeband = GetCustomParameter(izElement, Edges.ictb_W1.ToString());
                                }
                                else if (i == 3)
                                {
                                    edgeband = GetCustomParameter(izElement, Edges.ictb_W2.ToString());
                                }

                                if (!string.IsNullOrEmpty(edgeband) && !izEdgeBandCodeList.Contains(edgeband))
                                {
                                    // Database data is looked up for each new code here regardless
                                    // of the integration flag, while the recursive helper looks it
                                    // up only when the flag is set. When no row is found, or the
                                    // database type is not the one handled, a bare item with the
                                    // code and zero values is stored instead.
                                    EdgeBandItem izEdgebandItem = GetEdgebandDataFromDb(commonConfiguration, edgeband);

                                    if (izEdgebandItem == null)
                                    {
                                        izEdgebandItem = new EdgeBandItem(edgeband, string.Empty, 0, 0, 0, 0);
                                    }
                                    izEdgeBandCodeList.Add(edgeband);
                                    izEdgeBandItemList.Add(izEdgebandItem);

                                    // getOikemaElementType is not wrapped in a try block here, so
                                    // its exceptions propagate to the caller; only panel and side
                                    // types are synced.
                                    if (commonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                                    {
                                        OKEQuery.OKEQuery.OikemaElementType type = OKEQuery.OKEQuery.OikemaElementType.OIKEMA_NONE;
                                        type = okeQuery.getOikemaElementType(izElement);
                                        if ((type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL) || (type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE))
                                        {
                                            OKEUtility.SyncParaflexEdgeband(commonConfiguration, izEdgebandItem);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    /*Recursive call to get all edgebandcodes from a document SEE-439 */
                    CallRecursiveElementWithCodeList(izElement, izEdgeBandItemList, izEdgeBandCodeList, commonConfiguration, okeQuery);
                    izElement = izSceneDoc.GetNextChild();

                }
            }

            System.DateTime stopdatetime = System.DateTime.Now;
            TimeSpan ts = stopdatetime - startdatetime;

            return izEdgeBandItemList;
        }
        #endregion
        #region Used materiallist from element
        /// <summary>
        /// Haalt de lijst met gebruikte materialen op
        /// </summary>
        /// <param name="doc">Actieve doc.</param>
        /// <returns>lijst met materialen</returns>
        internal static List<MaterialItem> GetUsedMaterialList(IZElement izElement)
        {
            // Works on the single element only, with no subtree walk. Nothing is added unless
            // ictb_Cutting is set; then the core material and each laminate are added when
            // non-empty and not yet in the list, which matters only when two of the three codes
            // are equal. Example: core "A", top "A", bottom "B" gives items A and B. Thickness is
            // 0, sizes are zeros, and laminate items get an empty description.
            List<MaterialItem> izMaterialItemList = new List<MaterialItem>();

            if (!izElement.GetStateStatus(eZElementState.eZElementState_HideAll))//Alleen zichtbare element
            {
                if (izElement.Type == eZElementType.eZElementType_Assembly || izElement.Type == eZElementType.eZElementType_Part || izElement.Type == eZElementType.eZElementType_SheetMetal)
                {
                    string material = GetCustomParameter(izElement, Material.ictb_Material.ToString());
                    string materialDescription = GetCustomParameter(izElement, Material.ictb_MaterialDescription.ToString());
                    string materialGrain = GetCustomParameter(izElement, Material.ictb_Grain.ToString());

                    string materialLaminateTop = GetCustomParameter(izElement, Material.ictb_MaterialLaminateTop.ToString());
                    string materialLaminateGrainTop = GetCustomParameter(izElement, Material.ictb_GrainLaminateTop.ToString());

                    string materialLaminateBottom = GetCustomParameter(izElement, Material.ictb_MaterialLaminateBottom.ToString());
                    string materialLaminateGrainBottom = GetCustomParameter(izElement, Material.ictb_GrainLaminateBottom.ToString());

                    string cutting = GetCustomParameter(izElement, Processes.ictb_Cutting.ToString());

                    double[] izBoxArray = new double[3];

                    MaterialItem izMaterialItem = new MaterialItem(material, materialDescription, materialGrain, 0, izBoxArray, string.Empty, MaterialType.SheetWood);

                    bool found = false;

                    if (!string.IsNullOrEmpty(cutting) && !string.IsNullOrEmpty(material))
                    {
                        for (int i = 0; i < izMaterialItemList.Count; i++)
                        {
                            if (izMaterialItemList[i].Material == material)
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            izMaterialItemList.Add(izMaterialItem);
                        }
                    }

                    izMaterialItem = new MaterialItem(materialLaminateTop, string.Empty, materialLaminateGrainTop, 0, izBoxArray, string.Empty, MaterialType.SheetWood);

                    found = false;

                    if (!string.IsNullOrEmpty(cutting) && !string.IsNullOrEmpty(materialLaminateTop))
                    {
                        for (int i = 0; i < izMaterialItemList.Count; i++)
                        {
                            if (izMaterialItemList[i].Material == materialLaminateTop)
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            izMaterialItemList.Add(izMaterialItem);
                        }
                    }

                    izMaterialItem = new MaterialItem(materialLaminateBottom, string.Empty, materialLaminateGrainBottom, 0, izBoxArray, string.Empty, MaterialType.SheetWood);
                    
                    found = false;

                    if (!string.IsNullOrEmpty(cutting) &&  !string.IsNullOrEmpty(materialLaminateBottom))
                    {
                        for (int i = 0; i < izMaterialItemList.Count; i++)
                        {
                            if (izMaterialItemList[i].Material == materialLaminateBottom)
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            izMaterialItemList.Add(izMaterialItem);
                        }
                    }
                }
            }
            
            return izMaterialItemList;
        }
        #endregion

        #region Get edgeband from element
        /// <summary>
        /// Haalt de lijst met bandcode van opgegeven element op
        /// </summary>
        /// <param name="izElement">IZElement.</param>
        /// <returns>lijst met materialen</returns>
        internal static List<EdgeBandItem> GetEdgeBand(IZElement izElement)
        {
            // Returns four items in the order L1, L2, W1, W2 for a visible assembly, part or sheet
            // metal, keeping empty codes so that each position stays tied to its edge, matching
            // the indexes CreateParaflexEdgeBandList reads; a hidden element or any other type
            // returns an empty list.
            List<EdgeBandItem> izEdgeBandItemList = new List<EdgeBandItem>();

            if (!izElement.GetStateStatus(eZElementState.eZElementState_HideAll))//Alleen zichtbare element
            {
                if (izElement.Type == eZElementType.eZElementType_Assembly || izElement.Type == eZElementType.eZElementType_Part || izElement.Type == eZElementType.eZElementType_SheetMetal)
                {
                    string edgeband = string.Empty;

                    for (int i = 0; i < 4; i++)
                    {
                        if (i == 0)
                        {
                            edgeband = GetCustomParameter(izElement, Edges.ictb_L1.ToString());

                        }
                        else if (i == 1)
                        {
                            edgeband = GetCustomParameter(izElement, Edges.ictb_L2.ToString());
                        }
                        else if (i == 2)
                        {
                            edgeband = GetCustomParameter(izElement, Edges.ictb_W1.ToString());
                        }
                        else if (i == 3)
                        {
                            edgeband = GetCustomParameter(izElement, Edges.ictb_W2.ToString());
                        }

                        EdgeBandItem izEdgeBandItem = new EdgeBandItem(edgeband, string.Empty, 0, 0, 0, 0);
                        
                        izEdgeBandItemList.Add(izEdgeBandItem);
                    }
                }
            }
            return izEdgeBandItemList;
        }
        #endregion

        #region  Used Edgebandlist from element
        /// <summary>
        /// Haalt de lijst met gebruikte banden op
        /// </summary>
        /// <param name="doc">IZElement.</param>
        /// <returns>lijst met gebruikte edgebands</returns>
        internal static List<EdgeBandItem> GetUsedEdgeBandList(IZElement izElement)
        {
            // Like GetEdgeBand but keeps only non-empty codes and drops repeats, so an element
            // banded with the same code on all four edges yields one item; no database lookup is
            // made.
            List<EdgeBandItem> izEdgeBandItemList = new List<EdgeBandItem>();

            if (!izElement.GetStateStatus(eZElementState.eZElementState_HideAll))//Alleen zichtbare element
            {
                if (izElement.Type == eZElementType.eZElementType_Assembly || izElement.Type == eZElementType.eZElementType_Part || izElement.Type == eZElementType.eZElementType_SheetMetal)
                {
                    string edgeband = string.Empty;

                    for (int i = 0; i < 4; i++)
                    {
                        if (i == 0)
                        {
                            edgeband = GetCustomParameter(izElement, Edges.ictb_L1.ToString());
                        }
                        else if (i == 1)
                        {
                            edgeband = GetCustomParameter(izElement, Edges.ictb_L2.ToString());
                        }
                        else if (i == 2)
                        {
                            edgeband = GetCustomParameter(izElement, Edges.ictb_W1.ToString());
                        }
                        else if (i == 3)
                        {
                            edgeband = GetCustomParameter(izElement, Edges.ictb_W2.ToString());
                        }

                        EdgeBandItem izEdgebandItem = new EdgeBandItem(edgeband, string.Empty, 0, 0, 0, 0);
                        bool found = false;

                        // Repeats are checked against the items already in the list with exact,
                        // case-sensitive comparison, so the same code on L1 and W2 yields one
                        // item.
                        if (!string.IsNullOrEmpty(edgeband))
                        {
                            for (int j = 0; j < izEdgeBandItemList.Count; j++)
                            {
                                if (izEdgeBandItemList[j].EdgeBand == edgeband)
                                {
                                    found = true;
                                    break;
                                }
                            }

                            if (!found)
                            {
                                izEdgeBandItemList.Add(izEdgebandItem);
                            }
                        }
                    }
                }
            }

            return izEdgeBandItemList;
        }

        #endregion

        #region Recusive materiallist
        /// <summary>
        /// Get the unique list of used material
        /// </summary>
        /// <param name="izElement">
        ///  The iz element.
        /// </param>
        /// <param name="list">
        ///  The list.
        /// </param>
        private static void CallRecursiveElement(IZElement izElement, IList<MaterialItem> list, CommonConfiguration commonConfiguration, OKEQuery.OKEQuery okeQuery)
        {
            // Recursive material collector over the children of izElement, which itself is not
            // examined: each visible assembly, part or sheet-metal child with ictb_Cutting set
            // contributes its core and laminate codes when no item in list has that Material yet,
            // with thickness from the child's size box rounded to two decimals; then the child's
            // own children are walked.
            if (izElement == null)
            {
                return;
            }

            // Any other element type ends the walk at this node, so features and similar children
            // are never descended into.
            if (izElement.Type != eZElementType.eZElementType_Assembly && izElement.Type != eZElementType.eZElementType_Part && izElement.Type != eZElementType.eZElementType_SheetMetal)
            {
                return;
            }

            if (izElement.GetChildrenCount() > 0)
            {
                int childCount = 0;
                object childObject;
                IZElement izChildElement;
                // Children come from GetChildrenZArray and are read by index from 0 to childCount
                // - 1, so the document's child cursor used by the top-level loops is not touched.
                ZArray zarray = izElement.GetChildrenZArray();
                zarray.Count(out childCount);

                for (int i = 0; i < childCount; i++)
                {
                    zarray.Get(i, out childObject);
                    // Each entry is expected to be an IZElement; the visibility call on the next
                    // line needs a non-null result from this cast.
                    izChildElement = childObject as IZElement;

                    if (!izChildElement.GetStateStatus(eZElementState.eZElementState_HideAll))//Alleen zichtbare element
                    {
                        if (izChildElement.Type == eZElementType.eZElementType_Assembly || izChildElement.Type == eZElementType.eZElementType_Part || izChildElement.Type == eZElementType.eZElementType_SheetMetal)
                        {
                            if (!string.IsNullOrEmpty(GetCustomParameter(izChildElement, Processes.ictb_Cutting.ToString())))
                            {
                                string material = GetCustomParameter(izChildElement, Material.ictb_Material.ToString());
                                string materialDescription = GetCustomParameter(izChildElement, Material.ictb_MaterialDescription.ToString());
                                string materialGrain = GetCustomParameter(izChildElement, Material.ictb_Grain.ToString());

                                string materialLaminateTop = GetCustomParameter(izChildElement, Material.ictb_MaterialLaminateTop.ToString());
                                string materialLaminateGrainTop = GetCustomParameter(izChildElement, Material.ictb_GrainLaminateTop.ToString());

                                string materialLaminateBottom = GetCustomParameter(izChildElement, Material.ictb_MaterialLaminateBottom.ToString());
                                string materialLaminateGrainBottom = GetCustomParameter(izChildElement, Material.ictb_GrainLaminateBottom.ToString());

                                double[] izBoxArray = new double[3];

                                izBoxArray = CalculateSizeBoxes(izChildElement, false);

                                double[] izNewBoxXYZ = new double[3];

                                MaterialItem izMaterialItem = new MaterialItem(material, materialDescription, materialGrain, Math.Round(izBoxArray[2],2), izNewBoxXYZ, string.Empty, MaterialType.SheetWood);

                                bool found = false;

                                if (!string.IsNullOrEmpty(material))
                                {
                                    for (int j = 0; j < list.Count; j++)
                                    {
                                        if (list[j].Material == material)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }

                                    if (!found)
                                    {
                                        list.Add(izMaterialItem);

                                        if (commonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                                        {
                                            OKEQuery.OKEQuery.OikemaElementType type = OKEQuery.OKEQuery.OikemaElementType.OIKEMA_NONE;
                                            try
                                            {
                                                type = okeQuery.getOikemaElementType(izChildElement);
                                            }
                                            catch (Exception)
                                            {
                                                // A failure to read the element type shows a warning
                                                // and breaks out of the loop over children at this
                                                // level: the remaining siblings and this child's
                                                // subtree are skipped, while the item already added
                                                // stays in the list.
                                                System.Windows.Forms.MessageBox.Show(Properties.Resources.SingleInstanceWarning, "Calronia IC Toolbox", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                                                break;
                                            }
                                            
                                            if ((type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL) || (type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE))
                                            {
                                                OKEUtility.SyncParaflexMaterial(commonConfiguration, izMaterialItem); 
                                            }
                                        }
                                    }
                                }
                                izMaterialItem = new MaterialItem(materialLaminateTop, string.Empty, materialLaminateGrainTop, Math.Round(izBoxArray[2],2), izNewBoxXYZ, string.Empty, MaterialType.SheetWood);

                                found = false;

                                if (!string.IsNullOrEmpty(materialLaminateTop))
                                {
                                    for (int j = 0; j < list.Count; j++)
                                    {
                                        if (list[j].Material == materialLaminateTop)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }

                                    if (!found)
                                    {
                                        list.Add(izMaterialItem);

                                        if (commonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                                        {
                                            OKEQuery.OKEQuery.OikemaElementType type = OKEQuery.OKEQuery.OikemaElementType.OIKEMA_NONE;
                                            try
                                            {
                                                type = okeQuery.getOikemaElementType(izChildElement);
                                            }
                                            catch (Exception)
                                            {
                                                System.Windows.Forms.MessageBox.Show(Properties.Resources.SingleInstanceWarning, "Calronia IC Toolbox", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                                                break;
                                            }

                                            if ((type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL) || (type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE))
                                            {
                                                OKEUtility.SyncParaflexMaterial(commonConfiguration, izMaterialItem); 
                                            }
                                        }
                                    }
                                }

                                izMaterialItem = new MaterialItem(materialLaminateBottom, string.Empty, materialLaminateGrainBottom, Math.Round(izBoxArray[2],2), izNewBoxXYZ, string.Empty, MaterialType.SheetWood);

                                found = false;

                                if (!string.IsNullOrEmpty(materialLaminateBottom))
                                {
                                    for (int j = 0; j < list.Count; j++)
                                    {
                                        if (list[j].Material == materialLaminateBottom)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }

                                    if (!found)
                                    {
                                        list.Add(izMaterialItem);

                                        if (commonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                                        {
                                            OKEQuery.OKEQuery.OikemaElementType type = OKEQuery.OKEQuery.OikemaElementType.OIKEMA_NONE;
                                            try
                                            {
                                                type = okeQuery.getOikemaElementType(izChildElement);
                                            }
                                            catch (Exception)
                                            {
                                                System.Windows.Forms.MessageBox.Show(Properties.Resources.SingleInstanceWarning, "Calronia IC Toolbox", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                                break;
                                            }
                                            
                                            
                                            if ((type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL) || (type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE))
                                            {
                                                OKEUtility.SyncParaflexMaterial(commonConfiguration, izMaterialItem); 
                                            }
                                        }
                                    }
                                }
                            }

                            //Call recursive element until the bottom
                            CallRecursiveElement(izChildElement, list, commonConfiguration, okeQuery);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recursive counterpart of GetUsedMaterialList: each visible assembly, part or sheet-metal
        /// child of izElement can add new material codes to materialItemList, recording them in
        /// materialCodeList, before its own children are walked. Children without ictb_Material are
        /// recognised through the scene-analyzer process parameters, named by NameShort and tagged
        /// with ictb_Cutting and possibly ictb_Cnc, so the call changes the model.
        /// </summary>
        private static void CallRecursiveElementWithCodeList(IZElement izElement, IList<MaterialItem> materialItemList, List<string> materialCodeList, CommonConfiguration commonConfiguration, OKEQuery.OKEQuery okeQuery)
        {
            if (izElement == null)
            {
                return;
            }

            if (izElement.Type != eZElementType.eZElementType_Assembly && izElement.Type != eZElementType.eZElementType_Part && izElement.Type != eZElementType.eZElementType_SheetMetal)
            {
                return;
            }

            if (izElement.GetChildrenCount() > 0)
            {
                int childCount = 0;
                object childObject;
                IZElement izChildElement;
                ZArray zarray = izElement.GetChildrenZArray();
                zarray.Count(out childCount);

                for (int i = 0; i < childCount; i++)
                {
                    zarray.Get(i, out childObject);
                    izChildElement = childObject as IZElement;

                    if (!izChildElement.GetStateStatus(eZElementState.eZElementState_HideAll))//Alleen zichtbare element
                    {
                        if (izChildElement.Type == eZElementType.eZElementType_Assembly || izChildElement.Type == eZElementType.eZElementType_Part || izChildElement.Type == eZElementType.eZElementType_SheetMetal)
                        {
                            // cutting is read before the scene-analyzer block may set
                            // ictb_Cutting, so a child tagged in this pass is handled by the
                            // cutting block only in a later call.
                            string cutting = GetCustomParameter(izChildElement, Processes.ictb_Cutting.ToString());

                            string material = GetCustomParameter(izChildElement, Material.ictb_Material.ToString());

                            // Unlike the top-level loop, which tests the cutting flag, this
                            // fallback is taken when ictb_Material is empty.
                            if (commonConfiguration.IcToolboxConfiguration.SaMaterialProcessId > 0 && string.IsNullOrEmpty(material))
                            {
                                string materialProcessId = string.Empty;

                                //Ophalen voor de zekerheid ook het 2 of eventueel 3 of 4 of 5 process optie, omdat scene analyzer bepaalde processen niet in de eerste slot kan ontvangen.
                                materialProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId1");
                                if (!materialProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaMaterialProcessId)))
                                {
                                    materialProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId2");
                                }
                                if (!materialProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaMaterialProcessId)))
                                {
                                    materialProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId3");
                                }
                                if (!materialProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaMaterialProcessId)))
                                {
                                    materialProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId4");
                                }
                                if (!materialProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaMaterialProcessId)))
                                {
                                    materialProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId5");
                                }

                                if (materialProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaMaterialProcessId)))
                                {
                                    string customMaterial = GetCustomParameter(izChildElement, "NameShort");
                                    // The item is added once per NameShort value, but the tagging
                                    // below runs for every matching child with a non-empty
                                    // NameShort, repeats included.
                                    if (!materialCodeList.Contains(customMaterial) && !string.IsNullOrEmpty(customMaterial))
                                    {
                                        double[] izBoxArray = new double[] { 0, 0, 0 };
                                        // Measured thickness is rounded to whole millimetres.
                                        // A numeric OKE_PAR_S then overwrites it; otherwise the
                                        // measured value is kept.
                                        double boardThickness = Math.Round(CalculateSizeBoxes(izChildElement, false)[2]);
                                        double parsedThickness;
                                        // Math.Round without a mode rounds halves to even, so a
                                        // measured 18.5 becomes 18 and 19.5 becomes 20. TryParse
                                        // uses the current culture, so whether "18,5" or "18.5"
                                        // parses depends on the machine's settings; a failed parse
                                        // keeps the measured value.
                                        if (double.TryParse(GetCustomParameter(izChildElement, "OKE_PAR_S"), out parsedThickness)) { boardThickness = parsedThickness; }

                                        string laminaTop = "0";
                                        string materialDescription = "conversion material";
                                        MaterialItem izMaterialItem = new MaterialItem(customMaterial, materialDescription, laminaTop, boardThickness, izBoxArray, string.Empty, MaterialType.SheetWood);
                                        materialItemList.Add(izMaterialItem);
                                        materialCodeList.Add(customMaterial);
                                    }
                                    if (!string.IsNullOrEmpty(customMaterial))
                                    {
                                        Utility.SetCustomParameter(izChildElement, Processes.ictb_Cutting.ToString(), "True");
                                        // The CNC search works like the material search: slots are
                                        // read until one equals SaCncProcessId, and a match sets
                                        // ictb_Cnc to "True".
                                        if (commonConfiguration.IcToolboxConfiguration.SaCncProcessId > 0)
                                        {
                                            string CncProcessId = string.Empty;

                                            //Ophalen voor de zekerheid ook het 2 of eventueel 3 of 4 of 5 process optie, omdat scene analyzer bepaalde processen niet in de eerste slot kan ontvangen.
                                            CncProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId1");
                                            if (!CncProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaCncProcessId)))
                                            {
                                                CncProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId2");
                                            }
                                            if (!CncProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaCncProcessId)))
                                            {
                                                CncProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId3");
                                            }
                                            if (!CncProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaCncProcessId)))
                                            {
                                                CncProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId4");
                                            }
                                            if (!CncProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaCncProcessId)))
                                            {
                                                CncProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId5");
                                            }

                                            if (CncProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaCncProcessId)))
                                            {
                                                Utility.SetCustomParameter(izChildElement, Processes.ictb_Cnc.ToString(), "True");
                                            }
                                        }
                                    }
                                }
                            }


                            // Toolbox path for children with ictb_Cutting already set: the core
                            // code is the ictb_Material value read above, and each of the three
                            // codes is added only when absent from materialCodeList.
                            if (!string.IsNullOrEmpty(cutting))
                            {
                                string materialDescription = GetCustomParameter(izChildElement, Material.ictb_MaterialDescription.ToString());
                                string materialGrain = GetCustomParameter(izChildElement, Material.ictb_Grain.ToString());

                                string materialLaminateTop = GetCustomParameter(izChildElement, Material.ictb_MaterialLaminateTop.ToString());
                                string materialLaminateGrainTop = GetCustomParameter(izChildElement, Material.ictb_GrainLaminateTop.ToString());

                                string materialLaminateBottom = GetCustomParameter(izChildElement, Material.ictb_MaterialLaminateBottom.ToString());
                                string materialLaminateGrainBottom = GetCustomParameter(izChildElement, Material.ictb_GrainLaminateBottom.ToString());

                                double[] izBoxArray = new double[3];

                                double[] izNewBoxXYZ = new double[3];
                                

                                // Core thickness here is the measured Z size rounded to one
                                // decimal, so 18.04 gives 18.0; only a zero measurement, as an
                                // assembly returns, falls back to OKE_PAR_S, and TryParse leaves 0
                                // when that value is not numeric.
                                if (!string.IsNullOrEmpty(material) && !materialCodeList.Contains(material))                            
                                {
                                    double boardThickness = Math.Round(CalculateSizeBoxes(izChildElement, false)[2],1);
                                    if(boardThickness == 0)
                                    {
                                        double.TryParse(GetCustomParameter(izChildElement, "OKE_PAR_S"), out boardThickness);
                                    }

                                    MaterialItem izMaterialItem = new MaterialItem(material, materialDescription, materialGrain, boardThickness, izNewBoxXYZ, string.Empty, MaterialType.SheetWood);

                                    materialItemList.Add(izMaterialItem);
                                    materialCodeList.Add(material);

                                    if (commonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                                    {
                                        OKEQuery.OKEQuery.OikemaElementType type = OKEQuery.OKEQuery.OikemaElementType.OIKEMA_NONE;
                                        try
                                        {
                                            // The type is queried on izElement, the parent whose
                                            // children are being walked, not on the child. A
                                            // failure shows a warning and leaves the type at
                                            // OIKEMA_NONE, so no sync happens and the walk
                                            // continues.
                                            type = okeQuery.getOikemaElementType(izElement);
                                        }
                                        catch (Exception)
                                        {
                                            System.Windows.Forms.MessageBox.Show(Properties.Resources.SingleInstanceWarning, "Calronia IC Toolbox", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                        }
                                        
                                        if ((type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL) || (type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE))
                                        {
                                            OKEUtility.SyncParaflexMaterial(commonConfiguration, izMaterialItem);
                                        }
                                    }
                                }

                                if (!string.IsNullOrEmpty(materialLaminateTop) && !materialCodeList.Contains(materialLaminateTop))
                                {
                                    // izBoxArray is only ever created empty in this method, so
                                    // laminate items added here get thickness 0.
                                    MaterialItem izMaterialItem = new MaterialItem(materialLaminateTop, materialDescription, materialLaminateGrainTop, Math.Round(izBoxArray[2],2), izNewBoxXYZ, string.Empty, MaterialType.SheetWood);
                                    materialItemList.Add(izMaterialItem);
                                    materialCodeList.Add(materialLaminateTop);

                                    if (commonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                                    {
                                        OKEQuery.OKEQuery.OikemaElementType type = OKEQuery.OKEQuery.OikemaElementType.OIKEMA_NONE;
                                        try
                                        {
                                            type = okeQuery.getOikemaElementType(izElement);
                                        }
                                        catch (Exception)
                                        {
                                            System.Windows.Forms.MessageBox.Show(Properties.Resources.SingleInstanceWarning, "Calronia IC Toolbox", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                        }

                                        if ((type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL) || (type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE))
                                        {
                                            OKEUtility.SyncParaflexMaterial(commonConfiguration, izMaterialItem);
                                        }
                                    }
                                }

                                if (!string.IsNullOrEmpty(materialLaminateBottom) && !materialCodeList.Contains(materialLaminateBottom))
                                {
                                    MaterialItem izMaterialItem = new MaterialItem(materialLaminateBottom, materialDescription, materialLaminateGrainBottom, Math.Round(izBoxArray[2],2), izNewBoxXYZ, string.Empty, MaterialType.SheetWood);
                                    materialItemList.Add(izMaterialItem);
                                    materialCodeList.Add(materialLaminateBottom);

                                    if (commonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                                    {
                                        OKEQuery.OKEQuery.OikemaElementType type = OKEQuery.OKEQuery.OikemaElementType.OIKEMA_NONE;
                                        try
                                        {
                                            type = okeQuery.getOikemaElementType(izElement);
                                        }
                                        catch (Exception)
                                        {
                                            System.Windows.Forms.MessageBox.Show(Properties.Resources.SingleInstanceWarning, "Calronia IC Toolbox", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                        }

                                        if ((type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL) || (type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE))
                                        {
                                            OKEUtility.SyncParaflexMaterial(commonConfiguration, izMaterialItem);
                                        }
                                    }
                                }
                            }

                            //Call recursive element until the bottom
                            CallRecursiveElementWithCodeList(izChildElement, materialItemList, materialCodeList, commonConfiguration, okeQuery);
                        }
                    }
                }
            }
        }
        #endregion

        #region Recursive edgebandlist
        /// <summary>
        /// Haalt de unieke banden
        /// </summary>
        /// <param name="izElement">
        ///  The iz element.
        /// </param>
        /// <param name="list">
        ///  The list.
        /// </param>
        private static void CallRecursiveElement(IZElement izElement, IList<EdgeBandItem> list,  CommonConfiguration commonConfiguration)
        {
            // Recursive edgeband collector over the children of izElement that checks for repeats
            // against the EdgeBand values already in list rather than a separate code list. An
            // empty edge parameter falls back to the matching scene-analyzer edge value when a
            // process parameter equals SaEdgeBandProcessId, and that value is stored as it is,
            // without a prefix. commonConfiguration must not be null once an empty edge is met.
            if (izElement == null)
            {
                return;
            }

            if (izElement.Type != eZElementType.eZElementType_Assembly && izElement.Type != eZElementType.eZElementType_Part && izElement.Type != eZElementType.eZElementType_SheetMetal)
            {
                return;
            }

            if (izElement.GetChildrenCount() > 0)
            {
                int childCount = 0;
                object childObject;
                IZElement izChildElement;
                ZArray zarray = izElement.GetChildrenZArray();
                zarray.Count(out childCount);
                
                for (int i = 0; i < childCount; i++)
                {
                    zarray.Get(i, out childObject);
                    izChildElement = childObject as IZElement;

                    if (!izChildElement.GetStateStatus(eZElementState.eZElementState_HideAll))//Alleen zichtbare element
                    { 
                        if (izChildElement.Type == eZElementType.eZElementType_Assembly || izChildElement.Type == eZElementType.eZElementType_Part || izChildElement.Type == eZElementType.eZElementType_SheetMetal)
                        {
                            string edgeband = string.Empty;
                            // j selects the edge, 0 L1, 1 L2, 2 W1, 3 W2, and the same j picks the
                            // scene-analyzer value EdgeBandingLength1, EdgeBandingLength2,
                            // EdgeBandingWidth1 or EdgeBandingWidth2 for that position.
                            for (int j = 0; j < 4; j++)
                            {
                                if (j == 0)
                                {
                                    edgeband = GetCustomParameter(izChildElement, Edges.ictb_L1.ToString());
                                }
                                else if (j == 1)
                                {
                                    edgeband = GetCustomParameter(izChildElement, Edges.ictb_L2.ToString());
                                }
                                else if (j == 2)
                                {
                                    edgeband = GetCustomParameter(izChildElement, Edges.ictb_W1.ToString());
                                }
                                else if (j == 3)
                                {
                                    edgeband = GetCustomParameter(izChildElement, Edges.ictb_W2.ToString());
                                }

                                EdgeBandItem izEdgebandItem = new EdgeBandItem(edgeband, string.Empty, 0, 0, 0, 0);
                                
                                bool found = false;

                                // A non-empty code is added only if no item in list already
                                // carries it, compared exactly and case-sensitively.
                                if (!string.IsNullOrEmpty(edgeband))
                                {
                                    for (int k = 0; k < list.Count; k++)
                                    {
                                        if (list[k].EdgeBand == edgeband)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }

                                    if (!found)
                                    {
                                        list.Add(izEdgebandItem);
                                    }
                                }
                                else if (commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId > 0)
                                {
                                    string edgeBandProcessId = string.Empty;

                                    //Ophalen voor de zekerheid ook het 2 of eventueel 3 of 4 of 5 process optie, omdat scene analyzer bepaalde processen niet in de eerste slot kan ontvangen.
                                    edgeBandProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId1");
                                    if (!edgeBandProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId)))
                                    {
                                        edgeBandProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId2");
                                    }
                                    if (!edgeBandProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId)))
                                    {
                                        edgeBandProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId3");
                                    }
                                    if (!edgeBandProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId)))
                                    {
                                        edgeBandProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId4");
                                    }
                                    if (!edgeBandProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId)))
                                    {
                                        edgeBandProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId5");
                                    }

                                    // On a slot match the scene-analyzer value for the same edge
                                    // position becomes the code and is added once, with an empty
                                    // description and zero values.
                                    if (edgeBandProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId)))
                                    {
                                        if (j == 0)
                                        {
                                            edgeband = GetCustomParameter(izChildElement, "EdgeBandingLength1");

                                        }
                                        else if (j == 1)
                                        {
                                            edgeband = GetCustomParameter(izChildElement, "EdgeBandingLength2");
                                        }
                                        else if (j == 2)
                                        {
                                            edgeband = GetCustomParameter(izChildElement, "EdgeBandingWidth1");
                                        }
                                        else if (j == 3)
                                        {
                                            edgeband = GetCustomParameter(izChildElement, "EdgeBandingWidth2");
                                        }

                                        izEdgebandItem = new EdgeBandItem(edgeband, string.Empty, 0, 0, 0, 0);

                                        found = false;

                                        if (!string.IsNullOrEmpty(edgeband))
                                        {
                                            for (int k = 0; k < list.Count; k++)
                                            {
                                                if (list[k].EdgeBand == edgeband)
                                                {
                                                    found = true;
                                                    break;
                                                }
                                            }

                                            if (!found)
                                            {
                                                list.Add(izEdgebandItem);
                                            }
                                        }
                                        else if (commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId > 0)
                                        {
                                            edgeBandProcessId = string.Empty;

                                            //Ophalen voor de zekerheid ook het 2 of eventueel 3 of 4 of 5 process optie, omdat scene analyzer bepaalde processen niet in de eerste slot kan ontvangen.
                                            edgeBandProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId1");
                                            if (!edgeBandProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId)))
                                            {
                                                edgeBandProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId2");
                                            }
                                            if (!edgeBandProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId)))
                                            {
                                                edgeBandProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId3");
                                            }
                                            if (!edgeBandProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId)))
                                            {
                                                edgeBandProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId4");
                                            }
                                            if (!edgeBandProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId)))
                                            {
                                                edgeBandProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId5");
                                            }

                                            if (edgeBandProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId)))
                                            {
                                                if (j == 0)
                                                {
                                                    edgeband = GetCustomParameter(izChildElement, "EdgeBandingLength1");

                                                }
                                                else if (j == 1)
                                                {
                                                    edgeband = GetCustomParameter(izChildElement, "EdgeBandingLength2");
                                                }
                                                else if (j == 2)
                                                {
                                                    edgeband = GetCustomParameter(izChildElement, "EdgeBandingWidth1");
                                                }
                                                else if (j == 3)
                                                {
                                                    edgeband = GetCustomParameter(izChildElement, "EdgeBandingWidth2");
                                                }

                                                izEdgebandItem = new EdgeBandItem(edgeband, string.Empty, 0, 0, 0, 0);

                                                found = false;

                                                if (!string.IsNullOrEmpty(edgeband))
                                                {
                                                    for (int k = 0; k < list.Count; k++)
                                                    {
                                                        if (list[k].EdgeBand == edgeband)
                                                        {
                                                            found = true;
                                                            break;
                                                        }
                                                    }

                                                    if (!found)
                                                    {
                                                        list.Add(izEdgebandItem);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            //Call recursive element until the bottom
                            CallRecursiveElement(izChildElement,list, commonConfiguration);
                        }
                    }
                }
            }
        }
        #endregion
        #region Get list of used edges 
        /// <summary>
        /// Recursive kijken naar gebruikte edges, die op zich wel een element vormen?
        /// </summary>
        /// <param name="izElement">
        ///  The iz element.
        /// </param>
        /// <param name="list">
        ///  The list.
        /// </param>
        private static void CallRecursiveElementWithCodeList(IZElement izElement, IList<EdgeBandItem> edgeBandlist, List<string> edgebandCodeList, CommonConfiguration commonConfiguration, OKEQuery.OKEQuery okeQuery)
        {
            // Recursive counterpart of GetUsedEdgeBandList: new edge codes of each visible child
            // are added to edgeBandlist and recorded in edgebandCodeList, then the child's subtree
            // is walked. When an edge parameter is empty and SaEdgeBandProcessId is set, a
            // matching process parameter lets the scene-analyzer edge value be used, stored as
            // "Id:" plus that value so it stays apart from a toolbox code with the same text.
            if (izElement == null)
            {
                return;
            }

            if (izElement.Type != eZElementType.eZElementType_Assembly && izElement.Type != eZElementType.eZElementType_Part && izElement.Type != eZElementType.eZElementType_SheetMetal)
            {
                return;
            }

            if (izElement.GetChildrenCount() > 0)
            {
                int childCount = 0;
                object childObject;
                IZElement izChildElement;
                ZArray zarray = izElement.GetChildrenZArray();
                zarray.Count(out childCount);
                
                for (int i = 0; i < childCount; i++)
                {
                    zarray.Get(i, out childObject);
                    izChildElement = childObject as IZElement;

                    if (!izChildElement.GetStateStatus(eZElementState.eZElementState_HideAll))//Alleen zichtbare elementen
                    {
                        if (izChildElement.Type == eZElementType.eZElementType_Assembly || izChildElement.Type == eZElementType.eZElementType_Part || izChildElement.Type == eZElementType.eZElementType_SheetMetal)
                        {
                            string edgeband = string.Empty;
                            for (int j = 0; j < 4; j++)
                            {
                                if (j == 0)
                                {
                                    edgeband = GetCustomParameter(izChildElement, Edges.ictb_L1.ToString());
                                }
                                else if (j == 1)
                                {
                                    edgeband = GetCustomParameter(izChildElement, Edges.ictb_L2.ToString());
                                }
                                else if (j == 2)
                                {
                                    edgeband = GetCustomParameter(izChildElement, Edges.ictb_W1.ToString());
                                }
                                else if (j == 3)
                                {
                                    edgeband = GetCustomParameter(izChildElement, Edges.ictb_W2.ToString());
                                }

                                if (!string.IsNullOrEmpty(edgeband) && !edgebandCodeList.Contains(edgeband))
                                {
                                    // Database data is fetched only when the integration flag is
                                    // set; otherwise, or when no row is found, a bare item with
                                    // the code and zero values is stored.
                                    EdgeBandItem izEdgebandItem = null;
                                    if (commonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                                    {
                                        izEdgebandItem = GetEdgebandDataFromDb(commonConfiguration, edgeband);
                                    }

                                    
                                    if (izEdgebandItem == null)
                                    {
                                        izEdgebandItem = new EdgeBandItem(edgeband, string.Empty, 0, 0, 0, 0);
                                    }
                                    edgebandCodeList.Add(edgeband);
                                    edgeBandlist.Add(izEdgebandItem);

                                    if (commonConfiguration.IcToolboxConfiguration.ParaflexProIntegrationEnabled)
                                    {
                                        OKEQuery.OKEQuery.OikemaElementType type = OKEQuery.OKEQuery.OikemaElementType.OIKEMA_NONE;
                                        // The type is read from izElement, the parent being
                                        // walked, and this call is not guarded, so an exception
                                        // here leaves the whole walk.
                                        type = okeQuery.getOikemaElementType(izElement);
                                        if ((type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL) || (type == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_SIDE))
                                        {
                                            OKEUtility.SyncParaflexEdgeband(commonConfiguration, izEdgebandItem);
                                        }
                                    }
                                }
                                else if (commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId > 0 && string.IsNullOrEmpty(edgeband))
                                {
                                    
                                    // This branch needs an empty edge parameter; a non-empty code
                                    // that is already recorded matches neither branch and adds
                                    // nothing.
                                    string edgeBandProcessId = string.Empty;

                                    //Ophalen voor de zekerheid ook het 2 of eventueel 3 of 4 of 5 process optie, omdat scene analyzer bepaalde processen niet in de eerste slot kan ontvangen.
                                    edgeBandProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId1");
                                    if (!edgeBandProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId)))
                                    {
                                        edgeBandProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId2");
                                    }
                                    if (!edgeBandProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId)))
                                    {
                                        edgeBandProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId3");
                                    }
                                    if (!edgeBandProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId)))
                                    {
                                        edgeBandProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId4");
                                    }
                                    if (!edgeBandProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId)))
                                    {
                                        edgeBandProcessId = GetCustomParameter(izChildElement, "CalroniaProcessId5");
                                    }

                                    if (edgeBandProcessId.Equals(string.Format(CultureInfo.CurrentCulture, "{0}", commonConfiguration.IcToolboxConfiguration.SaEdgeBandProcessId)))
                                    {
                                        if (j == 0)
                                        {
                                            edgeband = GetCustomParameter(izChildElement, "EdgeBandingLength1");
                                        }
                                        else if (j == 1)
                                        {
                                            edgeband = GetCustomParameter(izChildElement, "EdgeBandingLength2");
                                        }
                                        else if (j == 2)
                                        {
                                            edgeband = GetCustomParameter(izChildElement, "EdgeBandingWidth1");
                                        }
                                        else if (j == 3)
                                        {
                                            edgeband = GetCustomParameter(izChildElement, "EdgeBandingWidth2");
                                        }

                                        // Example: EdgeBandingLength1 = "42" on edge slot 0 adds
                                        // an item "Id:42" with a fixed conversion description and
                                        // zero values, and records "Id:42" so a second element
                                        // with the same value adds nothing.
                                        if (!string.IsNullOrEmpty(edgeband) && !edgebandCodeList.Contains("Id:" + edgeband))
                                        {
                                            EdgeBandItem izEdgebandItem = null;
                                            
                                            if (izEdgebandItem == null)
                                            {
                                                izEdgebandItem = new EdgeBandItem("Id:" + edgeband, "CalroniaId for conversion", 0, 0, 0, 0);
                                            }
                                            edgebandCodeList.Add("Id:" + edgeband);
                                            edgeBandlist.Add(izEdgebandItem);
                                        }
                                    }
                                }
                            }

                            //Call recursive element until the bottom
                            CallRecursiveElementWithCodeList(izChildElement, edgeBandlist, edgebandCodeList, commonConfiguration, okeQuery);
                        }
                    }
                }
            }
        }
        #endregion

        #region Recursieve elementlijst
        /// <summary>
        /// Recursive elementlijst van assembly.
        /// </summary>
        /// <param name="izElement">
        ///  Het bovenliggende IZElement.
        /// </param>
        /// <param name="izElementList">
        /// Lijst van elementen.
        /// </param>
        private static void CallRecursiveElement(IZElement izElement, List<IZElement> izElementList, bool onlyOptimizeElement, CommonConfiguration commonConfiguration)
        {
            // Adds the visible assembly, part and sheet-metal descendants of izElement to
            // izElementList depth-first, each before its own children; izElement itself is never
            // added.
            if (izElement == null)
            {
                return;
            }

            if (izElement.Type != eZElementType.eZElementType_Assembly && izElement.Type != eZElementType.eZElementType_Part && izElement.Type != eZElementType.eZElementType_SheetMetal)
            {
                return;
            }

            if (izElement.GetChildrenCount() > 0)
            {
                int childCount = 0;
                object childObject;
                IZElement izChildElement;
                ZArray zarray = izElement.GetChildrenZArray();
                zarray.Count(out childCount);

                // A child of any other type is neither added nor descended into.
                for (int i = 0; i < childCount; i++)
                {
                    zarray.Get(i, out childObject);
                    izChildElement = childObject as IZElement;
                    if (!izChildElement.GetStateStatus(eZElementState.eZElementState_HideAll)) //Alleen zichtbare element
                    {
                    
                        if (izChildElement.Type == eZElementType.eZElementType_Assembly || izChildElement.Type == eZElementType.eZElementType_Part || izChildElement.Type == eZElementType.eZElementType_SheetMetal)
                        {
                            string calroniaProduct = string.Empty;
                            calroniaProduct = GetCustomParameter(izChildElement, Processes.ictb_CalroniaProduct.ToString());

                            IZSceneElement izSceneElement = (IZSceneElement)izChildElement;

                            bool found = false;

                            //See if it is a linked element
                            int linkedDocCountRun = 1;
                            // linkedDocCountRun stays 1 for an unlinked element, so the
                            // linked-copy scan below runs only for elements that share their
                            // definition with at least one other element.
                            if (izSceneElement.GetInternallyLinkedElementsCount() > 1)
                            {
                                linkedDocCountRun = izSceneElement.GetInternallyLinkedElementsCount();
                            }
                            
                            if (linkedDocCountRun > 1)
                            {
                                foreach (IZElement linkedElement in ((object[])izSceneElement.GetInternallyLinkedElements()))
                                {
                                    // A null entry ends the scan; linked copies after it are not
                                    // checked.
                                    if (linkedElement == null)
                                    {
                                        break;
                                    }
                                    
                                        for (int j = 0; j < izElementList.Count; j++)
                                        {
                                            // The child's own Id is excluded, so only another copy
                                            // already in the list marks the child as a duplicate;
                                            // its subtree is still walked below.
                                            if (izElementList[j].Id == linkedElement.Id && izChildElement.Id != linkedElement.Id)
                                            {
                                                found = true;
                                                break;
                                            }
                                        }

                                        if (found)
                                        {
                                            break;
                                        }
                                    
                                }
                            }

                            if (!found)
                            {
                                // Without a configuration nothing is filtered, as in
                                // GetSelectedElementList.
                                if (onlyOptimizeElement && commonConfiguration != null)
                                {
                                    // Only IsOptimizeElement is applied here, so purchase-only
                                    // elements are not accepted in this walk, unlike the top-level
                                    // checks of GetElementList and GetSelectedElementList.
                                    if (IsOptimizeElement(izChildElement, commonConfiguration.OptimizeConfiguration.CalroniaCuttingIds, commonConfiguration))
                                    {
                                        izElementList.Add(izChildElement);
                                    }
                                }
                                else
                                {
                                    izElementList.Add(izChildElement);
                                }
                            }

                            // A child marked as a Calronia product is only searched further when
                            // MultiLevel is on, or when no configuration is given (ElementCount).
                            // Otherwise its contents count as part of the product.
                            if (string.IsNullOrEmpty(calroniaProduct) || commonConfiguration == null || commonConfiguration.OptimizeConfiguration.MultiLevel)
                            {
                                CallRecursiveElement(izChildElement, izElementList, onlyOptimizeElement, commonConfiguration);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recursive elementlijst van assembly.
        /// </summary>
        /// <param name="izElement">
        ///  Het bovenliggende IZElement.
        /// </param>
        /// <param name="izElementList">
        /// Lijst van elementen.
        /// </param>
        private static void CallRecursiveElementUnique(IZElement izElement, List<IZElement> izElementList, bool onlyOptimizeElement, CommonConfiguration commonConfiguration)
        {
            // Same depth-first walk as CallRecursiveElement without the linked-copy check, so each
            // visible linked copy is added. With onlyOptimizeElement true the configuration must
            // not be null, because IsOptimizeElement reads it without a null test.
            if (izElement == null)
            {
                return;
            }

            if (izElement.Type != eZElementType.eZElementType_Assembly && izElement.Type != eZElementType.eZElementType_Part && izElement.Type != eZElementType.eZElementType_SheetMetal)
            {
                return;
            }

            if (izElement.GetChildrenCount() > 0)
            {
                int childCount = 0;
                object childObject;
                IZElement izChildElement;
                ZArray zarray = izElement.GetChildrenZArray();
                zarray.Count(out childCount);

                for (int i = 0; i < childCount; i++)
                {
                    zarray.Get(i, out childObject);
                    izChildElement = childObject as IZElement;
                    if (!izChildElement.GetStateStatus(eZElementState.eZElementState_HideAll)) //Alleen zichtbare element
                    {
                        if (izChildElement.Type == eZElementType.eZElementType_Assembly || izChildElement.Type == eZElementType.eZElementType_Part || izChildElement.Type == eZElementType.eZElementType_SheetMetal)
                        {
                            string calroniaProduct = string.Empty;
                            calroniaProduct = GetCustomParameter(izChildElement, Processes.ictb_CalroniaProduct.ToString());

                            IZSceneElement izSceneElement = (IZSceneElement)izChildElement;

                            if (onlyOptimizeElement)
                            {
                                if (IsOptimizeElement(izChildElement, commonConfiguration.OptimizeConfiguration.CalroniaCuttingIds, commonConfiguration))
                                {
                                    izElementList.Add(izChildElement);
                                }
                            }
                            else
                            {
                                izElementList.Add(izChildElement);
                            }

                            // Product-marked children are descended into only when no
                            // configuration is given or MultiLevel is on; otherwise the walk stops
                            // at them.
                            if (string.IsNullOrEmpty(calroniaProduct) || commonConfiguration == null || commonConfiguration.OptimizeConfiguration.MultiLevel)
                            {
                                CallRecursiveElementUnique(izChildElement, izElementList, onlyOptimizeElement, commonConfiguration);
                            }
                        }
                    }
                }
            }
        }

        #endregion Recursieve elementlijst

        #region FileDialogBrowser
        /// <summary>
        /// Opent de file open dialog en retourneert het opgegeven bestand.
        /// </summary>
        /// <param name="filter">De filter die gebruikt wordt.</param>
        /// <param name="title">De title die getoond wordt .</param>
        /// <returns>Het geselecteerde bestand met het volle path.</returns>
        internal static string FileDialogBrowser(string filter, string title)
        {
            // An empty filter or title falls back to an all-files filter and a generic title. The
            // filter uses the WinForms pairs of description and pattern, e.g. "CSV files|*.csv".
            if (string.IsNullOrEmpty(filter))
            {
                filter = "All files|*.*";
            }

            if (string.IsNullOrEmpty(title))
            {
                title = "Open file";
            }

            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = filter;
            fileDialog.Title = title;
            fileDialog.Multiselect = false;

            // Cancel or close returns string.Empty, the value callers get when no file was chosen;
            // only one file can be picked.
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                return fileDialog.FileName;
            }

            return string.Empty;
        }
        #endregion

        #region FolderDialogBrowser
        /// <summary>
        /// Opent de file open dialog en retourneert het opgegeven folder.
        /// </summary>
        /// <param name="title">De title die getoond wordt .</param>
        /// <returns>Het geselecteerde bestand met het volle path.</returns>
        internal static string FolderDialogBrowser(string title)
        {
            // Returns the chosen folder path, or string.Empty on cancel or an empty selection.
            if (string.IsNullOrEmpty(title))
            {
                title = "Select folder";
            }

            System.Windows.Forms.FolderBrowserDialog fileDialog = new System.Windows.Forms.FolderBrowserDialog();
            fileDialog.Description = title;
            
            if (fileDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(fileDialog.SelectedPath))
            {
                return fileDialog.SelectedPath;
            }

            return string.Empty;
        }
        #endregion

        #region OpenFileDialog
        /// <summary>
        /// Shows the Windows API Code Pack common dialog as a folder picker or, with isFolderPicker
        /// false, as a file picker; the default title is "Select folder" in both modes. Returns the
        /// selected path, or string.Empty when the user cancels or nothing was chosen.
        /// </summary>
        internal static string OpenFileDialog(string title, bool isFolderPicker)
        {
            if (string.IsNullOrEmpty(title))
            {
                title = "Select folder";
            }

            CommonOpenFileDialog fileDialog = new CommonOpenFileDialog();
            fileDialog.Title = title;
            fileDialog.IsFolderPicker = isFolderPicker;

            if (fileDialog.ShowDialog() == CommonFileDialogResult.Ok && !string.IsNullOrEmpty(fileDialog.FileName))
            {
                return fileDialog.FileName;
            }

            return string.Empty;
        }
        #endregion

        #region GetLinkedQuantity
        /// <summary>
        /// Counts how many linked copies of the element are still present in the visible model; an
        /// element with one or no linked entries counts as 1. A copy is skipped when it or any
        /// ancestor up to the document is hidden. Example: three linked copies, one inside a hidden
        /// assembly, give 2; if every copy is hidden the result is 0. izElement must be a scene
        /// element or the cast throws.
        /// </summary>
        internal static int GetLinkedQuantity(IZElement izElement)
        {
            int aantal = 1;

            bool found = false;

            IZSceneElement izSceneElement = (IZSceneElement)izElement;
            
            //See if it is a linked element
            if (izSceneElement.GetInternallyLinkedElementsCount() > 1)
            {
                object[] izLinkedElements = (object[])izSceneElement.GetInternallyLinkedElements();

                aantal = 0;
                foreach (IZElement lElement in izLinkedElements)
                {
                    found = false;

                    //Element moet in root nog bestaan.
                    for (IZElement izChildElement = lElement; izChildElement != null && izChildElement.Type != eZElementType.eZElementType_Document; izChildElement = izChildElement.GetParent())
                    {
                        // The walk starts at the copy itself, so a hidden copy is skipped just
                        // like one with a hidden ancestor.
                        if (izChildElement.GetStateStatus(eZElementState.eZElementState_HideAll))//Verwijderde elementen
                        {
                            found = true;
                            break;
                        }
                    }
                    
                    if (!found)
                    {
                        aantal++;
                    }
                }

            }
            else
            {
                aantal = 1;
            }

            return aantal;
        }

        #endregion

        #region Het ophalen van de ProductLabel
        /// <summary>
        /// Walks up from the element's parent and returns the name of the nearest ancestor whose
        /// ictb_ProductLabel is set, upper-cased with the current culture, or string.Empty when
        /// none has it. Line breaks in the name become ReplaceCRLF when that is set, and each
        /// CsvDelimiter becomes CsvDecimal so the label cannot split a CSV field. Example: an
        /// ancestor named "Unit 1;A" with delimiter ";" and decimal "," gives "UNIT 1,A".
        /// </summary>
        internal static string GetProductLabel(IZElement izElement, IcToolboxConfiguration icToolboxConfiguration )
        {
            string productLabel = string.Empty;
            IZElement parentIZElement = izElement.GetParent();
            while (parentIZElement != null && string.IsNullOrEmpty(productLabel))
            {
                if (!string.IsNullOrEmpty(GetCustomParameter(parentIZElement, Processes.ictb_ProductLabel.ToString())))
                {
                    productLabel = parentIZElement.Name.ToUpper();
                    if (!string.IsNullOrEmpty(icToolboxConfiguration.ReplaceCRLF))
                    {
                        productLabel = productLabel.Replace("\r\n", icToolboxConfiguration.ReplaceCRLF);
                    }
                    
                    productLabel = productLabel.Replace(icToolboxConfiguration.CsvDelimiter, icToolboxConfiguration.CsvDecimal);
                }
                
                //Als eerste niveau niet gevuld was tot aan de root is gelopen, term nu pas verdere niveau's controleren.

                if (string.IsNullOrEmpty(productLabel))
                {
                    // The loop ends when GetParent returns null at the top; a COMException on the
                    // way up ends it in the same way, leaving the label empty.
                    try
                    {
                        parentIZElement = parentIZElement.GetParent();
                    }
                    catch (COMException)
                    {
                        //Zolang wat gevonden wordt in parents en grand parents doorzoeken.
                        parentIZElement = null;
                    }
                }
            }
            
            return productLabel;
        }
        #endregion Het ophalen van de ProductLabel

        #region Elementen naar step file exporteren
        /// <summary>
        /// Exporteert de elementen naar een step scene.
        /// </summary>
        /// <param name="izElementList">De elementen die geëxporteerd worden.</param>
        /// <param name="outputPath">De directory waar de bestanden worden bestanden ex.</param>
        /// <param name="configurationNameCnc">De cnc configuratie weer door te geven naar het step bestand.</param>
        /// <returns>De tekst voor logging.</returns>
        /// <remarks>Hij exporteert niet meer het gedeelte van de namen die niet in de bestandnaam mogen zitten.</remarks>
        internal static string ExportElementsToStepfile(IZBaseApp izBaseApp, List<IZElement> izElementList, string outputPath, string configurationNameCnc, IcToolboxConfiguration icToolboxConfiguration)
        {
            // Only elements with ictb_Cnc set are exported. Each is copied at its global position,
            // its anchor moved to its bounding-box minimum corner and its rotation reset, then
            // dropped into a temporary scene from a temporary catalog and exported with
            // eZModelType_IronCAD; afterwards the copy and the dropped element are removed.
            // Returns the timestamped log text, or string.Empty for an empty list or a null
            // application.
            if (izElementList.Count < 1)
            {
                return string.Empty;
            }

            if (izBaseApp == null)
            {
                return string.Empty;
            }

            try
            {
                StringBuilder izLoggingData = new StringBuilder();

                // A new scene document is opened and then taken back through ActiveDoc, so the
                // rest of the method works on whichever document is active after the open.
                IZDoc izDoc = izBaseApp.OpenNewDoc(eZDocType.eZDocType_SceneDoc, false, true, string.Empty);
                // Each log line starts with the time as hours, minutes and seconds of
                // DateTime.Now, two digits each, then a tab and the message.
                izLoggingData.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), "temporary scene created" ));


                ((IZBaseAppSetups)izBaseApp).SilentMode = true;

                izDoc = izBaseApp.ActiveDoc;
                if (izDoc == null)
                {
                    return string.Empty;
                }

                IZSceneDoc izSceneDoc = (IZSceneDoc)izDoc;
                if (izSceneDoc == null)
                {
                    return string.Empty;
                }

                IZMathUtility izMathUtility = (IZMathUtility)izBaseApp;
                IZCatalogMgr izCatalogMGR = izBaseApp.CatalogMgr;
                // A new catalog, named after the active document's GUID, holds each copy so it can
                // be dropped into the scene; it must still be the last catalog in the manager when
                // the method removes it at the end.
                IZCatalog izCatalog = izCatalogMGR.Add();

                izCatalog.Name = string.Format(CultureInfo.CurrentCulture, "tmp_{0}", izBaseApp.ActiveDoc.FileGUID.ToString());

                for (int i = 0; i < izElementList.Count; i++)
                {
                    IZSceneElement izSceneElement = (IZSceneElement)izElementList[i];
                    if (izSceneElement == null)
                    {
                        return string.Empty;
                    }

                    // Elements without ictb_Cnc are passed over without a log entry.
                    if (!string.IsNullOrEmpty(GetCustomParameter(izElementList[i], Processes.ictb_Cnc.ToString())))
                    {
                        // The product label is looked up only when ProductLabelCncFiles is set;
                        // any non-empty ictb_Rotate180 value turns on the Z flip applied below.
                        string product = icToolboxConfiguration.ProductLabelCncFiles ? GetProductLabel(izElementList[i], icToolboxConfiguration) : string.Empty;
                        string rotateElement = GetCustomParameter(izElementList[i], Processes.ictb_Rotate180.ToString());

                        izLoggingData.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}: [{4}]", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), "moving to origin point", izElementList[i].Name));

                        ZMathMatrix izMathMatrix = izSceneElement.GetTransformToGlobal();
                        // CreateCopies with the global transform places one copy where the
                        // original sits in world space; that copy is the one moved and dropped.
                        IZSceneElement izSceneElementNewCopy = (IZSceneElement)((Array)izSceneElement.CreateCopies(1, izMathMatrix)).GetValue(0);
                        IZElement izElementCopy = (IZElement)izSceneElementNewCopy;

                        if (izElementCopy.Type == eZElementType.eZElementType_Part || izElementCopy.Type == eZElementType.eZElementType_SheetMetal)
                        {
                            ZBody izBody = ((IZPart)izElementCopy).GetBody(true);
                            double[] izBoundingbox = new double[6];
                            izBoundingbox = (double[])izBody.GetBoundingBox();

                            double[] izOrigineTranslationXYZ = new double[16];

                            // The anchor transform is taken from the original and its translation,
                            // entries 12 to 14 of the 4x4 data, is set to the copy's bounding-box
                            // minimum corner. Example: a box from (0.1, 0.2, 0) to (0.7, 0.22,
                            // 0.4) puts the anchor at (0.1, 0.2, 0).
                            double[] izPositionTransform = (double[])((IZMathMatrix)izSceneElement.GetAnchorTransform()).Data;
                            izPositionTransform[12] = izBoundingbox[0];
                            izPositionTransform[13] = izBoundingbox[1];
                            izPositionTransform[14] = izBoundingbox[2];

                            ZMathMatrix izAnchorTransform = izMathUtility.CreateMathMatrix(izPositionTransform);
                        
                            izSceneElementNewCopy.SetAnchorTransform(izAnchorTransform);

                            // The copy's position keeps its translation, entries 12 to 15, but its
                            // 3x3 rotation part becomes the identity, with entry 10, the Z-axis
                            // term, set to -1 instead of 1 when ictb_Rotate180 holds a value.
                            double[] izOriginePositionTransform = (double[])((IZMathMatrix)izSceneElementNewCopy.GetPositionTransform()).Data;
                            izOriginePositionTransform[0] = 1;
                            izOriginePositionTransform[1] = 0;
                            izOriginePositionTransform[2] = 0;
                            izOriginePositionTransform[3] = 0;
                        
                            izOriginePositionTransform[4] = 0;
                            izOriginePositionTransform[5] = 1;
                            izOriginePositionTransform[6] = 0;
                            izOriginePositionTransform[7] = 0;
                        
                            izOriginePositionTransform[8] = 0;
                            izOriginePositionTransform[9] = 0;
                            if (string.IsNullOrEmpty(rotateElement))
                            {
                                izOriginePositionTransform[10] = 1;
                            }
                            else
                            {
                                izOriginePositionTransform[10] = -1;
                            }

                            izOriginePositionTransform[11] = 0;

                            ZMathMatrix izTransform = izMathUtility.CreateMathMatrix(izOriginePositionTransform);
                            izSceneElementNewCopy.SetPositionTransform(izTransform);
                        }

                        // DropObject places the catalog entry into the temporary scene, and the
                        // dropped object is then taken from the current selection;
                        // GetSelectedElementList is called with a null configuration so nothing is
                        // filtered out.
                        izCatalog.AddEntry(izSceneElementNewCopy).DropObject(0, 0);

                        List<IZElement> izSelectedElementList = GetSelectedElementList(izSceneDoc, true, false, null);

                        if (izSelectedElementList[0].Type == eZElementType.eZElementType_Part || izSelectedElementList[0].Type == eZElementType.eZElementType_SheetMetal)
                        {
                            try
                            {
                                izLoggingData.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}: [{4}]", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), "ready for export", izElementList[i].Name));

                                IZPart izPart = (IZPart)izSelectedElementList[0];

                                // One trailing backslash is trimmed so the folder can be joined
                                // with a single separator. Example: outputPath "out\", element
                                // "Side/L", product "K1", ReplaceCRLF "_", configurationNameCnc
                                // "_cnc" give "out\K1_Side-L_cnc", since invalid file-name
                                // characters become '-'.
                                outputPath = outputPath.EndsWith("\\") ? outputPath.Substring(0, outputPath.Length - 1) : outputPath;

                                string name = ReplaceInvalidCharactersFileName(izElementList[i].Name);
                                name = string.IsNullOrEmpty(product) ? name : ReplaceInvalidCharactersFileName(product)+ icToolboxConfiguration.ReplaceCRLF + name;
                                string elementName = string.IsNullOrEmpty(configurationNameCnc) ? string.Format(CultureInfo.CurrentCulture, "{0}\\{1}", outputPath, name) : string.Format(CultureInfo.CurrentCulture, "{0}\\{1}{2}", outputPath, name, ReplaceInvalidCharactersFileName(configurationNameCnc));

                                izPart.Export(elementName, eZModelType.eZModelType_IronCAD);

                                izLoggingData.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}: [{4}]", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), "export completed", elementName));
                            }
                            catch (Exception ex)
                            {
                                // The error is appended to the log and the exception rethrown, so
                                // the log text built so far is not returned to the caller.
                                izLoggingData.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\tError on element [{3}]: {4}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), izElementList[i].Name, ex.Message ));
                                throw;
                            }
                        }
                        else
                        {
                            izLoggingData.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}: [{4}]", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), "invalid element for export", izElementList[i].Name));
                        }
                        
                        //Verwijderen elementen na opslag.
                        izElementCopy.RemoveEx(false);
                        izSelectedElementList[0].RemoveEx(false);
                    
                    }
                }

                // Removes the catalog at the last index, which must still be the temporary catalog
                // created above.
                izCatalogMGR.Remove(izCatalogMGR.Count - 1);
                
                izDoc.Close2(true);
                izLoggingData.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}\t{3}", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), "temporary scene closed" ));

                return izLoggingData.ToString();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion Elementen naar step file exporteren
        #region IsOptimizeElement
        /// <summary>
        /// Bepaalt of het element een optimize element is.
        /// </summary>
        /// <param name="izElement">Het te bepalen element.</param>
        /// <param name="calroniaProcessIdList">De id's waarnaar gezocht wordt.</param>
        /// <returns></returns>
        internal static bool IsOptimizeElement(IZElement izElement, List<int> calroniaProcessIdList, CommonConfiguration commonConfiguration)
        {
            // A calculation method other than the two handled gives false. For SceneAnalyzer, slot
            // values that are not integers are ignored by int.TryParse. Example: slot 3 holding
            // "7" with 7 in calroniaProcessIdList gives true; "7a" in the same slot does not.
            bool isOptimizeElement = false;

            // With the IcToolBox method, an element is optimised when ictb_Cutting is set. With
            // SceneAnalyzer, it is optimised when any of CalroniaProcessId1 to 5 holds an integer
            // that is in the list.
            if (commonConfiguration.OptimizeConfiguration.CalculationMethode == CalculationMethode.IcToolBox)
            {
                string cutting = string.Empty;
                cutting = GetCustomParameter(izElement, Processes.ictb_Cutting.ToString());
                if (!string.IsNullOrEmpty(cutting))
                {
                    isOptimizeElement = true;
                }
            }
            else if (commonConfiguration.OptimizeConfiguration.CalculationMethode == CalculationMethode.SceneAnalyzer)
            {
                {
                    for (int i = 0; i<5; i++)
	                {
                        int processId;
                        string customParameterName = string.Format("CalroniaProcessId{0}", (i +1));
                        string parameterValue = GetCustomParameter(izElement, customParameterName);
                        if (int.TryParse(parameterValue, out processId))
                        {
                            if (calroniaProcessIdList.Contains(processId))
		                    {
			                    isOptimizeElement = true;
                                break;
		                    }
                        }
	                }

		        }
            }

            return isOptimizeElement;
        }
        #endregion IsOptimizeElement
        #region IsPurchaseElement
        /// <summary>
        /// Bepaalt of het element een purchase element is.
        /// </summary>
        /// <param name="izElement">Het te bepalen element.</param>
        /// <returns></returns>
        internal static bool IsPurchaselement(IZElement izElement, CommonConfiguration commonConfiguration)
        {
            // With the IcToolBox method only a non-empty ictb_Purchase counts. With any other
            // method that flag counts too, and otherwise a part, sheet metal or assembly whose
            // material name, lower-cased and trimmed, equals the literal "n/a/" is a purchase
            // element; other types give false. Example: a material name " N/A/ " matches.
            bool isPurchaseLement = false;

            if (commonConfiguration.OptimizeConfiguration.CalculationMethode == CalculationMethode.IcToolBox)
            {
                string purchase = string.Empty;
                purchase = GetCustomParameter(izElement, Processes.ictb_Purchase.ToString());

                if (!string.IsNullOrEmpty(purchase))
                {
                    return isPurchaseLement = true;
                }
            }
            else
            {
                string purchase = string.Empty;
                purchase = GetCustomParameter(izElement, Processes.ictb_Purchase.ToString());

                if (!string.IsNullOrEmpty(purchase))
                {
                    return isPurchaseLement = true;
                }

                bool materialFlag;
                string materialName = string.Empty;

                if (izElement.Type == eZElementType.eZElementType_Part || izElement.Type == eZElementType.eZElementType_SheetMetal)
                {
                    ((IZPartProperty)((IZPart)izElement)).GetMaterialName(out materialName, out materialFlag);
                    if (materialName.ToLower().Trim().Equals("n/a/"))
                    {
                        isPurchaseLement = true;
                    }
                }
                else if (izElement.Type == eZElementType.eZElementType_Assembly)
                {
                    ((IZAssemblyProperty)izElement).GetMaterialName(out materialName, out materialFlag);
                    if (materialName.ToLower().Trim().Equals("n/a/"))
                    {
                        isPurchaseLement = true;
                    }
                }
            }

            return isPurchaseLement;
        }
        #endregion
        #region IsEdgeBandElement
        /// <summary>
        /// Bepaalt of het element een edgeband element is.
        /// </summary>
        /// <param name="izElement">Het te bepalen element.</param>
        /// <param name="calroniaProcessIdList">De id's waarnaar gezocht wordt.</param>
        /// <returns></returns>
        internal static bool IsEdgeBandElement(IZElement izElement, List<int> calroniaProcessIdList, CommonConfiguration commonConfiguration)
        {
            // IcToolBox method: true when any of the four edge parameters is set. SceneAnalyzer
            // method: true when one of the five process-id parameters parses as an integer
            // contained in calroniaProcessIdList. Any other method gives false.
            bool isEdgeBandElement = false;

            if (commonConfiguration.OptimizeConfiguration.CalculationMethode == CalculationMethode.IcToolBox)
            {
                string edgeband1 = GetCustomParameter(izElement, Edges.ictb_L1.ToString());
                string edgeband2 = GetCustomParameter(izElement, Edges.ictb_L2.ToString());
                string edgeband3 = GetCustomParameter(izElement, Edges.ictb_W1.ToString());
                string edgeband4 = GetCustomParameter(izElement, Edges.ictb_W2.ToString());
                if (!string.IsNullOrEmpty(edgeband1) || !string.IsNullOrEmpty(edgeband2) || !string.IsNullOrEmpty(edgeband3) || !string.IsNullOrEmpty(edgeband4))
                {
                    isEdgeBandElement = true;
                }
            }
            else if (commonConfiguration.OptimizeConfiguration.CalculationMethode == CalculationMethode.SceneAnalyzer)
            {
                {
                    for (int i = 0; i < 5; i++)
                    {
                        int processId;
                        string customParameterName = string.Format("CalroniaProcessId{0}", (i + 1));
                        string parameterValue = GetCustomParameter(izElement, customParameterName);
                        if (int.TryParse(parameterValue, out processId))
                        {
                            if (calroniaProcessIdList.Contains(processId))
                            {
                                isEdgeBandElement = true;
                                break;
                            }
                        }
                    }

                }
            }

            return isEdgeBandElement;
        }
        #endregion IsOptimizeElement
        #region IsCncFeatures
        /// <summary>
        /// Returns the CNC feature count reported by okeQuery for the element; any exception, one
        /// from a null okeQuery included, becomes 0, so a result of 0 does not tell a panel without
        /// features from a failed query.
        /// </summary>
        internal static int GetCncFeatureCount(IZElement izElement, OKEQuery.OKEQuery okeQuery)
        {
            int cncFeautureCount = 0;

            try
            {
                cncFeautureCount = okeQuery.getCNCFeaturesFromPanel(izElement);
            }
            catch (Exception)
            {
                return cncFeautureCount;
            }

	        return cncFeautureCount;
        }
        #endregion
        /// <summary>
        /// Reads the material code from the parameter the configured method uses: ictb_Material for
        /// IcToolBox, NameShort for SceneAnalyzer; other methods give string.Empty. This matches
        /// the scene-analyzer branches of the material lists, which name their items by NameShort.
        /// </summary>
        internal static string GetMaterial(IZElement izElement, CommonConfiguration commonConfiguration)
        {
            string material = string.Empty;
            if (commonConfiguration.OptimizeConfiguration.CalculationMethode == CalculationMethode.IcToolBox)
            {
                material = GetCustomParameter(izElement, Material.ictb_Material.ToString());
            }
            else if(commonConfiguration.OptimizeConfiguration.CalculationMethode == CalculationMethode.SceneAnalyzer)
            {
                material = GetCustomParameter(izElement, "NameShort");
            }

            return material;
        }

        /// <summary>
        /// Returns a freshly rebuilt flat part for sheet metal, or the element itself for any other
        /// type or when the part has no flat part yet. The call changes the model: the active
        /// configuration is captured first, the unfold configuration activated, the old flat part
        /// removed, the part unfolded and the new flat part fetched again and regenerated, then the
        /// captured configuration is activated again.
        /// </summary>
        internal static IZElement GetUnfoldedElement(IZElement izElement)
        {
            if (izElement.Type != eZElementType.eZElementType_SheetMetal)
            {
                return izElement;
            }

            IZSheetMetalPart izSheetMetalPart = (IZSheetMetalPart)izElement;
            IZElement izUnfoldedElement = izSheetMetalPart.GetFlatPart();
            IZPart izUnfoldedPart = (IZPart)izUnfoldedElement;

            if (izSheetMetalPart != null)
            {
                IZConfigurationMgr configurationMgr = ((IZSceneDoc)izElement.OwningDoc).ConfigurationMgr;
                IZConfiguration activeConfiguration = configurationMgr.ActiveConfiguration;
                

                if (izUnfoldedElement != null)
                {
                    int configurationId = izSheetMetalPart.GetUnfoldConfiguration();
                    ((IZConfiguration)configurationMgr.GetConfigurationById(configurationId)).Activate(false);

                    izSheetMetalPart.GetFlatPart().Remove();

                    izSheetMetalPart.Unfold();
                    
                    izUnfoldedElement = izSheetMetalPart.GetFlatPart();

                    ((IZPart)izUnfoldedElement).Regenerate();
                    
                    activeConfiguration.Activate(false);

                    return izUnfoldedElement;
                }
            }
            
            return izElement;
        }

        /// <summary>
        /// Replaces each character that is invalid in a file name or a path with '-', one for one,
        /// through a regular-expression character class built from both sets. Example on Windows:
        /// "Side/Left:1" becomes "Side-Left-1". A null name throws ArgumentNullException from
        /// Regex.Replace.
        /// </summary>
        internal static string ReplaceInvalidCharactersFileName(string elementName)
        {
            string invalidChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());

            Regex r = new Regex(string.Format("[{0}]", Regex.Escape(invalidChars)));
            return r.Replace(elementName, "-");
        }

        /// <summary>
        /// Reads a sectioned text file into a table: for ArdisDataFile.Edgeband one EdgeCode column
        /// filled from "ID=" lines in "[EDGE-n]" sections, otherwise MaterialsCode and
        /// MaterialsGrain from "MATERIAAL=" and "RICHTING=" lines in "[ISTD-n]" sections. Keys and
        /// headers must start at the first column, since StartsWith is applied to the untrimmed
        /// line.
        /// </summary>
        internal static DataTable ConvertArdisFileToDataTable(string filePath, ArdisDataFile ardisDatafile)
        {
            DataTable edgebandTable = new DataTable();
            string startToken = string.Empty;
            string codeToken = string.Empty;
            string grainToken = string.Empty;
            if (ardisDatafile == ArdisDataFile.Edgeband)
            {
                edgebandTable.Columns.Add(new DataColumn("EdgeCode"));
                startToken = string.Format(CultureInfo.CurrentCulture, "{0}", "EDGE");
                codeToken = "ID=";
            }
            else
            {
                edgebandTable.Columns.Add(new DataColumn("MaterialsCode"));
                edgebandTable.Columns.Add(new DataColumn("MaterialsGrain"));
                startToken =  string.Format(CultureInfo.CurrentCulture, "{0}", "ISTD");
                codeToken =  "MATERIAAL=";
                grainToken = "RICHTING=";
            }

            // The whole file is read into memory at once with File.ReadAllLines and its default
            // encoding detection.
            string[] lines = System.IO.File.ReadAllLines(filePath);
            int counter = 1;
            string stringCode = string.Empty;
            string stringGrain = "0";
            bool fileFound = false;
            bool startTokenFind = false;

            foreach (string line in lines)
            {
                // Only the header for the current counter is recognised, e.g. "[EDGE-1]" while
                // counter is 1; "[EDGE-10]" does not match it because the closing bracket is part
                // of the test.
                string startTokenString =  string.Format(CultureInfo.CurrentCulture, "[{0}-{1}]", startToken, counter);
                if (line.StartsWith(startTokenString))
                {
                    // The first matching header opens a section and a second line starting with
                    // the same header closes it; only then is a row written with the code and
                    // grain read in between, and counter moves on. Values read after the last
                    // closing header never reach the table.
                    if (fileFound)
                    {
                        startTokenFind = true;
                    }
                    fileFound = true;
                    // On a header line the grain is reset to "0" unless it already holds "1";
                    // after a row is written it returns to "0" in any case.
                    if (stringGrain != "1")
                    {
                        stringGrain = "0";
                    }
                }
                
                if (!string.IsNullOrEmpty(codeToken) && line.StartsWith(codeToken))
                {
                    stringCode = line.Trim();
                    // The code is the trimmed line after the key, e.g. "ID=E12 " gives "E12"; a
                    // later key line in the same section overwrites it.
                    stringCode = stringCode.Substring(codeToken.Length, stringCode.Length - codeToken.Length);
                }

                if (!string.IsNullOrEmpty(grainToken) && line.StartsWith(grainToken))
                {
                    stringGrain = line.Trim();
                    stringGrain = stringGrain.Substring(grainToken.Length, stringGrain.Length - grainToken.Length);
                }

                if (fileFound && startTokenFind)
                {
                    DataRow dataRow = null;
                    dataRow = edgebandTable.NewRow();
                    // The column count tells which file type is being read: one column for
                    // edgebands, two for materials.
                    if (edgebandTable.Columns.Count == 1)
                    {
                        dataRow[0] = stringCode;
                    }
                    else
                    {
                        dataRow[0] = stringCode;
                        dataRow[1] = stringGrain;
                    }

                    edgebandTable.Rows.Add(dataRow);
                    counter++;
                    fileFound = false;
                    startTokenFind = false;
                    stringCode = string.Empty;
                    stringGrain = "0";
                }
            }

            return edgebandTable;
        }

        internal static string CreateCncBarcode(IZElement izElement, IcToolboxConfiguration icToolboxConfiguration, CncBarcodePropertiesFileInfo cncBarcodePropertiesFileInfo, CncBarCodePropertiesElementInfo cncBarCodePropertiesElementInfo)
        {
            // Fills the CncBarCodeFormat composite format with up to five values chosen by the
            // five configured property names: cadid, partname, filename, directory,
            // bomdescription, bompartnumber, productlabel, material or quantity. An empty template
            // gives string.Empty; an empty or unknown name gives an empty value. Example: template
            // "{0}-{1}" with "PartName" and "Quantity" for part "Side" and quantity 2 gives
            // "Side-2". Literal braces must be doubled, and a placeholder above {4} throws
            // FormatException.
            string barcodeTemplate = !string.IsNullOrEmpty(icToolboxConfiguration.CncBarCodeFormat) ? icToolboxConfiguration.CncBarCodeFormat : string.Empty;
            string property1 = !string.IsNullOrEmpty(icToolboxConfiguration.CncBarCodeFormatProperty1) ? icToolboxConfiguration.CncBarCodeFormatProperty1 : string.Empty;
            string property2 = !string.IsNullOrEmpty(icToolboxConfiguration.CncBarCodeFormatProperty2) ? icToolboxConfiguration.CncBarCodeFormatProperty2 : string.Empty;
            string property3 = !string.IsNullOrEmpty(icToolboxConfiguration.CncBarCodeFormatProperty3) ? icToolboxConfiguration.CncBarCodeFormatProperty3 : string.Empty;
            string property4 = !string.IsNullOrEmpty(icToolboxConfiguration.CncBarCodeFormatProperty4) ? icToolboxConfiguration.CncBarCodeFormatProperty4 : string.Empty;
            string property5 = !string.IsNullOrEmpty(icToolboxConfiguration.CncBarCodeFormatProperty5) ? icToolboxConfiguration.CncBarCodeFormatProperty5 : string.Empty;
            string value1 = string.Empty;
            string value2 = string.Empty;
            string value3 = string.Empty;
            string value4 = string.Empty;
            string value5 = string.Empty;
            string property = string.Empty;
            string value = string.Empty;

            if (!string.IsNullOrEmpty(barcodeTemplate))
            {
                for (int i = 0; i < 5; i++)
                {
                    property = string.Empty;
                    value = string.Empty;

                    if (i == 0)
                    {
                        property = property1;
                    }
                    else if (i == 1)
                    {
                        property = property2;
                    }
                    else if (i == 2)
                    {
                        property = property3;
                    }
                    else if (i == 3)
                    {
                        property = property4;
                    }
                    else if (i == 4)
                    {
                        property = property5;
                    }

                    // Names are compared after ToLower with the current culture, so "PartName" and
                    // "PARTNAME" both match.
                    if (property.ToLower() == "cadid")
                    {
                        // CadId is formatted with the current culture, while Quantity goes through
                        // string.Format without a culture argument.
                        value = cncBarCodePropertiesElementInfo.CadId.ToString(CultureInfo.CurrentCulture);
                    }
                    else if (property.ToLower() == "partname")
                    {
                        value = cncBarCodePropertiesElementInfo.PartName;
                    }
                    else if (property.ToLower() == "filename")
                    {
                        value = cncBarcodePropertiesFileInfo.FileName;
                    }
                    else if (property.ToLower() == "directory")
                    {
                        value = cncBarcodePropertiesFileInfo.Directory;
                    }
                    else if (property.ToLower() == "bomdescription")
                    {
                        value = cncBarCodePropertiesElementInfo.BomDescription;
                    }
                    else if (property.ToLower() == "bompartnumber")
                    {
                        value = cncBarCodePropertiesElementInfo.BomPartNumber;
                    }
                    else if (property.ToLower() == "productlabel")
                    {
                        value = cncBarCodePropertiesElementInfo.ProductLabel;
                    }
                    else if (property.ToLower() == "material")
                    {
                        value = cncBarCodePropertiesElementInfo.Material;
                    }
                    else if (property.ToLower() == "quantity")
                    {
                        value = string.Format("{0}", cncBarCodePropertiesElementInfo.Quantity);
                    }

                    if (i == 0)
                    {
                        value1 = value;
                    }
                    else if (i == 1)
                    {
                        value2 = value;
                    }
                    else if (i == 2)
                    {
                        value3 = value;
                    }
                    else if (i == 3)
                    {
                        value4 = value;
                    }
                    else if (i == 4)
                    {
                        value5 = value;
                    }
                }

                return string.Format(CultureInfo.CurrentCulture, barcodeTemplate, value1, value2, value3, value4, value5);
            }

            return string.Empty;
        }

        #region Get edgeband from DBT
        /// <summary>
        /// Looks up one edgeband code in the configured database and returns an item with its
        /// description, thickness and core trim, or null when DbApplicationType is not the one
        /// handled here or no row matches. Exceptions from the connection or the query are rethrown
        /// unchanged.
        /// </summary>
        internal static EdgeBandItem GetEdgebandDataFromDb(CommonConfiguration commonConfiguration, string edgeCode)
        {
            DateTime sart = DateTime.Now;

            DateTime stop = DateTime.Now;
            TimeSpan ts = stop - sart;

            EdgeBandItem edgebandItem = null;

            try
            {
                if (commonConfiguration.IcToolboxConfiguration.DbApplicationType == DbApplicationType.CuteRite)
                {
                    // The connection uses the ACE OLE DB provider on the file named by
                    // DbEdgebandFullFileName.
                    string connectionString = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;data source={0}", commonConfiguration.IcToolboxConfiguration.DbEdgebandFullFileName);
                    DataTable tableEdgeband = new DataTable();
                    using (OleDbConnection oleConnection = new OleDbConnection(connectionString))
                    {
                        // " WHERE EdgeCode = ?" is appended to the configured select statement, so
                        // that statement must not hold a WHERE clause already. The code is bound
                        // as a positional OLE DB parameter, whose name is not used for matching,
                        // and a null code is sent as an empty string.
                        OleDbCommand oleCommand = new OleDbCommand(commonConfiguration.IcToolboxConfiguration.DbEdgebandSelectStatement + " WHERE EdgeCode = ?", oleConnection);
                        oleCommand.Parameters.AddWithValue("EdgeCode", edgeCode ?? string.Empty);
                        oleConnection.Open();

                        OleDbDataAdapter oleDataAdapter = new OleDbDataAdapter(oleCommand);
                        oleDataAdapter.Fill(tableEdgeband);

                        if (tableEdgeband.Rows.Count > 0)
                        {
                            string edgeDescription = string.Empty;
                            double edgeThickness = 0;
                            double edgeCoreTrim = 0;

                            DataRow row = tableEdgeband.Rows[0];
                            // Only the first row is used. EdgeDescription, EdgeThickness and
                            // EdgeCoreTrim are each read only when a column of that name exists,
                            // compared case-insensitively; a missing column leaves an empty
                            // description or 0. Field<double> needs a non-null double in the
                            // column, otherwise it throws InvalidCastException, which is rethrown.
                            for (int i = 0; i < row.Table.Columns.Count; i++)
                            {
                                if (row.Table.Columns[i].ColumnName.ToLower() == "edgedescription")
                                {
                                    edgeDescription = row.Field<string>("EdgeDescription");
                                }

                                if (row.Table.Columns[i].ColumnName.ToLower() == "edgethickness")
                                {
                                    edgeThickness = row.Field<double>("EdgeThickness");
                                }

                                if (row.Table.Columns[i].ColumnName.ToLower() == "edgecoretrim")
                                {
                                    edgeCoreTrim = row.Field<double>("EdgeCoreTrim");
                                }
                            }

                            // Thickness and core trim are converted from double to decimal; the
                            // third and sixth values of the item are fixed at zero.
                            edgebandItem = new EdgeBandItem(edgeCode, edgeDescription, decimal.Zero, (decimal)edgeThickness, (decimal)edgeCoreTrim, decimal.Zero);
                            oleConnection.Close();
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            DateTime stopagain = DateTime.Now;
            TimeSpan TSagain = stopagain - sart;
           
            return edgebandItem;
        }

        #endregion
    }
}
