/*
 * Creates the add-in's COM entry point for the host. The constructor reads a location file and
 * then the toolbox, optimizer and Proteus configurations, and merges them into one shared
 * CommonConfiguration; each failure is reported in a native message box. InitSelf stores the host
 * site and registers three commands. Each command's click handler opens a modeless form owned by
 * the application frame, and its update handler greys the command out while that form runs. A
 * running flag per form is set on click and cleared when the form closes or fails to open, which
 * keeps each form to one instance. Before the toolbox form opens, the host version and a registry
 * value are checked, and a failed check sets all three flags.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using IcToolbox.Addin.Properties;
using System.Globalization;
using System.Diagnostics;
using System.Reflection;
using IcToolbox.Configuration;
using IcToolbox.Custom;
using System.Windows.Input;
using ICApiIronCAD = interop.ICApiIronCAD;

namespace IcToolbox.Addin
{
    /// <summary>
    /// The GUID and ProgId identify this class to COM, and ClassInterfaceType.None exposes only the
    /// implemented host interface rather than a generated class interface.
    /// </summary>
    [System.Runtime.InteropServices.Guid("D771404C-0B4D-4A16-A9D1-21DEA079C673")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ProgId("IcToolbox.Addin.AddInManager")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class AddInManager : ICApiIronCAD.IZAddinServer
    {
        // MB_TOPMOST | MB_SETFOREGROUND | MB_TASKMODAL | MB_ICONEXCLAMATION
        private const uint MessageBoxFlags = 0x00052030;

        /// <summary>
        /// Set by InitSelf and cleared by DeInitSelf; while it is set, IronCADApp takes the
        /// application from it.
        /// </summary>
        private ICApiIronCAD.ZAddinSite zAddinSite;

        private ICApiIronCAD.IZBaseApp m_IronCADApp;

        /// <summary>
        /// Shared by every form this class opens. It stays null when the toolbox or optimizer
        /// object could not be created, and it is passed on to the forms in that state.
        /// </summary>
        private CommonConfiguration       m_CommonConfiguration;

        /// <summary>
        /// Created in InitSelf and set to null in DeInitSelf, which is why the update and click
        /// handlers test these fields against null.
        /// </summary>
        ICApiIronCAD.ZCommandHandler addOnButtonGenerate;
        ICApiIronCAD.ZCommandHandler addOnButtonWoodToolbox;
        ICApiIronCAD.ZCommandHandler addOnButtonWoodOptimize;
        ICApiIronCAD.ZCommandHandler addOnButtonWoodSync;

        /// <summary>
        /// Each of these holds the most recently opened form of its kind; closing a form does not
        /// clear the field.
        /// </summary>
        System.Windows.Forms.Form frmIcWoodToolbox = null;
        System.Windows.Forms.Form frmIcGenerate = null;
        System.Windows.Forms.Form frmIcOptimize = null;

        private int m_debug = 1;

        /// <summary>
        /// True from the click until the matching form closes or fails to open. The update handlers
        /// disable a command while its flag is true, and the click handlers ignore clicks.
        /// </summary>
        private bool m_ToolboxIsRunning;
        private bool m_GenerateIsRunning;
        private bool m_OptimizeIsRunning;

        private ConfigurationLocation m_ConfigurationLocation;

        /// <summary>
        /// Each configuration is read in its own try block, so one failure does not stop the others
        /// from loading. An exception reaches the outer catch only from the location read or from
        /// the CommonConfiguration constructor.
        /// </summary>
        public AddInManager()
        {
            OptimizeConfiguration optimizeConfiguration = null;
            IcToolboxConfiguration    toolboxConfiguration = null;
            ProteusConfiguration      proteusConfiguration = null;

            try
            { 
                //
                // Read the configation location
                //
                this.m_ConfigurationLocation = new ConfigurationLocation();
                this.m_ConfigurationLocation.ReadConfigurationFile();


                //
                // Create and read the toolbox configuration file
                //
                try
                {
                    // The variable is assigned before the read, so a read that throws still leaves
                    // it non-null; only a throwing constructor leaves it null for the check
                    // further down. The same holds for the optimizer.
                    toolboxConfiguration = new IcToolboxConfiguration(m_ConfigurationLocation);
                    toolboxConfiguration.ReadConfigurationFile(true);
                }
                catch (Exception ex)
                {
                    // ToString() on this object gives the type's full name, which serves as the
                    // message box caption.
                    string message = String.Format(CultureInfo.CurrentCulture, Resources.ToolBoxConfigurationReadError, ex.Message);

                    Custom.NativeMethods.MessageBox(IntPtr.Zero,
                                                    message,
                                                    ToString(),
                                                    MessageBoxFlags);
                }

                //
                // Create and read the optimizer configuration file
                //
                try
                {
                    optimizeConfiguration = new OptimizeConfiguration(m_ConfigurationLocation);
                    optimizeConfiguration.ReadConfigurationFile();
                }
                catch (Exception ex)
                {
                    string message = String.Format(CultureInfo.CurrentCulture, Resources.OptimizeConfigurationReadError, ex.Message);

                    Custom.NativeMethods.MessageBox(IntPtr.Zero,
                                                    message,
                                                    ToString(),
                                                    MessageBoxFlags);
                }

                //
                // Create and read the Proteus configuration file
                //
                try
                {
                    proteusConfiguration = new ProteusConfiguration(m_ConfigurationLocation);
                    // A false return from the read discards the Proteus object.
                    // CommonConfiguration then receives null for it, because Proteus is optional
                    // while the other two are required.
                    if (!proteusConfiguration.ReadConfigurationFile())
                    {
                        proteusConfiguration = null;
                    }
                }
                catch (Exception ex)
                {
                    string message = String.Format(CultureInfo.CurrentCulture, Resources.ProteusConfigurationReadError, ex.Message);

                    Custom.NativeMethods.MessageBox(IntPtr.Zero,
                                                    message,
                                                    ToString(),
                                                    MessageBoxFlags);
                }

                //
                // Create the common configuration file
                //
                if(toolboxConfiguration      != null && 
                   optimizeConfiguration     != null)
                {
                    // Built only when both required objects exist; Proteus may be null here.
                    this.m_CommonConfiguration = new CommonConfiguration(toolboxConfiguration,
                                                                         optimizeConfiguration,
                                                                         proteusConfiguration);
                }
                else
                {
                    this.m_CommonConfiguration = null;
                }
            }
            catch (Exception ex)
            {
                string message = String.Format(CultureInfo.CurrentCulture, Resources.LocationConfigurationReadError, ex.Message);

                Custom.NativeMethods.MessageBox(IntPtr.Zero,
                                                message,
                                                ToString(),
                                                MessageBoxFlags);
            }
        }

        /// <summary>
        /// Prefers the live site's application; null when neither the site nor the stored field is
        /// set.
        /// </summary>
        public ICApiIronCAD.IZBaseApp IronCADApp
        {
            get
            {
                if (this.zAddinSite != null)
                {
                    return this.zAddinSite.Application;
                }
                else if (this.m_IronCADApp != null)
                {
                    return this.m_IronCADApp;
                }
                return null;
            }
        }

        public string AssemblyVersion
        {
            get
            {
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                string version = fvi.FileVersion;

                string Build = Assembly.GetExecutingAssembly().GetName().Version.MinorRevision.ToString();

                return ("[v" + version + " build " + Build + "]");
            }
        }

        /// <summary>
        /// Called by the host when it loads the add-in: keeps the site and registers the Toolbox,
        /// Generate and Optimize commands with their handlers.
        /// </summary>
        public void InitSelf(ICApiIronCAD.ZAddinSite piAddinSite)
        {
            // The site must be stored first, because CreateCommand calls through it.
            this.zAddinSite = piAddinSite;

            this.addOnButtonWoodToolbox = CreateCommand("IcToolbox.Toolbox", Resources.Toolbox, Resources.ToolboxTooltip, Resources.IconToolbox_v2);
            this.addOnButtonWoodToolbox.OnClick += new ICApiIronCAD._IZCommandEvents_OnClickEventHandler(this.AddOnButtonToolbox_OnClick);
            this.addOnButtonWoodToolbox.OnUpdate += new ICApiIronCAD._IZCommandEvents_OnUpdateEventHandler(this.AddOnButtonToolbox_OnUpdate);

            this.addOnButtonGenerate = CreateCommand("IcToolbox.Generate", Resources.Generate, Resources.GenerateTooltip, Resources.IconGenerate_v2);
            this.addOnButtonGenerate.OnClick += new ICApiIronCAD._IZCommandEvents_OnClickEventHandler(this.AddOnButtonGenerate_OnClick);
            this.addOnButtonGenerate.OnUpdate += new ICApiIronCAD._IZCommandEvents_OnUpdateEventHandler(this.AddOnButtonGenerate_OnUpdate);

            this.addOnButtonWoodOptimize = CreateCommand("IcToolbox.Optimize", Resources.Optimize, Resources.OptimizeTooltip, Resources.IconOptimize);
            this.addOnButtonWoodOptimize.OnClick += new ICApiIronCAD._IZCommandEvents_OnClickEventHandler(this.AddOnButtonOptimize_OnClick);
            this.addOnButtonWoodOptimize.OnUpdate += new ICApiIronCAD._IZCommandEvents_OnUpdateEventHandler(this.AddOnButtonOptimize_OnUpdate);
        }

        /// <summary>
        /// Called by the host when it unloads the add-in: unhooks and removes the commands.
        /// </summary>
        public void DeInitSelf()
        {
            // Returns early when InitSelf never ran or DeInitSelf already ran, since the command
            // fields would then be null.
            if (this.zAddinSite == null)
            {
                return;
            }

            // A freshly built delegate removes the earlier one because delegates compare equal
            // when they share target and method.
            this.addOnButtonWoodToolbox.OnClick -= new ICApiIronCAD._IZCommandEvents_OnClickEventHandler(this.AddOnButtonToolbox_OnClick);
            this.addOnButtonWoodToolbox.OnUpdate -= new ICApiIronCAD._IZCommandEvents_OnUpdateEventHandler(this.AddOnButtonToolbox_OnUpdate);
            this.addOnButtonGenerate.OnClick -= new ICApiIronCAD._IZCommandEvents_OnClickEventHandler(this.AddOnButtonGenerate_OnClick);
            this.addOnButtonGenerate.OnUpdate -= new ICApiIronCAD._IZCommandEvents_OnUpdateEventHandler(this.AddOnButtonGenerate_OnUpdate);
            this.addOnButtonWoodOptimize.OnClick -= new ICApiIronCAD._IZCommandEvents_OnClickEventHandler(this.AddOnButtonOptimize_OnClick);
            this.addOnButtonWoodOptimize.OnUpdate -= new ICApiIronCAD._IZCommandEvents_OnUpdateEventHandler(this.AddOnButtonOptimize_OnUpdate);

            this.zAddinSite.RemoveCommandHandler(this.addOnButtonWoodToolbox);
            this.zAddinSite.RemoveCommandHandler(this.addOnButtonGenerate);
            this.zAddinSite.RemoveCommandHandler(this.addOnButtonWoodOptimize);

            this.addOnButtonWoodToolbox = null;
            this.addOnButtonGenerate = null;
            this.addOnButtonWoodOptimize = null;
            this.zAddinSite = null;
        }

        /// <summary>
        /// Converts the bitmap to the picture object the host expects and registers the command.
        /// The same tooltip text is passed for both text arguments after the caption.
        /// </summary>
        private ICApiIronCAD.ZCommandHandler CreateCommand(string name, string caption, string tooltip, System.Drawing.Bitmap icon)
        {
            object picture = null;
            try
            {
                picture = ConvertImage.ImageToPictureDisp(icon);
            }
            catch (NotImplementedException)
            {
                // Without the picture conversion (Mono) the command is registered without its icon.
            }
            return this.zAddinSite.CreateCommandHandler(name, caption, tooltip, tooltip, picture);
        }

        /// <summary>
        /// Called by the host to refresh the command's enabled state; it reflects only the running
        /// flag.
        /// </summary>
        private void AddOnButtonToolbox_OnUpdate()
        {
            this.addOnButtonWoodToolbox.Enabled = this.addOnButtonWoodToolbox != null && !this.m_ToolboxIsRunning;
        }
        private void AddOnButtonGenerate_OnUpdate()
        {
            if (this.addOnButtonGenerate != null)
            {                
                this.addOnButtonGenerate.Enabled = this.addOnButtonGenerate != null && !this.m_GenerateIsRunning;
            }
        }

        private void AddOnButtonOptimize_OnUpdate()
        {
            this.addOnButtonWoodOptimize.Enabled = this.addOnButtonWoodOptimize != null && !this.m_OptimizeIsRunning;
        }

        /// <summary>
        /// The flag is set before the form loads, so a second click during loading is ignored. The
        /// load method clears the flag again if it fails.
        /// </summary>
        private void AddOnButtonToolbox_OnClick()
        {
            if (this.addOnButtonWoodToolbox != null &&
                !this.m_ToolboxIsRunning)
            {
                //
                // Show the toolbox
                //
                this.m_ToolboxIsRunning = true;
                LoadIcWoodToolbox();
            }
        }

        private void AddOnButtonGenerate_OnClick()
        {
            if ((this.addOnButtonGenerate != null) &&
                !this.m_GenerateIsRunning)
            {
                //
                // Show the generator
                //
                this.m_GenerateIsRunning = true;
                LoadIcWoodGenerate();
            }
        }

        private void AddOnButtonOptimize_OnClick()
        {
            if (this.addOnButtonWoodOptimize != null &&
                !this.m_OptimizeIsRunning)
            {
                bool enableCalculation = false;

                // Holding the right Ctrl key at the moment of the click opens the optimizer with
                // calculation enabled. The key state is read through WPF's Keyboard class.
                if(Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    enableCalculation = true;
                }
                //
                // Show the optimizer
                //
                this.m_OptimizeIsRunning = true;
                LoadIcWoodOptimizer(enableCalculation);
            }
        }
        
        /// <summary>
        /// Opens the optimizer form owned by the application frame window, or by the desktop when
        /// the frame has no handle. On any failure it clears the optimizer flag so the command can
        /// be used again.
        /// </summary>
        public void LoadIcWoodOptimizer(bool enableCalculation)
        {
            try
            {
                if (this.IronCADApp == null)
                {
                    // The message text is only the name "izBaseApp"; the exception is caught
                    // below, which reports its stack trace.
                    throw new System.ArgumentNullException(String.Format(CultureInfo.CurrentCulture, "izBaseApp", new object[0]));
                }

                //
                // Get desktop
                //
                System.IntPtr desktop = Custom.NativeMethods.GetDesktopWindow();

                //
                // Get application window
                //
                ICApiIronCAD.IZFrame appWindow = this.IronCADApp.Frame;
                IntPtr window = System.IntPtr.Zero;
                // The frame's HWND is cast to a handle; a missing frame leaves the handle at zero,
                // which selects the desktop as owner.
                if (appWindow != null)
                    window = (System.IntPtr)appWindow.HWND;

                //
                // Create window for parent of toolbox window
                //
                WindowHandle whnd = (window != System.IntPtr.Zero) ? new WindowHandle(window) :
                                                                     new WindowHandle(desktop);

                this.frmIcOptimize = new FormIcOptimize(this.IronCADApp,
                                                        this.m_CommonConfiguration,
                                                        enableCalculation);
                // The close event is the only path back to an enabled command after a successful
                // open.
                this.frmIcOptimize.FormClosed += new FormClosedEventHandler(this.UnloadIcOptimize);
                this.frmIcOptimize.ShowInTaskbar = true;
                this.frmIcOptimize.Show(whnd);

            }
            catch (Exception exception)
            {
                // Only the stack trace is shown, not the exception message.
                this.m_OptimizeIsRunning = false;

                System.Windows.Forms.MessageBox.Show(exception.StackTrace);
            }
        }

        /// <summary>
        /// Opens the generator form in the same way as the optimizer, with the generate flag and
        /// its close handler.
        /// </summary>
        public void LoadIcWoodGenerate()
        {
            try
            {
                if (this.IronCADApp == null)
                {
                    throw new System.ArgumentNullException(String.Format(CultureInfo.CurrentCulture, "izBaseApp", new object[0]));
                }

                //
                // Get desktop
                //
                System.IntPtr desktop = Custom.NativeMethods.GetDesktopWindow();

                //
                // Get application window
                //
                ICApiIronCAD.IZFrame appWindow = this.IronCADApp.Frame;
                IntPtr window = System.IntPtr.Zero;
                if (appWindow != null)
                    window = (System.IntPtr)appWindow.HWND;

                //
                // Create window for parent of toolbox window
                //
                WindowHandle whnd = (window != System.IntPtr.Zero) ? new WindowHandle(window) :
                                                                     new WindowHandle(desktop);

                this.frmIcGenerate = new FormIcGenerate(this.IronCADApp, this.m_CommonConfiguration);
                this.frmIcGenerate.FormClosed += new FormClosedEventHandler(this.UnloadIcGenerate);
                this.frmIcGenerate.ShowInTaskbar = true;
                this.frmIcGenerate.Show(whnd);

            }
            catch (Exception exception)
            {
                this.m_GenerateIsRunning = false;

                System.Windows.Forms.MessageBox.Show(exception.StackTrace);
            }
        }

        /// <summary>
        /// Runs the version and registry check before opening the toolbox. The local version code
        /// stays 0 when the check passes; any other value blocks the toolbox.
        /// </summary>
        public void LoadIcWoodToolbox()
        {
            int version = 0;

            try
            {
                if(this.IronCADApp == null)
                {
                    throw new System.ArgumentNullException(String.Format(CultureInfo.CurrentCulture, "izBaseApp", new object[0]));
                }

                //-----start--------------------------------------------------
                try
                {
                    // The version string is parsed with the "en-GB" culture. NumberStyles.Number
                    // allows a decimal point only when the fractional digits are zero, so "25" and
                    // "25.0" both give 25, while "25.1" fails and yields code 5.
                    CultureInfo enUS = new CultureInfo("en-GB");
                    long endOfSupportVersion = -1;

                    int value = 0;
                    if (int.TryParse(this.IronCADApp.ApplicationVersion, NumberStyles.Number, enUS, out value))
                    {
                        // This count is a UTC file time, and it is compared with the value stored
                        // in the registry and written back to it.
                        long currentTicks = DateTime.UtcNow.ToFileTimeUtc();
                        // The key path embeds the parsed version number and the fixed name
                        // "Toolbox", so each host version keeps its own value.
                        string regachtersleutel = string.Format(CultureInfo.CurrentCulture, @"HKEY_CURRENT_USER\SOFTWARE\IronCAD\IRONCAD {0}.0\Applications\{1}", value, "Toolbox");

                        object ended = null;
                        try
                        {
                            // GetValue returns the default when the value name is missing, and
                            // null when the key is missing; both cases, and any exception, lead to
                            // the same constant.
                            ended = Microsoft.Win32.Registry.GetValue(regachtersleutel,
                                                                      "Version",
                                                                      116444736000000000);
                            if(ended == null)
                            {
                                endOfSupportVersion = 116444736000000000;
                            }             
                            else
                            {
                                // The cast succeeds only for a QWORD value, which is a boxed long.
                                // Any other registry kind throws and falls into the general catch
                                // below.
                                endOfSupportVersion = (long)ended;
                            }

                        }
                        catch (System.NullReferenceException)
                        {
                            endOfSupportVersion = 116444736000000000;
                        }
                        catch (Exception)
                        {
                            endOfSupportVersion = 116444736000000000;
                        }

                        // A stored zero is treated the same as a missing value.
                        if (endOfSupportVersion == 0)
                            endOfSupportVersion = 116444736000000000;

                        DateTime current = new DateTime(currentTicks);
                        DateTime registered = new DateTime(endOfSupportVersion);
                        // When the current time is later than the stored value, the current time
                        // is written back as a QWORD. Otherwise the code is set to 1 and the
                        // toolbox stays blocked.
                        if (current > registered)
                        {
                            Microsoft.Win32.Registry.SetValue(regachtersleutel,
                                                              "Version", 
                                                              currentTicks,
                                                              Microsoft.Win32.RegistryValueKind.QWord);

                            // Threshold ticks for host versions 24 and 25. Each is compared with
                            // currentTicks, both as a DateTime and as a raw number.
                            long aanko24 = 133405919990000000;
                            long aanko25 = 133722143990000000;

                            DateTime eind24 = new DateTime(aanko24);
                            DateTime eind25 = new DateTime(aanko25);

                            if (value == 24)
                            {
                                // The notice shows the whole days left, rounded down; 12.7 days
                                // shows 12. Because the test is only "less than 30", the notice
                                // also appears after the threshold has passed, with a negative
                                // count.
                                if ((eind24 - current).TotalDays < 30)
                                {
                                    MessageBox.Show(String.Format(CultureInfo.CurrentCulture, 
                                                                  Resources.EndOfsupport,
                                                                  Math.Floor((eind24 - current).TotalDays)),
                                                                  "Calronia IC Toolbox",
                                                                  MessageBoxButtons.OK,
                                                                  MessageBoxIcon.Exclamation);
                                }
                            }
                            if (value == 25)
                            {
                                if ((eind25 - current).TotalDays < 30)
                                {
                                    MessageBox.Show(String.Format(CultureInfo.CurrentCulture,
                                                                  Resources.EndOfsupport,
                                                                  Math.Floor((eind25 - current).TotalDays)),
                                                                  "Calronia IC Toolbox",
                                                                  MessageBoxButtons.OK,
                                                                  MessageBoxIcon.Exclamation);
                                }
                            }
                            // Resulting codes: below 24 gives 4; 24 after its threshold gives 2;
                            // 25 after its threshold gives 3; above 25 gives 4. Version 24 or 25
                            // before its threshold keeps 0, so the toolbox opens.
                            if (value < 24)
                            {
                                version = 4;
                            }
                            else if (value == 24 && currentTicks > aanko24)
                            {
                                version = 2;
                            }
                            else if (value == 25 && currentTicks > aanko25)
                            {
                                version = 3;
                            }
                            else if (value > 25)
                            {
                                version = 4;
                            }
                        }
                        else
                        {
                            version = 1;
                        }
                    }
                    else
                    {
                        version = 5;
                    }

                    // Any non-zero code is shown to the user, and all three flags are set, which
                    // disables every command until a form's close event clears its own flag. The
                    // return skips the outer catch, so the toolbox flag stays set.
                    if (version > 0)
                    {
                        MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Resources.UnsupportedVersion, version),
                                        "Calronia Paraflex START",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);

                        this.m_ToolboxIsRunning = true;
                        this.m_GenerateIsRunning = true;
                        this.m_OptimizeIsRunning = true;

                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Returns after showing the message, leaving the toolbox flag as the click set
                    // it.
                    MessageBox.Show(ex.Message);

                    return;
                }
                //-----end----------------------------------------------------

                //
                // Get desktop
                //
                System.IntPtr desktop = Custom.NativeMethods.GetDesktopWindow();

                //
                // Get application window
                //
                ICApiIronCAD.IZFrame appWindow = this.IronCADApp.Frame;
                IntPtr window = System.IntPtr.Zero;
                if (appWindow != null)
                    window = (System.IntPtr)appWindow.HWND;

                //
                // Create window for parent of toolbox window
                //
                WindowHandle whnd = (window != System.IntPtr.Zero) ? new WindowHandle(window) :
                                                                     new WindowHandle(desktop);

                // Reached only when the check passed; the toolbox form is then opened like the
                // other forms.
                this.frmIcWoodToolbox = new FormIcWoodToolbox(this.IronCADApp, this.m_CommonConfiguration);
                this.frmIcWoodToolbox.FormClosed += new FormClosedEventHandler(this.UnloadIcWoodToolbox);
                this.frmIcWoodToolbox.ShowInTaskbar = true;
                this.frmIcWoodToolbox.Show(whnd);

            }
            catch (Exception exception)
            {
                // Clears only the toolbox flag and shows both the message and the stack trace.
                this.m_ToolboxIsRunning = false;

                MessageBox.Show(String.Format(CultureInfo.CurrentCulture, "{0}\r\n{1}", exception.Message, exception.StackTrace));
            }
        }

        /// <summary>
        /// FormClosed handlers: closing a form clears its flag, which re-enables the matching
        /// command on the host's next update.
        /// </summary>
        private void UnloadIcWoodToolbox(object sender, FormClosedEventArgs e)
        {
            this.m_ToolboxIsRunning = false;
        }

        private void UnloadIcGenerate(object sender, FormClosedEventArgs e)
        {
            this.m_GenerateIsRunning = false;
        }

        private void UnloadIcOptimize(object sender, FormClosedEventArgs e)
        {
            this.m_OptimizeIsRunning = false;
        }

        /// <summary>
        /// Returns true only when the current input language's culture name is nl-NL, compared in
        /// lower case, and that culture's decimal separator is not a comma; every other case
        /// returns false.
        /// </summary>
        private bool CheckDecimalDelimeter()
        {
            System.Windows.Forms.InputLanguage inputLanguage = InputLanguage.CurrentInputLanguage;

            if (inputLanguage.Culture.Name.ToLower() == "nl-nl" && inputLanguage.Culture.NumberFormat.NumberDecimalSeparator != ",")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
