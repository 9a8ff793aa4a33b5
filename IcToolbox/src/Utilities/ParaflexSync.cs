/*
 * Holds an OKEQuery instance and an empty element list, and on construction sets the calling
 * thread's UI culture to its current culture.
 */
using IcToolbox.Configuration;
using IcToolbox.Custom;
using IcToolbox.Enumeration;
using interop.ICApiIronCAD;
using OKEQuery;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using IcToolbox.Properties;
using System.Threading;

namespace IcToolbox.Utilities
{
    public class ParaflexSync
    {
        #region Non Public members

        private List<IZElement> m_IzElementList;
        private CommonConfiguration m_CommonConfiguration;
        private OKEQuery.OKEQuery m_OKEQuery;

        #endregion

        #region Constructor

        public ParaflexSync()
        {
            m_OKEQuery = new OKEQuery.OKEQuery();
            m_IzElementList = new List<IZElement>();
            // Applies to the thread that creates the instance, so resources looked up later on
            // that thread use the same culture as formatting.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
        }

        #endregion

    }
}
