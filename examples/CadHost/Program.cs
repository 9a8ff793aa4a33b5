// The start: does the host's part and no more. It makes the stand-in host, opens the scene file
// given on the command line, loads the add-in as the host would (creates AddInManager and hands it
// the add-in site), and runs the host's frame window.
using System;
using System.Windows.Forms;
using IcToolbox.Addin;
using interop.ICApiIronCAD;

namespace CadHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();

            HostApp host = new HostApp();
            host.LoadScene(args.Length > 0 ? args[0] : "scene.xml");
            HostFrame frame = host.CreateFrame();

            AddInManager addIn = new AddInManager();
            addIn.InitSelf(host.Site);

            Application.Run(frame);

            addIn.DeInitSelf();
        }
    }
}
