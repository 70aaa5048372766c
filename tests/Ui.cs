/*
 * Drives the Windows Forms program from xunit tests, strictly one test at a time. Run queues a
 * test onto a single background STA thread and starts a 100 ms timer there that records and closes
 * message boxes. It then blocks until the test ends, disposes every open form and rethrows any
 * failure on the caller's thread. The helpers reach private controls by reflection and set them as
 * a user would. Until pumps messages, so timers and posted work run while a test waits.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PriviRex.Tests
{
    /// <summary>
    /// Runs each test on the tests' one UI thread, in the stand-in machine's folder that
    /// stubs/windows/setup.sh lays out, closing each message box the program shows and keeping
    /// its text.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Falls back to /var/lib/privirex when the variable is unset; every path in the tests
        /// hangs off this folder.
        /// </summary>
        public static readonly string Machine = Environment.GetEnvironmentVariable("PRIVIREX_MACHINE") ?? "/var/lib/privirex";
        /// <summary>
        /// Tests use whether this folder exists to tell whether the driver package is installed.
        /// </summary>
        public static readonly string DriverFolder = Path.Combine(Machine, "C:", "POS Printer Driver V11.2.0.0");
        /// <summary>
        /// Filled by the timer on the UI thread and cleared at the start of each Run, so it holds
        /// only the current test's boxes, in the order they were closed.
        /// </summary>
        public static readonly List<string> Messages = new List<string>();

        public static void Run(Action test)
        {
            // Makes relative paths resolve inside the machine folder.
            Directory.SetCurrentDirectory(Machine);
            Environment.SetEnvironmentVariable("SystemRoot", @"C:\Windows");
            Environment.SetEnvironmentVariable("windir", @"C:\Windows");
            Messages.Clear();
            // Exceptions on the UI thread cannot reach the waiting test thread, so the test's
            // failure is carried out through this variable.
            Exception error = null;
            var done = new ManualResetEventSlim();
            Work.Add(() =>
            {
                // A Windows Forms timer ticks through the UI thread's message loop. It therefore
                // fires while a modal message box runs its own loop, or while Until calls
                // DoEvents, and that is when boxes get closed.
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += CloseMessageBoxes;
                timer.Start();
                try
                {
                    test();
                }
                catch (Exception e)
                {
                    error = e;
                }
                // Stopped so this run's timer cannot close or record boxes during a later test.
                timer.Stop();
                // Copied to a list because disposing a form removes it from OpenForms during the
                // loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.Dispose();
                }
                // Always reached, because the catch above swallows the failure; otherwise Run
                // would wait forever.
                done.Set();
            });
            done.Wait();
            if (error != null)
            {
                // The original exception stays as the inner one, keeping its type and stack trace.
                throw new Exception(error.Message, error);
            }
        }

        /// <summary>
        /// One UI thread for all tests: Mono's Windows Forms posts await continuations to the first
        /// UI thread only.
        /// </summary>
        private static readonly BlockingCollection<Action> Work = StartUiThread();

        /// <summary>
        /// Must be called from outside the UI thread. If a test called Run inside Run, the UI
        /// thread would wait on an action queued behind itself and never finish.
        /// </summary>
        private static BlockingCollection<Action> StartUiThread()
        {
            var work = new BlockingCollection<Action>();
            var thread = new Thread(() =>
            {
                // Blocks until work arrives, then runs each action in the order queued. The
                // background flag keeps this endless loop from holding the process open.
                foreach (Action action in work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return work;
        }

        /// <summary>
        /// Remembers boxes already recorded, so a box whose Close has not yet taken effect is not
        /// added twice at the next tick.
        /// </summary>
        private static readonly HashSet<Form> closed = new HashSet<Form>();

        private static void CloseMessageBoxes(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // Only message boxes have the private msgbox_text field, so the main window and
                // other forms stay open.
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null && closed.Add(form))
                {
                    string message = ((string)text.GetValue(form)).Trim();
                    Messages.Add(message);
                    form.Close();
                }
            }
        }

        /// <summary>Installs the driver package through the program unless it is there.</summary>
        public static void InstallDriver()
        {
            // Tests share one install this way. A test that deletes the folder forces the next
            // call to install again. It calls Run itself, so it must be called outside Run.
            if (!Directory.Exists(DriverFolder))
            {
                Run(() =>
                {
                    MAINPage page = Main("Sampann", "USB");
                    page.Select("Sampann 1200");
                    page.Get<Button>("Install_button").PerformClick();
                });
            }
        }

        /// <summary>Handles the UI thread's messages until the condition holds.</summary>
        public static void Until(Func<bool> done, int seconds = 30)
        {
            // The condition is checked before each wait, so Until returns at once if it already
            // holds. Each pass runs pending UI messages, timer ticks included.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("condition not met in " + seconds + " s");
                }
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        public static T Get<T>(this object owner, string field)
        {
            // Only fields declared on the object's own runtime type are found. A missing name
            // makes GetValue fail on null, and a wrong T fails the cast.
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static string[] Lines(this MAINPage page)
        {
            // Each item's ToString, so the strings are the text shown in the list.
            return page.Get<ListBox>("listBox1").Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        /// <summary>A shown main window with the product and interface chosen as a user would.</summary>
        public static MAINPage Main(string product = null, string interfaceType = null)
        {
            // Shown first, then the product is set before the interface. Setting SelectedItem
            // raises the same selection events a user's choice would.
            var page = new MAINPage();
            page.Show();
            if (product != null)
            {
                page.Get<ComboBox>("ProductName_Select").SelectedItem = product;
            }
            if (interfaceType != null)
            {
                page.Get<ComboBox>("InterfaceType_Select").SelectedItem = interfaceType;
            }
            return page;
        }

        /// <summary>Selects a model in the tree as a click would.</summary>
        public static void Select(this MAINPage page, string model)
        {
            TreeView tree = page.Get<TreeView>("Modelnamelist_i");
            // Searches top-level nodes and their direct children, each parent before its children,
            // and takes the first match; First throws when no node has the text. Setting
            // SelectedNode raises the selection events a click would.
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).First(n => n.Text == model);
        }
    }
}
