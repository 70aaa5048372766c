/*
 * Checks the main window's start state, how the product choice governs the interface list, the
 * existing-printer check box, and shutdown. The first test runs the real entry point and inspects
 * the window from a timer tick on its message loop. It stores what it sees in locals, which are
 * asserted after Main returns. A copy of /bin/sleep named PrinterTestDemo must be ended by the
 * running program. The last test starts the program as its own mono process and closes its window
 * through Xlib with the client message a window manager's close box sends.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace PriviRex.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartOpensTheMainWindowWithProductsAndInterfacesAndItsButtonsDisabled()
        {
            // The locals start at values the asserts reject, so a tick that never finds the window
            // fails the test instead of passing it.
            string title = null, products = null, interfaces = null;
            bool anyEnabled = true;
            Ui.Run(() =>
            {
                // A Windows Forms Timer ticks on the thread running the message loop, so it can
                // touch the window that Main's Application.Run opens. It polls every 500 ms until
                // that window exists.
                var timer = new Timer { Interval = 500 };
                timer.Tick += (s, e) =>
                {
                    MAINPage page = Application.OpenForms.OfType<MAINPage>().FirstOrDefault();
                    if (page == null)
                    {
                        return;
                    }
                    timer.Stop();
                    title = page.Text;
                    products = string.Join(",", page.Get<ComboBox>("ProductName_Select").Items.Cast<string>());
                    interfaces = string.Join(",", page.Get<ComboBox>("InterfaceType_Select").Items.Cast<string>());
                    anyEnabled = new[] { "Nextbutton", "Install_button", "PrinterSetup_Button" }.Any(b => page.Get<Button>(b).Enabled);
                    page.Get<Button>("Exit_button").PerformClick();
                };
                timer.Start();
                // Program.Main returns once Exit ends the message loop.
                typeof(MAINPage).Assembly.EntryPoint.Invoke(null, null);
            });
            Assert.Equal("PelreLor PrinterSetup Utility", title);
            Assert.Equal("Pragati,Sampann,Calsavel", products);
            // Ethernet is missing from the starting list; the next test shows it appears only
            // while Calsavel is chosen.
            Assert.Equal("Bluetooth,USB", interfaces);
            Assert.False(anyEnabled);
        }

        [Fact]
        public void EthernetIsOfferedOnlyWhileCalsavelIsChosen()
        {
            Ui.Run(() =>
            {
                MAINPage page = Ui.Main("Calsavel", "Ethernet");
                ComboBox interfaces = page.Get<ComboBox>("InterfaceType_Select");
                TreeView tree = page.Get<TreeView>("Modelnamelist_i");
                Assert.Equal(new[] { "Calsavel Premium", "Calsavel ULTRA Premium" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

                // Choosing Sampann drops Ethernet, and because Ethernet was the chosen interface,
                // the selection is cleared as well.
                page.Get<ComboBox>("ProductName_Select").SelectedItem = "Sampann";
                Assert.DoesNotContain("Ethernet", interfaces.Items.Cast<string>());
                Assert.Null(interfaces.SelectedItem);

                page.Get<ComboBox>("ProductName_Select").SelectedItem = "Calsavel";
                Assert.Contains("Ethernet", interfaces.Items.Cast<string>());
            });
        }

        [Fact]
        public void ChoosingAnInterfaceBeforeAProductWarns()
        {
            Ui.Run(() =>
            {
                // The interface is chosen with no product. The test waits for the warning before
                // asserting, and no models are listed.
                MAINPage page = Ui.Main(null, "USB");
                Ui.Until(() => Ui.Messages.Count > 0);
                Assert.Equal(new[] { "First Select Product Name" }, Ui.Messages);
                Assert.Empty(page.Get<TreeView>("Modelnamelist_i").Nodes);
            });
        }
    

        [Fact]
        public void SetupExistingInstalledPrinterLocksAndClearsThenUnlocks()
        {
            Ui.Run(() =>
            {
                MAINPage page = Ui.Main("Calsavel", "Ethernet");
                page.Select("Calsavel Premium");
                CheckBox existing = page.Get<CheckBox>("checkBox1");
                // Checking the box locks the product and interface choices and clears the tree,
                // the detail lines and panel1, leaving PrinterSetup_Button as the usable action.
                existing.Checked = true;
                Assert.True(page.Get<Button>("PrinterSetup_Button").Enabled);
                Assert.False(page.Get<Button>("Nextbutton").Enabled);
                Assert.False(page.Get<ComboBox>("ProductName_Select").Enabled || page.Get<ComboBox>("InterfaceType_Select").Enabled);
                Assert.Empty(page.Get<TreeView>("Modelnamelist_i").Nodes);
                Assert.Empty(page.Lines());
                Assert.Empty(page.Get<Panel>("panel1").Controls);

                // Unchecking restores the choices and disables PrinterSetup_Button again.
                existing.Checked = false;
                Assert.False(page.Get<Button>("PrinterSetup_Button").Enabled);
                Assert.True(page.Get<ComboBox>("ProductName_Select").Enabled && page.Get<ComboBox>("InterfaceType_Select").Enabled);
            });
        }

        [Fact]
        public void PrinterTestDemoIsClosedWhileTheProgramRuns()
        {
            string demo = Path.Combine(Path.GetTempPath(), "PrinterTestDemo");
            // Overwrites any copy from an earlier run. On Linux a process's name comes from its
            // file name, capped at 15 characters, which PrinterTestDemo exactly fills, so the
            // program sees the process under that name.
            File.Copy("/bin/sleep", demo, true);
            Ui.Run(() =>
            {
                Ui.Main();
                // The copy sleeps for 60 seconds unless the program ends it, so an early exit is
                // the evidence the test waits for.
                Process process = Process.Start(demo, "60");
                Ui.Until(() => process.HasExited, 15);
            });
        }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(string name);

        [DllImport("libX11.so.6")]
        private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);

        [DllImport("libX11.so.6")]
        private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref ClientMessage message);

        [DllImport("libX11.so.6")]
        private static extern int XCloseDisplay(IntPtr display);

        /// <summary>
        /// Mirrors Xlib's XClientMessageEvent field by field. Size 192 pads it to a whole XEvent on
        /// 64-bit systems because XSendEvent copies that many bytes from the reference. Sequential
        /// layout puts Serial at offset 8 after the int, as the C struct does.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 192)]
        private struct ClientMessage
        {
            public int Type;
            public IntPtr Serial;
            public int SendEvent;
            public IntPtr Display;
            public IntPtr Window;
            public IntPtr MessageType;
            public int Format;
            /// <summary>
            /// These are the five longs of the message data, read as such because Format is 32.
            /// </summary>
            public IntPtr Data0, Data1, Data2, Data3, Data4;
        }

        [Fact]
        public void ClosingTheWindowEndsTheProgram()
        {
            Process app = null;
            // CodeBase is a file URI, and LocalPath turns it into a path mono can run. The program
            // runs as its own process so that closing its window ends that process and not the
            // test run.
            string program = new Uri(typeof(MAINPage).Assembly.CodeBase).LocalPath;
            Ui.Run(() => app = Process.Start(new ProcessStartInfo("mono", "\"" + program + "\"") { UseShellExecute = false }));
            try
            {
                // With --sync, xdotool waits until a window with exactly this title exists and
                // then prints its decimal id. It is killed after 30 seconds, so a window that
                // never appears cannot hang the test.
                var search = Process.Start(new ProcessStartInfo("xdotool", "search --sync --name \"^PelreLor PrinterSetup Utility$\"") { UseShellExecute = false, RedirectStandardOutput = true });
                if (!search.WaitForExit(30000))
                {
                    search.Kill();
                }
                // The line is null when no window was found, and long.Parse then throws, failing
                // the test.
                string window = search.StandardOutput.ReadLine();
                // What a window manager's close box sends: WM_PROTOCOLS with WM_DELETE_WINDOW.
                IntPtr display = XOpenDisplay(null);
                // Type 33 is X11's ClientMessage event type. The atoms are created if the server
                // does not have them yet.
                var close = new ClientMessage
                {
                    Type = 33,
                    Window = (IntPtr)long.Parse(window),
                    MessageType = XInternAtom(display, "WM_PROTOCOLS", false),
                    Format = 32,
                    Data0 = XInternAtom(display, "WM_DELETE_WINDOW", false),
                };
                // With propagate false and an empty mask, the event goes to the client that
                // created the window, which is the program itself.
                XSendEvent(display, close.Window, false, IntPtr.Zero, ref close);
                // Closing the display flushes the queued request; without this, the event could
                // stay in the client's buffer.
                XCloseDisplay(display);
                // Waits up to 20 seconds for the program to exit on its own.
                Assert.True(app.WaitForExit(20000));
            }
            finally
            {
                // Kills the program if it is still running, so a failed close leaves no window
                // behind for later tests.
                if (!app.HasExited)
                {
                    app.Kill();
                }
            }
        }
    }
}
