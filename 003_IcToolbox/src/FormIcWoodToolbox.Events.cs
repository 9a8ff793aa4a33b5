using interop.ICApiIronCAD;
using System;
using System.Globalization;
using System.Windows.Forms;
using IcToolbox.Custom;
using IcToolbox.Enumeration;
using IcToolbox.Utilities;
using IcToolbox.Main;
using IcToolbox.Properties;
using System.Diagnostics;
using OKEQuery;


namespace IcToolbox
{
    /// <summary>
    /// Form for IcToolbox
    /// </summary>
    public partial class FormIcWoodToolbox
    {
        #region Event Callbacks

        /// <summary>
        /// Event IronCAD document created
        /// </summary>
        /// <param name="izDoc">Document</param>
        internal void eventIronCADApp_DocumentCreated(IZDoc izDoc)
        {
            // Logging happens only when debug event logging is switched on; the event id tells the
            // document events apart in the log.
            if (m_LogDebugEvents)
            {
                m_EventLog.WriteEntry(
                    string.Format(CultureInfo.CurrentCulture,
                        "Event document created [{0}] [{1}]", nameof(eventIronCADApp_DocumentCreated), izDoc.Name),
                    EventLogEntryType.Information, 1571);
            }
        } // eventIronCADApp_DocumentCreated

        /// <summary>
        /// Event document opend
        /// </summary>
        /// <param name="izDoc">Document</param>
        private void eventIronCADApp_DocumentOpened(IZDoc izDoc)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(
                    string.Format(CultureInfo.CurrentCulture,
                        "Event document opened [{0}] [{1}]", nameof(eventIronCADApp_DocumentOpened), izDoc.Name),
                    EventLogEntryType.Information, 1573);

            }
        } // eventIronCADApp_DocumentOpened

        /// <summary>
        /// IronCAD document pre close
        /// </summary>
        /// <param name="izDoc">Document</param>
        internal void eventIronCADApp_DocumentPreClose(IZDoc izDoc)
        {
            // A COMException raised while logging or unregistering is swallowed, so closing a
            // document is never blocked by this handler.
            try
            {
                if (this.m_LogDebugEvents)
                {
                    this.m_EventLog.WriteEntry(
                        string.Format(CultureInfo.CurrentCulture,
                            "Event document preclose [{0}] [{1}]",
                            nameof(eventIronCADApp_DocumentPreClose), izDoc.Name),
                        EventLogEntryType.Information, 1575);

                }

                // Detaches this form's handlers from the document before it goes away, so no later
                // event reaches a closed document.
                this.UnRegisterEvents(izDoc);
            }
            catch (System.Runtime.InteropServices.COMException)
            { }
        } // eventIronCADApp_DocumentPreClose

        /// <summary>
        /// Runs after the document is gone, so only its file path is available, not an IZDoc.
        /// </summary>
        internal void eventIronCADApp_DocumentClosed(string bstrFilePath)
        {
            if (this.m_LogDebugEvents)
            {
                this.m_EventLog.WriteEntry(
                    string.Format(CultureInfo.CurrentCulture,
                        "Event document closed [{0}] [{1}]",
                        nameof(eventIronCADApp_DocumentClosed), bstrFilePath),
                    EventLogEntryType.Information, 1576);
            }
            // Refreshes the toolbox as if the selection changed, so the controls stop showing data
            // of the closed document; any failure here is ignored.
            try
            {
                this.IDDocEvents_SelectionChanged();
            }
            catch (Exception)
            {
            }
        }

        #endregion // Event Callbacks
    } // FormIcWoodToolbox
} // IcToolbox
