/*
 * Drives the toolbox window and its utilities against a host scene built in code, and checks the
 * custom properties left on the elements. A window test builds the scene with Scene and opens the
 * form with Open, which shows it, pumps messages so the form's wait timers run, then sets the
 * selection. Controls are driven by invoking their protected On* handlers through Raise, which
 * pumps again. Modal message boxes and lookup dialogs opened during an action are answered by a
 * ToolboxBoxes timer on the same thread. The later tests call the utility classes directly with a
 * configuration from Configuration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IcToolbox;
using IcToolbox.Configuration;
using IcToolbox.Custom;
using IcToolbox.Enumeration;
using IcToolbox.Utilities;
using interop.ICApiIronCAD;
using Xunit;

namespace CalroniaAddin.Tests
{
    /// <summary>Helpers of the toolbox tests: a configuration with the Ardis data files, a scene, the form and its controls.</summary>
    internal static class ToolboxTestSupport
    {
        /// <summary>
        /// The data files are looked up under the test run's base directory, in data/toolbox, so
        /// they must be copied there with the test assembly.
        /// </summary>
        internal static string DataFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "toolbox", name);
        }

        /// <summary>A configuration in a new temp folder, its database of the Ardis kind.</summary>
        internal static CommonConfiguration Configuration(bool paraflex = false, bool switchEdgeband = false)
        {
            // Each configuration gets a new folder, so exports and library files of one test never
            // meet another's.
            string folder = Path.Combine(Path.GetTempPath(), "toolbox-" + Guid.NewGuid().ToString("N"));
            // The library test reads its .dat file from this subfolder of the library directory,
            // which is the same temp folder.
            Directory.CreateDirectory(Path.Combine(folder, "ParaFlex"));
            IcToolboxConfiguration configuration = new IcToolboxConfiguration(new ConfigurationLocation { ConfigurationFolder = folder })
            {
                // The filter statements take the typed text as {0} inside a LIKE pattern. The
                // delays are set to 20 so that the form's timers run out well within one Pump of
                // 200 ms.
                DbApplicationType = DbApplicationType.Ardis,
                DbMaterialFullFileName = DataFile("materials.std"),
                DbEdgebandFullFileName = DataFile("edgebands.edg"),
                DbMaterialFilterStatement = "MaterialsCode like '%{0}%'",
                DbEdgebandFilterStatement = "EdgeCode like '%{0}%'",
                ExportPathCutting = folder,
                ExportPathCnc = folder,
                ExportPathPurchase = folder,
                SelectionDelay = 20,
                RemarksDelay = 20,
                SwitchTabUpdateDelay = 20,
                LogDebugEvents = false,
                SwitchEdgeband = switchEdgeband,
                ParaflexProIntegrationEnabled = paraflex,
                ParaflexMaterialLibraryDirectory = folder,
                ParaflexEdgebandLibraryDirectory = folder,
                ParaflexEdgebandPreviewDelay = 20,
                ParaflexEdgebandTextureUpdateDelay = 20,
            };
            return new CommonConfiguration(configuration, null, null);
        }

        /// <summary>A scene with two panels and a cabinet assembly holding a shelf.</summary>
        internal static HostDoc Scene(HostApp app)
        {
            // Tests rely on these names and sizes: the info text is checked for "716 x 396 x 19",
            // and the switched Side for "560 x 720 x 18".
            HostDoc doc = app.NewScene("Kitchen");
            doc.AddElement(null, "Side", eZElementType.eZElementType_Part).SizeMm = new double[] { 720, 560, 18 };
            doc.AddElement(null, "Door", eZElementType.eZElementType_Part).SizeMm = new double[] { 716, 396, 19 };
            HostElement cabinet = doc.AddElement(null, "Cabinet", eZElementType.eZElementType_Assembly);
            doc.AddElement(cabinet, "Shelf", eZElementType.eZElementType_Part).SizeMm = new double[] { 564, 540, 18 };
            return doc;
        }

        /// <summary>Opens the toolbox on the scene as the add-in does, with these elements selected.</summary>
        internal static FormIcWoodToolbox Open(HostDoc doc, CommonConfiguration configuration, params string[] selected)
        {
            // The form is shown and pumped before the selection is set, so its startup work is
            // done when the selection change arrives; the second pump lets the selection delay run
            // out.
            FormIcWoodToolbox form = new FormIcWoodToolbox(doc.App, configuration);
            form.Show();
            Pump();
            doc.Select(selected.Select(doc.FindByName).ToArray());
            Pump();
            return form;
        }

        /// <summary>Runs the message loop for a while, so that the form's wait timers tick.</summary>
        internal static void Pump(int milliseconds = 200)
        {
            // Wall-clock loop: DoEvents handles the queued messages, timer ticks among them, and
            // the short sleep keeps the loop from spinning.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        internal static T Get<T>(Form form, string name) where T : Control
        {
            // Searches all nested controls; Single fails the test when the name is missing or
            // repeated, and the cast fails on a control of another type.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Raises a control's protected On* method, as the user's action does.</summary>
        internal static void Raise(Control control, string method, EventArgs e)
        {
            // The method is matched on the exact runtime type of e, so the arguments passed must
            // be of the type the handler declares; an unmatched name leaves GetMethod returning
            // null and Invoke failing. The pump afterwards lets delayed work finish before the
            // test asserts.
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
            Pump();
        }

        /// <summary>Clicks a control as the mouse does: a check box toggles, then Click is raised.</summary>
        internal static void Click(Form form, string name)
        {
            Raise(form.Controls.Find(name, true).Single(), "OnClick", EventArgs.Empty);
        }

        internal static void Choose(Form form, string combo, string text)
        {
            ComboBox box = Get<ComboBox>(form, combo);
            // FindStringExact gives -1 for an unknown text, and that index clears the selection
            // instead of failing.
            box.SelectedIndex = box.FindStringExact(text);
            Pump();
        }

        internal static string Prop(HostDoc doc, string element, object name)
        {
            // name is an object so that enum members can be passed; ToString gives the member
            // name, for example Edges.ictb_L1 becomes "ictb_L1".
            return doc.FindByName(element).GetProperty(name.ToString());
        }

        internal static void Filter(Form lookup, string filter)
        {
            TextBox text = Get<TextBox>(lookup, "txtFilter");
            text.Text = filter;
            // A typed Enter character is what applies the filter in the lookup dialog.
            Raise(text, "OnKeyPress", new KeyPressEventArgs('\r'));
        }

        /// <summary>In the lookup dialog: filters with the typed words and double-clicks the row of code.</summary>
        internal static void Pick(Form lookup, string filter, string code)
        {
            Filter(lookup, filter);
            DataGridView grid = Get<DataGridView>(lookup, "dgMaterial");
            // Equals compares the code with the cell's object value, so only a string cell of that
            // exact text matches; First fails when no row does.
            int row = grid.Rows.Cast<DataGridViewRow>().First(r => code.Equals(r.Cells[0].Value)).Index;
            // A left double-click on the first column of that row, given at point 1,1.
            Raise(grid, "OnCellMouseDoubleClick", new DataGridViewCellMouseEventArgs(0, row, 1, 1, new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0)));
        }
    }

    /// <summary>
    /// Answers the message boxes and dialogs that this thread opens, from a Windows Forms timer:
    /// a box is recorded as "caption: text" and closed with the button given; another dialog is
    /// handed to the action.
    /// </summary>
    internal sealed class ToolboxBoxes : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the thread that started it and only while messages are
        /// pumped, which includes the message loop a modal dialog runs while the test is blocked in
        /// it.
        /// </summary>
        private readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer { Interval = 50 };
        internal readonly List<string> Seen = new List<string>();

        internal ToolboxBoxes(string button = "OK", Action<Form> dialog = null)
        {
            this.m_Timer.Tick += (sender, e) =>
            {
                // OpenForms is copied first, since closing a box during the loop would change the
                // collection being enumerated.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // The toolbox form itself is not modal and is skipped, as are forms of other
                    // threads and forms already disposed.
                    if (form.InvokeRequired || !form.Modal || form.IsDisposed)
                    {
                        continue;
                    }
                    // A form with the private msgbox_text field is treated as a message box; any
                    // other modal form is a dialog.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        this.Seen.Add(form.Text + ": " + text.GetValue(form));
                        // The '&' of a mnemonic is dropped before comparing, so "&Yes" matches
                        // "Yes"; a box without the asked button is answered with OK, and First
                        // fails when neither exists.
                        form.Controls.OfType<Button>().First(b => b.Text.Replace("&", string.Empty) == button || b.Text == "OK").PerformClick();
                    }
                    else
                    {
                        // The action is handed the dialog again on each tick for as long as it
                        // stays open; with no action the dialog is left alone.
                        dialog?.Invoke(form);
                    }
                }
            };
            this.m_Timer.Start();
        }

        /// <summary>
        /// After disposal no more ticks run, so a box opened later stays open.
        /// </summary>
        public void Dispose()
        {
            this.m_Timer.Dispose();
        }
    }

    public class ToolboxTests
    {
        [Fact]
        public void OpensFillsTheListsFromTheDrawingAndFollowsTheActiveDocument()
        {
            HostApp app = new HostApp();
            HostDoc doc = ToolboxTestSupport.Scene(app);
            HostElement side = doc.FindByName("Side");
            // Side carries a material and an L1 band, and the nested Shelf a W2 band, so the lists
            // must gather values from parts inside assemblies too.
            side.SetProperty("ictb_Cutting", "True");
            side.SetProperty("ictb_Material", "MDF-WHITE-18");
            side.SetProperty("ictb_L1", "ABS-WHITE-1");
            doc.FindByName("Shelf").SetProperty("ictb_W2", "PVC-BLACK-1");
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration());

            Assert.Equal(new[] { "MDF-WHITE-18" }, ToolboxTestSupport.Get<ComboBox>(form, "cmbMaterial").Items.Cast<object>().Select(i => i.ToString()));
            Assert.Equal(new[] { "ABS-WHITE-1", "PVC-BLACK-1" }, ToolboxTestSupport.Get<ComboBox>(form, "cmbEdgeBandAll").Items.Cast<object>().Select(i => i.ToString()));

            // A new scene becomes the one the form follows; after the pump its lists are rebuilt
            // from that scene alone.
            HostDoc other = app.NewScene("Office");
            other.AddElement(null, "Top", eZElementType.eZElementType_Part).SetProperty("ictb_L2", "ABS-OAK-2");
            ToolboxTestSupport.Pump();
            // The band stored on L2 is expected in the L1 list, so the side lists are not filtered
            // by side.
            Assert.Equal(new[] { "ABS-OAK-2" }, ToolboxTestSupport.Get<ComboBox>(form, "cmbEdgeBandL1").Items.Cast<object>().Select(i => i.ToString()));
            Assert.Empty(ToolboxTestSupport.Get<ComboBox>(form, "cmbMaterial").Items);
            other.Select(other.FindByName("Top"));
            ToolboxTestSupport.Pump();
            // Selecting Top, whose L2 band is set, checks the L2 box.
            Assert.Equal(CheckState.Checked, ToolboxTestSupport.Get<CheckBox>(form, "chkL2").CheckState);
            form.Close();
        }

        [Fact]
        public void ShowsTheSelectionAndRefreshesOnF5()
        {
            HostApp app = new HostApp();
            HostDoc doc = ToolboxTestSupport.Scene(app);
            foreach (string name in new[] { "Side", "Door" })
            {
                doc.FindByName(name).SetProperty("ictb_Cutting", "True");
                doc.FindByName(name).BOMDescription = "MDF-WHITE-18";
            }
            doc.FindByName("Side").SetProperty("ictb_Cnc", "True");
            doc.FindByName("Side").SetProperty("ictb_SwitchLW", "True");
            doc.FindByName("Side").SetProperty("ictb_Rotate180", "True");
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(), "Side", "Door");

            // Cutting is set on both selected parts and shows checked; Cnc is set on Side only and
            // shows indeterminate.
            Assert.Equal(CheckState.Checked, ToolboxTestSupport.Get<CheckBox>(form, "chkCutting").CheckState);
            Assert.Equal(CheckState.Indeterminate, ToolboxTestSupport.Get<CheckBox>(form, "chkCnc").CheckState);
            Assert.Equal(CheckState.Indeterminate, ToolboxTestSupport.Get<CheckBox>(form, "chkSwitchLW").CheckState);
            Assert.True(ToolboxTestSupport.Get<CheckBox>(form, "chkPurchase").Enabled);
            string info = ToolboxTestSupport.Get<TextBox>(form, "txtInfo").Text;
            Assert.Contains("Side [MDF-WHITE-18][1]", info);
            Assert.Contains("716 x 396 x 19", info);

            // A mixed selection leaves nothing behind for the next one.
            doc.Select(doc.FindByName("Door"));
            ToolboxTestSupport.Pump();
            Assert.Equal(CheckState.Unchecked, ToolboxTestSupport.Get<CheckBox>(form, "chkSwitchLW").CheckState);
            Assert.Equal(CheckState.Unchecked, ToolboxTestSupport.Get<CheckBox>(form, "chkRotateCnc180").CheckState);

            // Selecting nothing disables the part controls.
            doc.Select();
            ToolboxTestSupport.Pump();
            Assert.False(ToolboxTestSupport.Get<CheckBox>(form, "chkCutting").Enabled);
            TextBox text = ToolboxTestSupport.Get<TextBox>(form, "txtInfo");
            // Stale text is put in first, so an empty box afterwards shows that the refresh ran.
            text.Text = "stale";
            // 0x100 is the Windows key-down message; it is passed through the control's key
            // processing as a real F5 press would be.
            Message f5 = Message.Create(text.Handle, 0x100, (IntPtr)Keys.F5, IntPtr.Zero);
            object[] key = { f5 };
            typeof(Control).GetMethod("ProcessKeyMessage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(text, key);
            Assert.Equal(string.Empty, text.Text);
            form.Close();
        }

        [Fact]
        public void CuttingWritesTheChosenMaterialAndLaminates()
        {
            HostApp app = new HostApp();
            HostDoc doc = ToolboxTestSupport.Scene(app);
            // Door carries a material, a top laminate and its grain, so the combos list those
            // values when Side is selected.
            doc.FindByName("Door").SetProperty("ictb_Cutting", "True");
            doc.FindByName("Door").SetProperty("ictb_Material", "MDF-WHITE-18");
            doc.FindByName("Door").SetProperty("ictb_MaterialLaminateTop", "OAK-VENEER-19");
            doc.FindByName("Door").SetProperty("ictb_GrainLaminateTop", "1");
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(), "Side");
            ToolboxTestSupport.Choose(form, "cmbMaterial", "MDF-WHITE-18");
            // The laminate box is checked before the top laminate is chosen, and Cutting is
            // clicked last, writing everything to Side.
            ToolboxTestSupport.Click(form, "chkLaminate");
            ToolboxTestSupport.Choose(form, "cmbMaterialLaminateTop", "OAK-VENEER-19");
            ToolboxTestSupport.Click(form, "chkCutting");

            HostElement side = doc.FindByName("Side");
            Assert.Equal("True", side.GetProperty("ictb_Cutting"));
            Assert.Equal("MDF-WHITE-18", side.GetProperty("ictb_Material"));
            // The chosen material is expected in the BOM description and the material name as well
            // as in the custom property.
            Assert.Equal("MDF-WHITE-18", side.BOMDescription);
            Assert.Equal("MDF-WHITE-18", side.MaterialName);
            Assert.Equal("OAK-VENEER-19", side.GetProperty("ictb_MaterialLaminateTop"));
            Assert.Equal("1", side.GetProperty("ictb_GrainLaminateTop"));
            // No bottom laminate was chosen, so no property for it is written.
            Assert.Null(side.GetProperty("ictb_MaterialLaminateBottom"));

            // A second click removes the cutting and material properties, and the BOM description
            // becomes an empty string rather than null.
            ToolboxTestSupport.Click(form, "chkCutting");
            Assert.Null(side.GetProperty("ictb_Cutting"));
            Assert.Null(side.GetProperty("ictb_Material"));
            Assert.Equal(string.Empty, side.BOMDescription);

            // Cutting clicked before the form has seen that the selection is gone writes nothing.
            doc.Select();
            ToolboxTestSupport.Click(form, "chkCutting");
            Assert.Null(side.GetProperty("ictb_Cutting"));
            form.Close();
        }

        [Fact]
        public void TypedMaterialIsAddedWithItsGrain()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration());
            ComboBox material = ToolboxTestSupport.Get<ComboBox>(form, "cmbMaterial");
            // The text matches no item in the list; opening the drop-down is what adds it.
            material.Text = "PLY-12";
            // The grain question is answered Yes, which is expected to store grain "1".
            using (ToolboxBoxes boxes = new ToolboxBoxes("Yes"))
            {
                ToolboxTestSupport.Raise(material, "OnDropDown", EventArgs.Empty);
                Assert.Equal(new[] { "Select grain: Material PLY-12 has a grain direction. Does the grain run along the length?" }, boxes.Seen);
            }
            MaterialItem item = (MaterialItem)material.SelectedItem;
            Assert.Equal("PLY-12", item.Material);
            Assert.Equal("1", item.Grain);
            // The added material also becomes a choice for the document-wide replacement.
            Assert.Contains(item, ToolboxTestSupport.Get<ComboBox>(form, "cmbMaterialNew").Items.Cast<object>());
            form.Close();
        }

        [Fact]
        public void MaterialIsPickedFromTheDatabase()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(), "Side");
            // The browse click opens the lookup modally and returns only once the dialog action
            // has picked the row and closed it.
            using (new ToolboxBoxes(dialog: lookup => ToolboxTestSupport.Pick(lookup, "OAK VENEER", "OAK-VENEER-19")))
            {
                ToolboxTestSupport.Click(form, "btnBrowseDbMaterial");
            }
            MaterialItem item = (MaterialItem)ToolboxTestSupport.Get<ComboBox>(form, "cmbMaterial").Items.Cast<object>().Single();
            Assert.Equal("OAK-VENEER-19", item.Material);
            // The grain comes from the data file, where this material carries 1.
            Assert.Equal("1", item.Grain);
            // The picked material is offered for the bottom laminate too.
            Assert.Equal(1, ToolboxTestSupport.Get<ComboBox>(form, "cmbMaterialLaminateBottom").Items.Count);
            form.Close();
        }

        [Fact]
        public void EdgeBandsAreWrittenOnAllSidesAndEachSide()
        {
            HostApp app = new HostApp();
            HostDoc doc = ToolboxTestSupport.Scene(app);
            doc.FindByName("Door").SetProperty("ictb_L1", "ABS-WHITE-1");
            doc.FindByName("Door").SetProperty("ictb_L2", "PVC-BLACK-1");
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(), "Side");
            ToolboxTestSupport.Choose(form, "cmbEdgeBandAll", "ABS-WHITE-1");
            // Checking All writes the chosen band to the four sides of the selected part.
            ToolboxTestSupport.Click(form, "chkAll");
            foreach (Edges edge in new[] { Edges.ictb_L1, Edges.ictb_L2, Edges.ictb_W1, Edges.ictb_W2 })
            {
                Assert.Equal("ABS-WHITE-1", ToolboxTestSupport.Prop(doc, "Side", edge));
            }

            // W2 is clicked twice and L2 once. Expected end: L2 cleared, W2 holding the band just
            // chosen for it, L1 and W1 unchanged, and All unchecked because the sides now differ.
            ToolboxTestSupport.Choose(form, "cmbEdgeBandW2", "PVC-BLACK-1");
            ToolboxTestSupport.Click(form, "chkW2");
            ToolboxTestSupport.Click(form, "chkW2");
            ToolboxTestSupport.Click(form, "chkL2");
            Assert.Equal("ABS-WHITE-1", ToolboxTestSupport.Prop(doc, "Side", Edges.ictb_L1));
            Assert.Null(ToolboxTestSupport.Prop(doc, "Side", Edges.ictb_L2));
            Assert.Equal("ABS-WHITE-1", ToolboxTestSupport.Prop(doc, "Side", Edges.ictb_W1));
            Assert.Equal("PVC-BLACK-1", ToolboxTestSupport.Prop(doc, "Side", Edges.ictb_W2));
            Assert.False(ToolboxTestSupport.Get<CheckBox>(form, "chkAll").Checked);
            form.Close();
        }

        [Fact]
        public void TypedEdgeBandIsAdded()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration());
            ComboBox all = ToolboxTestSupport.Get<ComboBox>(form, "cmbEdgeBandAll");
            all.Text = "TAPE-22";
            // No message box is expected here; the typed band is selected in All and also in the
            // W1 combo.
            ToolboxTestSupport.Raise(all, "OnDropDown", EventArgs.Empty);
            Assert.Equal("TAPE-22", all.SelectedItem.ToString());
            Assert.Equal("TAPE-22", ToolboxTestSupport.Get<ComboBox>(form, "cmbEdgeBandW1").SelectedItem.ToString());
            form.Close();
        }

        [Fact]
        public void EdgeBandIsPickedFromTheDatabase()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(), "Side");
            using (new ToolboxBoxes(dialog: lookup => ToolboxTestSupport.Pick(lookup, "OAK", "ABS-OAK-2")))
            {
                ToolboxTestSupport.Click(form, "btnBrowseDbEdgeband");
            }
            Assert.Equal("ABS-OAK-2", ToolboxTestSupport.Get<ComboBox>(form, "cmbEdgeBandAll").SelectedItem.ToString());
            // The picked band also becomes one choice in the replacement list.
            Assert.Equal(1, ToolboxTestSupport.Get<ComboBox>(form, "cmbEdgeBandNew").Items.Count);
            ToolboxTestSupport.Click(form, "chkAll");
            Assert.Equal("ABS-OAK-2", ToolboxTestSupport.Prop(doc, "Side", Edges.ictb_W1));
            form.Close();
        }

        [Fact]
        public void HoveringASideHighlightsItsBorderWithParaFlex()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            HostElement side = doc.FindByName("Side");
            // The panel type marks Side as a panel of the library integration, which is switched
            // on in the configuration.
            side.SetProperty("OKE_TYPE", "OIKEMA_PANEL");
            side.SetProperty("ictb_L1", "ABS-WHITE-1");
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(paraflex: true), "Side");
            CheckBox w1 = ToolboxTestSupport.Get<CheckBox>(form, "chkW1");
            Assert.True(w1.Enabled);
            // Hovering the W1 box sets the side's border highlight to "1" and leaving it sets "0".
            ToolboxTestSupport.Raise(w1, "OnMouseHover", EventArgs.Empty);
            Assert.Equal("1", side.GetProperty("OKE_HIGHLIGHT_BORDER"));
            ToolboxTestSupport.Raise(w1, "OnMouseLeave", EventArgs.Empty);
            Assert.Equal("0", side.GetProperty("OKE_HIGHLIGHT_BORDER"));
            form.Close();
        }

        [Fact]
        public void SwitchesLengthAndWidthAndTurnsTheEdgeBands()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            HostElement side = doc.FindByName("Side");
            side.SetProperty("ictb_Cutting", "True");
            side.SetProperty("ictb_L1", "ABS-WHITE-1");
            side.SetProperty("ictb_W1", "ABS-OAK-2");
            // With switchEdgeband on, switching length and width also moves the bands.
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(switchEdgeband: true), "Side");
            ToolboxTestSupport.Click(form, "chkSwitchLW");
            Assert.Equal("True", side.GetProperty("ictb_SwitchLW"));
            // The bands turn with the panel: L1's band moves to W1, W1's moves to L2, and L1 is
            // left empty.
            Assert.Null(side.GetProperty("ictb_L1"));
            Assert.Equal("ABS-WHITE-1", side.GetProperty("ictb_W1"));
            Assert.Equal("ABS-OAK-2", side.GetProperty("ictb_L2"));
            // The info text shows the switched size, 560 x 720, marked with an asterisk.
            Assert.Contains("560 x 720 x 18*", ToolboxTestSupport.Get<TextBox>(form, "txtInfo").Text);
            ToolboxTestSupport.Click(form, "chkSwitchLW");
            // Unchecking removes the flag instead of writing "False".
            Assert.Null(side.GetProperty("ictb_SwitchLW"));
            form.Close();
        }

        [Fact]
        public void CncMarksThePartAndItsCutOuts()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            HostElement cabinet = doc.FindByName("Cabinet");
            cabinet.SetProperty("OKE_TYPE", "OIKEMA_PANEL");
            cabinet.SetProperty("ictb_Purchase", "True");
            HostElement hole = doc.AddElement(cabinet, "Hole", eZElementType.eZElementType_Feature);
            // The subtractive feature stands for a cut-out inside the panel assembly.
            hole.OperationType = eZOperationType.zSub;
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(), "Cabinet");
            // Marking Cnc is expected to clear Purchase and to prefix the cut-out's name with
            // "OKENOT "; unmarking restores the old name.
            ToolboxTestSupport.Click(form, "chkCnc");
            Assert.Equal("True", cabinet.GetProperty("ictb_Cnc"));
            Assert.Null(cabinet.GetProperty("ictb_Purchase"));
            Assert.Equal("OKENOT Hole", hole.Name);
            Assert.True(ToolboxTestSupport.Get<CheckBox>(form, "chkRotateCnc180").Enabled);
            ToolboxTestSupport.Click(form, "chkCnc");
            Assert.Null(cabinet.GetProperty("ictb_Cnc"));
            Assert.Equal("Hole", hole.Name);
            form.Close();
        }

        [Fact]
        public void RotatesACncPart()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            doc.FindByName("Side").SetProperty("ictb_Cnc", "True");
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(), "Side");
            ToolboxTestSupport.Click(form, "chkRotateCnc180");
            Assert.Equal("True", ToolboxTestSupport.Prop(doc, "Side", Processes.ictb_Rotate180));
            // The info text marks a rotated CNC part with [*180*] after its Cnc value.
            Assert.Contains("Cnc:\tTrue [*180*]", ToolboxTestSupport.Get<TextBox>(form, "txtInfo").Text);
            form.Close();
        }

        [Fact]
        public void PurchaseClearsTheProductionSteps()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            HostElement side = doc.FindByName("Side");
            side.SetProperty("ictb_Cutting", "True");
            side.SetProperty("ictb_Cnc", "True");
            side.SetProperty("ictb_SwitchLW", "True");
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(), "Side");
            // Purchase is expected to clear cutting, CNC and the length-width switch, and to
            // uncheck the Cutting box.
            ToolboxTestSupport.Click(form, "chkPurchase");
            Assert.Equal("True", side.GetProperty("ictb_Purchase"));
            Assert.Null(side.GetProperty("ictb_Cutting"));
            Assert.Null(side.GetProperty("ictb_Cnc"));
            Assert.Null(side.GetProperty("ictb_SwitchLW"));
            Assert.False(ToolboxTestSupport.Get<CheckBox>(form, "chkCutting").Checked);
            form.Close();
        }

        [Fact]
        public void RemarksAreWrittenAfterTyping()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(), "Side", "Door");
            foreach (string box in new[] { "txtRemarks1", "txtRemarks2" })
            {
                TextBox text = ToolboxTestSupport.Get<TextBox>(form, box);
                text.Text = box == "txtRemarks1" ? "grain matched" : "glue edges";
                // A key-up in each box starts the remarks delay; Raise pumps past it, and both
                // selected parts get the text, of which one each is checked.
                ToolboxTestSupport.Raise(text, "OnKeyUp", new KeyEventArgs(Keys.S));
            }
            Assert.Equal("grain matched", ToolboxTestSupport.Prop(doc, "Door", Processes.ictb_CuttingRemarks));
            Assert.Equal("glue edges", ToolboxTestSupport.Prop(doc, "Side", Processes.ictb_EdgingRemarks));
            form.Close();
        }

        [Fact]
        public void ProductLabelMarksTheAssemblyAlone()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            // The nested Shelf already carries a label, which marking the assembly must remove.
            doc.FindByName("Shelf").SetProperty("ictb_ProductLabel", "True");
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(), "Cabinet");
            ToolboxTestSupport.Click(form, "chkProductLabel");
            Assert.Equal("True", ToolboxTestSupport.Prop(doc, "Cabinet", Processes.ictb_ProductLabel));
            Assert.Null(ToolboxTestSupport.Prop(doc, "Shelf", Processes.ictb_ProductLabel));
            // The label text is expected as the assembly name in capitals.
            Assert.Equal("CABINET", ToolboxTestSupport.Get<TextBox>(form, "txtProductLabel").Text);
            ToolboxTestSupport.Click(form, "chkProductLabel");
            Assert.Null(ToolboxTestSupport.Prop(doc, "Cabinet", Processes.ictb_ProductLabel));
            form.Close();
        }

        [Fact]
        public void SawTemplateIsWrittenOnTheAssembly()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(), "Cabinet");
            Assert.True(ToolboxTestSupport.Get<CheckBox>(form, "chkSawTemplate").Enabled);
            ToolboxTestSupport.Click(form, "chkSawTemplate");
            // The template is checked right after setting the text with no pump, so it is written
            // as the text changes.
            ToolboxTestSupport.Get<TextBox>(form, "txtSawTemplate").Text = "T12";
            Assert.Equal("T12", ToolboxTestSupport.Prop(doc, "Cabinet", Processes.ictb_SawTemplate));
            ToolboxTestSupport.Click(form, "chkSawTemplate");
            Assert.Null(ToolboxTestSupport.Prop(doc, "Cabinet", Processes.ictb_SawTemplate));
            doc.Select(doc.FindByName("Side"));
            ToolboxTestSupport.Pump();
            // The saw template applies to assemblies only and is disabled for a single part.
            Assert.False(ToolboxTestSupport.Get<CheckBox>(form, "chkSawTemplate").Enabled);
            form.Close();
        }

        [Fact]
        public void ReplacesAnEdgeBandInTheWholeDocument()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            doc.FindByName("Side").SetProperty("ictb_L1", "ABS-WHITE-1");
            doc.FindByName("Side").SetProperty("ictb_W1", "PVC-BLACK-1");
            doc.FindByName("Shelf").SetProperty("ictb_W2", "ABS-WHITE-1");
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration());
            ToolboxTestSupport.Choose(form, "cmbEdgeBandOriginal", "ABS-WHITE-1");
            ToolboxTestSupport.Choose(form, "cmbEdgeBandNew", "PVC-BLACK-1");
            // In a drawing document the replacement is expected to do nothing and show no box.
            doc.Type = eZDocType.eZDocType_DrawingDoc;
            using (ToolboxBoxes boxes = new ToolboxBoxes())
            {
                ToolboxTestSupport.Click(form, "btnReplaceEdgeBand");
                Assert.Empty(boxes.Seen);
            }
            Assert.Equal("ABS-WHITE-1", ToolboxTestSupport.Prop(doc, "Side", Edges.ictb_L1));
            doc.Type = eZDocType.eZDocType_SceneDoc;
            using (ToolboxBoxes boxes = new ToolboxBoxes())
            {
                // In a scene it is replaced in every element, the nested Shelf included, and a
                // single confirmation box is expected.
                ToolboxTestSupport.Click(form, "btnReplaceEdgeBand");
                Assert.Equal(new[] { "Replace edgeband: Edgeband ABS-WHITE-1 replaced by PVC-BLACK-1" }, boxes.Seen);
            }
            Assert.Equal("PVC-BLACK-1", ToolboxTestSupport.Prop(doc, "Side", Edges.ictb_L1));
            Assert.Equal("PVC-BLACK-1", ToolboxTestSupport.Prop(doc, "Shelf", Edges.ictb_W2));
            form.Close();
        }

        [Fact]
        public void ReplacesAMaterialInTheWholeDocument()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            foreach (string name in new[] { "Side", "Shelf", "Door" })
            {
                doc.FindByName(name).SetProperty("ictb_Cutting", "True");
                doc.FindByName(name).SetProperty("ictb_Material", name == "Door" ? "OAK-SOLID-26" : "MDF-WHITE-18");
                doc.FindByName(name).BOMDescription = name == "Door" ? "OAK-SOLID-26" : "MDF-WHITE-18";
            }
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration());
            ToolboxTestSupport.Choose(form, "cmbMaterialOriginal", "MDF-WHITE-18");
            ToolboxTestSupport.Choose(form, "cmbMaterialNew", "OAK-SOLID-26");
            // As with edge bands, a drawing document is left as it is and shows no message.
            doc.Type = eZDocType.eZDocType_DrawingDoc;
            using (ToolboxBoxes boxes = new ToolboxBoxes())
            {
                ToolboxTestSupport.Click(form, "btnReplaceMaterial");
                Assert.Empty(boxes.Seen);
            }
            Assert.Equal("MDF-WHITE-18", ToolboxTestSupport.Prop(doc, "Side", Material.ictb_Material));
            doc.Type = eZDocType.eZDocType_SceneDoc;
            using (ToolboxBoxes boxes = new ToolboxBoxes())
            {
                ToolboxTestSupport.Click(form, "btnReplaceMaterial");
                Assert.Equal(new[] { "Replace material: Material MDF-WHITE-18 replaced by OAK-SOLID-26" }, boxes.Seen);
            }
            // Side and Shelf had the replaced material and now carry the new one in the property
            // and BOM description; Door keeps its own.
            foreach (string name in new[] { "Side", "Shelf" })
            {
                Assert.Equal("OAK-SOLID-26", ToolboxTestSupport.Prop(doc, name, Material.ictb_Material));
                Assert.Equal("OAK-SOLID-26", doc.FindByName(name).BOMDescription);
            }
            form.Close();
        }

        [Fact]
        public void RegisterButtonRefreshesTheSelection()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(), "Side");
            // The property is set after the form read the selection, so the CNC box still shows
            // the old state.
            doc.FindByName("Side").SetProperty("ictb_Cnc", "True");
            Assert.False(ToolboxTestSupport.Get<CheckBox>(form, "chkCnc").Checked);
            // A capture change on the register button is what makes the form read the selection
            // again.
            ToolboxTestSupport.Raise(ToolboxTestSupport.Get<Button>(form, "btnRegisterForEvents"), "OnMouseCaptureChanged", EventArgs.Empty);
            Assert.True(ToolboxTestSupport.Get<CheckBox>(form, "chkCnc").Checked);
            form.Close();
        }

        [Fact]
        public void ClosingLeavesNoHandlersBehind()
        {
            HostApp app = new HostApp();
            HostDoc doc = ToolboxTestSupport.Scene(app);
            doc.FindByName("Side").SetProperty("ictb_L1", "ABS-WHITE-1");
            FormIcWoodToolbox first = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(paraflex: true));
            // OK closes the first form, and that form is disposed.
            ToolboxTestSupport.Click(first, "btnOK");
            Assert.True(first.IsDisposed);
            FormIcWoodToolbox second = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(paraflex: true), "Side");
            // The second form must still react to hover, so closing the first did not disconnect
            // the document events it needs.
            ToolboxTestSupport.Raise(ToolboxTestSupport.Get<CheckBox>(second, "chkW1"), "OnMouseHover", EventArgs.Empty);
            Assert.Equal("1", doc.FindByName("Side").GetProperty("OKE_HIGHLIGHT_BORDER"));

            // The form's wait timers are static: none may still call the closed form (Mono keeps a Tick field).
            foreach (FieldInfo field in typeof(FormIcWoodToolbox).GetFields(BindingFlags.NonPublic | BindingFlags.Static).Where(f => f.FieldType == typeof(System.Windows.Forms.Timer)))
            {
                // Tick is read from each static timer's private field, and the closed form must
                // not be the target of any of its handlers.
                Delegate tick = (Delegate)typeof(System.Windows.Forms.Timer).GetField("Tick", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(field.GetValue(null));
                Assert.DoesNotContain(first, tick.GetInvocationList().Select(d => d.Target));
            }
            second.Close();
        }

        [Fact]
        public void LookupListsFiltersAndPicksARow()
        {
            FormIcDbLookup lookup = new FormIcDbLookup(DbApplicationType.Ardis, ToolboxTestSupport.DataFile("edgebands.edg"), ArdisDataFile.Edgeband, "EdgeCode like '%{0}%'");
            lookup.Show();
            ToolboxTestSupport.Pump();
            DataGridView grid = ToolboxTestSupport.Get<DataGridView>(lookup, "dgMaterial");
            // Rows appear in the order of the data file.
            Assert.Equal(new[] { "ABS-WHITE-1", "ABS-OAK-2", "PVC-BLACK-1" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            // With "ABS*1" only ABS-WHITE-1 is expected; ABS-OAK-2 ends in 2.
            ToolboxTestSupport.Filter(lookup, "ABS*1");
            Assert.Equal(1, grid.Rows.Count);
            using (ToolboxBoxes boxes = new ToolboxBoxes())
            {
                // A filter containing a quote shows one message box and leaves the previous rows
                // in place.
                ToolboxTestSupport.Filter(lookup, "O'AK");
                Assert.Single(boxes.Seen);
            }
            Assert.Equal(1, grid.Rows.Count);
            // The double-click closes the lookup with OK and stores the code with its column name.
            ToolboxTestSupport.Pick(lookup, "ABS%1", "ABS-WHITE-1");
            Assert.Equal(DialogResult.OK, lookup.DialogResult);
            Assert.Equal(new[] { "ABS-WHITE-1", "EdgeCode" }, lookup.m_DbValue1);
            Assert.Null(lookup.m_DbValue2[0]);
        }

        [Fact]
        public void CustomParametersAreWrittenOnceAndClearedByAnEmptyValue()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            HostElement side = doc.FindByName("Side");
            // An element without the parameter gives an empty string, not null.
            Assert.Equal(string.Empty, Utility.GetCustomParameter(side, "ictb_L1"));
            Utility.SetCustomParameter(side, "ictb_L1", "ABS-WHITE-1");
            Utility.SetCustomParameter(side, "ictb_L1", "ABS-OAK-2");
            // Setting the same name twice keeps a single property holding the last value.
            Assert.Equal(new[] { "ictb_L1=ABS-OAK-2" }, side.Properties.Select(p => p.Key + "=" + p.Value));
            Assert.Equal("ABS-OAK-2", Utility.GetCustomParameter(side, "ictb_L1"));
            // A null value removes the property altogether.
            Utility.SetCustomParameter(side, "ictb_L1", null);
            Assert.Empty(side.Properties);
            // The cast picks the IZElement overload; a null element gives ArgumentException when
            // setting and ArgumentNullException when reading.
            Assert.Throws<ArgumentException>(() => Utility.SetCustomParameter((IZElement)null, "ictb_L1", "x"));
            Assert.Throws<ArgumentNullException>(() => Utility.GetCustomParameter(null, "ictb_L1"));
        }

        [Fact]
        public void SelectedElementListTakesPartsAndAssembliesIsEmptyForFacesOrNull()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            HostElement cabinet = doc.FindByName("Cabinet");
            // An empty selection, or one holding only a feature, gives null.
            Assert.Null(Utility.GetSelectedElementList(doc, false, true, null));
            doc.Select(doc.AddElement(cabinet, "Groove", eZElementType.eZElementType_Feature));
            Assert.Null(Utility.GetSelectedElementList(doc, false, true, null));
            doc.Select(doc.FindByName("Side"), cabinet);
            // Parts and assemblies come in selection order; with false as the third argument the
            // assembly's children follow it as well.
            Assert.Equal(new[] { "Side", "Cabinet" }, Utility.GetSelectedElementList(doc, false, true, null).Select(e => e.Name));
            Assert.Equal(new[] { "Side", "Cabinet", "Shelf" }, Utility.GetSelectedElementList(doc, false, false, null).Select(e => e.Name));
            doc.SelectFace(doc.FindByName("Door"));
            // A face selection gives an empty list rather than null.
            Assert.Empty(Utility.GetSelectedElementList(doc, false, true, null));
        }

        [Fact]
        public void ArdisFilesGiveOneRowPerSection()
        {
            DataTable edges = Utility.ConvertArdisFileToDataTable(ToolboxTestSupport.DataFile("edgebands.edg"), ArdisDataFile.Edgeband);
            // The band file gives a single code column, one row per entry.
            Assert.Equal(new[] { "EdgeCode" }, edges.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { "ABS-WHITE-1", "ABS-OAK-2", "PVC-BLACK-1" }, edges.Rows.Cast<DataRow>().Select(r => r[0]));
            DataTable materials = Utility.ConvertArdisFileToDataTable(ToolboxTestSupport.DataFile("materials.std"), ArdisDataFile.Material);
            // Material rows carry the code first and the grain second.
            Assert.Equal(new[] { "MDF-WHITE-18|0", "OAK-VENEER-19|1", "OAK-SOLID-26|1" }, materials.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1]));
        }

        [Fact]
        public void ItemsParseTheirTextureAndEdgeOverlength()
        {
            // Colour textures need the leading '=' and the trailing ':'; the semicolons become
            // commas, and without the trailing colon the result is empty.
            Assert.Equal("255,128,0", new MaterialItem("OAK", string.Empty, "1", 18, null, "=255;128;0:", MaterialType.SheetWood).TextureRGB);
            Assert.Equal(string.Empty, new MaterialItem("OAK", string.Empty, "1", 18, null, "=255;128;0", MaterialType.SheetWood).TextureRGB);
            // Image textures also need the trailing ':'; the inner ':' becomes the extension dot,
            // and plain "oak.jpg" gives an empty image.
            Assert.Equal("oak.jpg", new MaterialItem("OAK", string.Empty, "1", 18, null, "oak:jpg:", MaterialType.SheetWood).TextureImage);
            Assert.Equal(string.Empty, new MaterialItem("OAK", string.Empty, "1", 18, null, "oak.jpg", MaterialType.SheetWood).TextureImage);
            // 1.2 equals 2 minus 0.8, the two values passed before the last.
            Assert.Equal(1.2m, new EdgeBandItem("ABS", string.Empty, 0, 0.8m, 2m, 0).Overlength);
        }

        [Fact]
        public void OldSettingsFileIsReadAndKeptInStepWithTheFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N") + ".xml");
            // An older settings file with a namespace and an XML comment must still be read.
            File.WriteAllText(file, "<?xml version=\"1.0\"?>\n<settings xmlns=\"urn:settings-schema\">\n  <!-- older toolbox -->\n  <setting name=\"dbApplication\">ardis</setting>\n</settings>\n");
            XMLSettingsLoader settings = new XMLSettingsLoader(file);
            Assert.Equal("ardis", settings.Fetch("dbApplication"));
            settings.Save("dbApplication", "converted");
            Assert.Equal("converted", settings.Fetch("dbApplication"));
            // Add on an existing key and on a new one; the file read again must equal the settings
            // held in memory, so each change reaches the file.
            settings.Add("dbApplication", "cuterite");
            settings.Add("OutputFolder", "/tmp/cut");
            Assert.Equal(new XMLSettingsLoader(file).XmlSettings, settings.XmlSettings);
        }

        [Fact]
        public void SceneAnalyzerProcessIdsAreFoundInAnyOfTheFiveSlots()
        {
            HostDoc doc = new HostApp().NewScene("Analyzed");
            // Properties are given as space-separated name=value pairs, so a value may not contain
            // a space or '='.
            Func<HostElement, string, double, string, HostElement> add = (parent, name, thickness, properties) =>
            {
                HostElement element = doc.AddElement(parent, name, eZElementType.eZElementType_Part);
                element.SizeMm = new[] { 600, 400, thickness };
                foreach (string property in properties.Split(' '))
                {
                    element.SetProperty(property.Split('=')[0], property.Split('=')[1]);
                }
                return element;
            };
            add(null, "Panel", 18, "CalroniaProcessId1=3 CalroniaProcessId2=4 NameShort=PLY");
            add(null, "Board", 18, "CalroniaProcessId3=7 NameShort=MDF");
            HostElement cabinet = doc.AddElement(null, "Cabinet", eZElementType.eZElementType_Assembly);
            HostElement back = add(cabinet, "Back", 3, "CalroniaProcessId2=3 CalroniaProcessId4=7 CalroniaProcessId5=8 NameShort=HDF EdgeBandingLength1=12");
            add(cabinet, "Shelf", 18, "CalroniaProcessId1=3 CalroniaProcessId2=4 NameShort=OSB EdgeBandingWidth1=14");
            add(cabinet, "Plinth", 16, "CalroniaProcessId3=8 EdgeBandingLength2=16");
            CommonConfiguration configuration = ToolboxTestSupport.Configuration();
            // Process id 7 marks a material, 8 an edge band and 9 CNC.
            configuration.IcToolboxConfiguration.SaMaterialProcessId = 7;
            configuration.IcToolboxConfiguration.SaEdgeBandProcessId = 8;
            configuration.IcToolboxConfiguration.SaCncProcessId = 9;

            List<MaterialItem> materials = Utility.GetUsedMaterialList(doc, configuration, new OKEQuery.OKEQuery());
            // Only parts with 7 in any slot give a material: Board (slot 3) and Back (slot 4).
            // Panel and Shelf carry 3 and 4 only.
            Assert.Equal(new[] { "MDF 18", "HDF 3" }, materials.Select(m => m.Material + " " + m.Thickness));
            Assert.Equal(new[] { "Back", "Board" }, doc.AllElements().Where(e => e.GetProperty("ictb_Cutting") != null).Select(e => e.Name).OrderBy(n => n));
            // No part carries 9, so CNC is never set.
            Assert.Null(back.GetProperty("ictb_Cnc"));
            // Parts with 8 in any slot give a band, named by the value of their banding length
            // property: Back gives 12 and Plinth 16, while Shelf's width value 14 is not listed.
            Assert.Equal(new[] { "Id:12", "Id:16" }, Utility.GetUsedEdgeBandList(doc, configuration, new OKEQuery.OKEQuery()).Select(e => e.EdgeBand));
        }

        [Fact]
        public void ParaFlexLibraryFileTakesTheCleanedNameAndThePanelThickness()
        {
            CommonConfiguration configuration = ToolboxTestSupport.Configuration(paraflex: true);
            HostElement door = ToolboxTestSupport.Scene(new HostApp()).FindByName("Door");
            door.SetProperty("OKE_TYPE", "OIKEMA_PANEL");
            // The name has a slash and a space, and the thickness is 0, so the panel's thickness
            // of 19 must be taken.
            MaterialItem item = new MaterialItem("MD/F white", string.Empty, "0", 0, null, string.Empty, MaterialType.SheetWood);
            using (ToolboxBoxes boxes = new ToolboxBoxes())
            {
                OKEUtility.UpdateParaflexMaterial(new OKEQuery.OKEQuery(), configuration, door, item, null, false);
                Assert.Empty(boxes.Seen);
            }
            Assert.Equal(19, item.Thickness);
            string[] lines = File.ReadAllLines(Path.Combine(configuration.IcToolboxConfiguration.ParaflexMaterialLibraryDirectory, "ParaFlex", "MD-F.dat"));
            // The library file is named after the text before the space with '/' turned into '-',
            // and the line after [S] is expected to read 18.0 and 19.0.
            Assert.Equal("18.0; 19.0", lines[Array.IndexOf(lines, "[S]") + 1]);
            // The panel property keeps the whole name with the space dropped.
            Assert.Equal("MD-Fwhite", door.GetProperty("OKE_PANEL_MATERIAL"));
        }

        [Fact]
        public void ApplyEdgeUnsuppressesTheCutOutsItTaggedOnAnEarlierCall()
        {
            HostDoc doc = new HostApp().NewScene("Panels");
            HostElement panel = doc.AddElement(null, "Panel", eZElementType.ZComponent);
            HostElement cut = doc.AddElement(panel, "Cut", eZElementType.eZElementType_Feature);
            cut.OperationType = eZOperationType.zCutWithBody;
            // One entry per side; only the first side gets a band.
            List<ParaFlexEdgeband> edges = new List<ParaFlexEdgeband> { new ParaFlexEdgeband("ParaFlex", "ABS", "ABS-WHITE-1", string.Empty, 100, 1m), null, null, null };
            for (int call = 0; call < 2; call++)
            {
                // Two calls, so a second call must neither add the prefix twice nor leave the
                // cut-out inactive.
                OKELibraryUtility.ApplyEdge(new OKEQuery.OKEQuery(), panel, edges);
                Assert.Equal("OKENOT Cut", cut.Name);
                Assert.False(cut.GetStateStatus(eZElementState.IZStateInactive));
            }
            Assert.Equal("ABS-WHITE-1", panel.GetProperty("OKE_BORDER1_NAME"));
        }

        [Fact]
        public void ElementCountCountsInsideAProductWithoutAConfiguration()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            HostElement drawer = doc.AddElement(doc.FindByName("Cabinet"), "Drawer", eZElementType.eZElementType_Assembly);
            drawer.SetProperty("ictb_CalroniaProduct", "True");
            doc.AddElement(drawer, "Front", eZElementType.eZElementType_Part);
            // The drawer assembly is marked as a product and nested in the cabinet, and no
            // configuration is passed.
            Assert.Equal(3, Utility.ElementCount(doc));
        }

        [Fact]
        public void LaminateBoxShowsWhatSeveralSelectedPanelsShare()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            doc.FindByName("Side").SetProperty("ictb_Cutting", "True");
            doc.FindByName("Side").SetProperty("ictb_Material", "MDF-WHITE-18");
            doc.FindByName("Shelf").SetProperty("ictb_Cutting", "True");
            doc.FindByName("Shelf").SetProperty("ictb_MaterialLaminateTop", "OAK-VENEER-19");
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(), "Side", "Door");
            CheckBox laminate = ToolboxTestSupport.Get<CheckBox>(form, "chkLaminate");
            ComboBox top = ToolboxTestSupport.Get<ComboBox>(form, "cmbMaterialLaminateTop");
            // Side has no laminate and Door none at all, so the laminate box is unchecked.
            Assert.Equal(CheckState.Unchecked, laminate.CheckState);

            doc.Select(doc.FindByName("Shelf"));
            ToolboxTestSupport.Pump();
            Assert.Equal("OAK-VENEER-19", top.SelectedItem.ToString());
            foreach (string name in new[] { "Side", "Door" })
            {
                doc.FindByName(name).SetProperty("ictb_MaterialLaminateTop", "MDF-WHITE-18");
            }
            // Both selected parts now share one top laminate, so the box is checked and that
            // laminate shown and enabled.
            doc.Select(doc.FindByName("Side"), doc.FindByName("Door"));
            ToolboxTestSupport.Pump();
            Assert.Equal(CheckState.Checked, laminate.CheckState);
            Assert.Equal("MDF-WHITE-18", top.SelectedItem.ToString());
            Assert.True(top.Enabled);
            form.Close();
        }

        [Fact]
        public void EdgeBandsWithParaFlexPushOnlyTheElementsOwnMaterial()
        {
            HostDoc doc = ToolboxTestSupport.Scene(new HostApp());
            foreach (string name in new[] { "Side", "Door" })
            {
                doc.FindByName(name).SetProperty("OKE_TYPE", "OIKEMA_SIDE");
            }
            doc.FindByName("Side").SetProperty("ictb_Cutting", "True");
            doc.FindByName("Side").SetProperty("ictb_Material", "MDF-WHITE-18");
            doc.FindByName("Side").SetProperty("ictb_L1", "ABS-WHITE-1");
            FormIcWoodToolbox form = ToolboxTestSupport.Open(doc, ToolboxTestSupport.Configuration(paraflex: true), "Side", "Door");
            ToolboxTestSupport.Choose(form, "cmbEdgeBandAll", "ABS-WHITE-1");
            // All writes the band to both panels, Door's W2 among them.
            ToolboxTestSupport.Click(form, "chkAll");
            Assert.Equal("ABS-WHITE-1", ToolboxTestSupport.Prop(doc, "Door", Edges.ictb_W2));
            Assert.Contains("MDF-WHITE-18", ToolboxTestSupport.Prop(doc, "Side", "OKE_PANEL_MATERIAL"));
            // Door has no material, so no panel material is pushed to it; Side's material is.
            Assert.Null(ToolboxTestSupport.Prop(doc, "Door", "OKE_PANEL_MATERIAL"));
            form.Close();
        }

        [Fact]
        public void FollowsTheFirstDocumentWithDebugLogging()
        {
            HostApp app = new HostApp();
            CommonConfiguration configuration = ToolboxTestSupport.Configuration();
            configuration.IcToolboxConfiguration.LogDebugEvents = true;
            // The form is created before any scene exists.
            FormIcWoodToolbox form = new FormIcWoodToolbox(app, configuration);
            form.Show();
            ToolboxTestSupport.Pump();
            // The scene is made after the form is shown, and the form must pick it up and list its
            // band after one pump.
            ToolboxTestSupport.Scene(app).FindByName("Side").SetProperty("ictb_L1", "ABS-WHITE-1");
            ToolboxTestSupport.Pump();
            Assert.Equal(new[] { "ABS-WHITE-1" }, ToolboxTestSupport.Get<ComboBox>(form, "cmbEdgeBandAll").Items.Cast<object>().Select(i => i.ToString()));
            form.Close();
        }
    }
}
