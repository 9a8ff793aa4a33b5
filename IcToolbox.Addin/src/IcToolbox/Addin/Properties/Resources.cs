using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;
using System.Text;

namespace IcToolbox.Addin.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    ResourceManager temp = new ResourceManager("IcToolbox.Addin.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        internal static string ConfigureLicenseFile
        {
            get
            {
                return ResourceManager.GetString("ConfigureLicenseFile", resourceCulture);
            }
        }

        internal static string EndOfsupport
        {
            get
            {
                return ResourceManager.GetString("EndOfsupport", resourceCulture);
            }
        }

        internal static string Generate
        {
            get
            {
                return ResourceManager.GetString("Generate", resourceCulture);
            }
        }

        internal static string GenerateTooltip
        {
            get
            {
                return ResourceManager.GetString("GenerateTooltip", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap IconGenerate_v2
        {
            get
            {
                object obj = ResourceManager.GetObject("IconGenerate_v2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap IconOkeSync
        {
            get
            {
                object obj = ResourceManager.GetObject("IconOkeSync", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap IconOptimize
        {
            get
            {
                object obj = ResourceManager.GetObject("IconOptimize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap IconToolbox_v2
        {
            get
            {
                object obj = ResourceManager.GetObject("IconToolbox_v2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string LicenseConfigurationReadError
        {
            get
            {
                return ResourceManager.GetString("LicenseConfigurationReadError", resourceCulture);
            }
        }

        internal static string LicenseServerAllLicensesInUse
        {
            get
            {
                return ResourceManager.GetString("LicenseServerAllLicensesInUse", resourceCulture);
            }
        }

        internal static string LicenseServerConnectionLost
        {
            get
            {
                return ResourceManager.GetString("LicenseServerConnectionLost", resourceCulture);
            }
        }

        internal static string LicenseServerDisconnectedFromServer
        {
            get
            {
                return ResourceManager.GetString("LicenseServerDisconnectedFromServer", resourceCulture);
            }
        }

        internal static string LicenseServerLicenseExpired
        {
            get
            {
                return ResourceManager.GetString("LicenseServerLicenseExpired", resourceCulture);
            }
        }

        internal static string LicenseServerNoLicense
        {
            get
            {
                return ResourceManager.GetString("LicenseServerNoLicense", resourceCulture);
            }
        }

        internal static string LicenseServerNotAvailable
        {
            get
            {
                return ResourceManager.GetString("LicenseServerNotAvailable", resourceCulture);
            }
        }

        internal static string LocationConfigurationReadError
        {
            get
            {
                return ResourceManager.GetString("LocationConfigurationReadError", resourceCulture);
            }
        }

        internal static string Optimize
        {
            get
            {
                return ResourceManager.GetString("Optimize", resourceCulture);
            }
        }

        internal static string OptimizeConfigurationReadError
        {
            get
            {
                return ResourceManager.GetString("OptimizeConfigurationReadError", resourceCulture);
            }
        }

        internal static string OptimizeTooltip
        {
            get
            {
                return ResourceManager.GetString("OptimizeTooltip", resourceCulture);
            }
        }

        internal static string ProteusConfigurationReadError
        {
            get
            {
                return ResourceManager.GetString("ProteusConfigurationReadError", resourceCulture);
            }
        }

        internal static string Toolbox
        {
            get
            {
                return ResourceManager.GetString("Toolbox", resourceCulture);
            }
        }

        internal static string ToolBoxConfigurationReadError
        {
            get
            {
                return ResourceManager.GetString("ToolBoxConfigurationReadError", resourceCulture);
            }
        }

        internal static string ToolboxTooltip
        {
            get
            {
                return ResourceManager.GetString("ToolboxTooltip", resourceCulture);
            }
        }

        internal static string UnknownError
        {
            get
            {
                return ResourceManager.GetString("UnknownError", resourceCulture);
            }
        }

        internal static string UnsupportedVersion
        {
            get
            {
                return ResourceManager.GetString("UnsupportedVersion", resourceCulture);
            }
        }
    }
}
