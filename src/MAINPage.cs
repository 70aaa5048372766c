/*
 * Guides the user from a product, interface and model choice to an installed printer queue and a
 * printed test page. Changing the product or the interface rebuilds the model tree. Picking a
 * model runs Modelnamelist_i_AfterSelect and then HandleSelectedNode, which check the driver
 * folder, list driver and port details in listBox1, place the usb, blu or f1 control in panel1,
 * and enable either Next or Driver Install. Nextbutton_Click later hands the USB name, port and
 * driver fields filled during that selection to printui, so a model must be chosen before Next.
 * After an install succeeds, PrintMethod prints a test page through PrintDocument_PrintPage, which
 * reads the tree and interface selections at the moment of printing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using InTheHand.Net.Sockets;

namespace PriviRex
{
    public partial class MAINPage : Form
    {
        /// <summary>
        /// Set by PrintMethod just before printing and read by PrintDocument_PrintPage for the
        /// "Printer Name" line, because the print handler receives only PrintPageEventArgs and has
        /// no other way to learn which queue was installed.
        /// </summary>
        private string InstalledPrinterName;
        /// <summary>
        /// Holds the last six characters of the DeviceID of a USB entity captioned "No Printer
        /// Attached". The same value becomes both usb.SomePortValue and USBPortName_v, so the panel
        /// and the printui command always show the same port.
        /// </summary>
        string lastCharacters;
        private string DeviceAdd;
        private string PortNum;
        private string processName;
        private bool isRunning = false;
        private bool checkManufacture = false;
        private PrinterSettings printerSettings;

        public const uint DRIVER_INFO_LEVEL_1 = 1;
        private uint pcbNeeded;
        private uint pcReturned;

        [DllImport("winspool.drv", EntryPoint = "EnumPrinterDrivers", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool EnumPrinterDrivers(string pName, string pEnvironment, uint level, IntPtr pDriverInfo, uint cbBuf, ref uint pcbNeeded, ref uint pcReturned);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DRIVER_INFO_1
        {
            public string pName;
        }

        public event EventHandler SelectedIndexChanged;


        /// <summary>
        /// Created once with the form and reused for every Ethernet selection. The same instance is
        /// embedded in panel1 by both selection methods and called by Nextbutton_Click, so whatever
        /// was set on it during selection is still there when Next is clicked.
        /// </summary>
        EthernetPage f1 = new EthernetPage();



        private string USBDeviceName_v = string.Empty;
        private string USBPortName_v = string.Empty;
        private string USBDriverName_v = string.Empty;


        /// <summary>
        /// The usb control and blu are single instances. panel1.Controls.Clear in the handlers only
        /// detaches them and does not dispose them, so later selections add the same objects back.
        /// </summary>
        USB usb = new USB();
        /// <summary>
        /// Started in the constructor and again just before the driver installer runs. It is
        /// stopped after the installer's success message and when Exit is clicked.
        /// </summary>
        ApplicationChecker checker = new ApplicationChecker("PrinterTestDemo");
        BLuetooth blu;


        List<BluetoothDeviceInfo> _bluetoothDevices = new List<BluetoothDeviceInfo>();
        private bool _isSearchingforDevice = false;
        public bool IsSearchingforDevices
        {
            get
            {
                return _isSearchingforDevice;
            }
            set
            {
                _isSearchingforDevice = value;
            }
        }
        /// <summary>
        /// Ethernet is not added here; it appears only after "Calsavel" is chosen as the product.
        /// </summary>
        public MAINPage()
        {
            // Must run first, because it creates every control that the following lines fill and
            // disable.
            InitializeComponent();
            // Define the width of the window
            this.Width = 900;
            // Bluetooth and USB are offered for every product. Ethernet is added and removed only
            // by ProductName_Select_SelectedIndexChanged, depending on the chosen product.
            InterfaceType_Select.Items.Add("Bluetooth");
            InterfaceType_Select.Items.Add("USB");
            // These strings must match the literals compared in both SelectedIndexChanged
            // handlers. Each tree rebuild also uses them as the root node text, and
            // Modelnamelist_i_AfterSelect, HandleSelectedNode and PrintDocument_PrintPage key on
            // that parent text.
            ProductName_Select.Items.Add("Pragati");
            ProductName_Select.Items.Add("Sampann");
            ProductName_Select.Items.Add("Calsavel");
            // All three action buttons start disabled. A model selection enables Driver Install or
            // Next, and checking checkBox1 enables PrinterSetup.
            Install_button.Enabled = false;
            PrinterSetup_Button.Enabled = false;
            Nextbutton.Enabled = false;
            // blu receives this form. The public AddItemToListBox, nextbutton_click,
            // nextbutton_false and listbox_clear members are what the form offers to controls that
            // hold a reference to it.
            blu = new BLuetooth(this);


            // Every SelectedIndexChanged raised by blu empties listBox1 through
            // blu_SelectedIndexChanged, so the selection handlers' driver lines disappear whenever
            // blu's own selection moves.
            blu.SelectedIndexChanged += blu_SelectedIndexChanged;
            checker.StartChecking();
        }
        /// <summary>
        /// Dispatches on the selected interface text. The three checks are independent ifs, but
        /// SelectedItem is a single string, so at most one branch runs per click. Each branch
        /// prints a test page only after its own success signal.
        /// </summary>
        private void Nextbutton_Click(object sender, EventArgs e)
        {
            // Reached only while Next is enabled, which happens after a model is selected under a
            // chosen interface or through nextbutton_click. USBDeviceName_v stays empty until a
            // USB model is selected with the driver folder present; until then the click does
            // nothing for USB.
            if (InterfaceType_Select.SelectedItem.ToString() == "USB" && USBDeviceName_v != "")
            {

                string cmdfilename_1 = "rundll32 printui.dll,PrintUIEntry /if /b  ";

                // cmd.exe is started from the fixed System32 path with /c, so it runs the printui
                // command line and then ends, which lets WaitForExit return.
                Process runcmd_1 = new Process();
                runcmd_1.StartInfo.FileName = @"C:\Windows\system32\cmd.exe";
                runcmd_1.StartInfo.WorkingDirectory = @"C:\Windows\system32";
                // The device name, port and driver are each wrapped in double quotes so that names
                // with spaces, such as "Calsavel Premium_USB", reach printui as single arguments.
                runcmd_1.StartInfo.Arguments = @"/c " + cmdfilename_1 + '"' + USBDeviceName_v + '"' + " /f %windir%\\inf\\ntprint.inf /r " + '"' + USBPortName_v + '"' + " /m " + '"' + USBDriverName_v + '"';
                // A hidden window keeps the console from flashing up during the install.
                runcmd_1.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                runcmd_1.Start();
                runcmd_1.WaitForExit();
                // ExitCode is read before Dispose, because it can no longer be read once the
                // Process object is disposed. Only an exit code of 0 counts as installed.
                bool installed = runcmd_1.ExitCode == 0;
                runcmd_1.Dispose();

                // On a non-zero exit the error box is shown and Next stays enabled, so the same
                // USB install can be tried again without reselecting the model.
                if (installed)
                {
                    MessageBox.Show("Printer successfully Installed and Configured ", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The test page goes to the queue that was just created, under the name passed
                    // to printui with /b. PrintMethod then turns Next off.
                    PrintMethod(USBDeviceName_v);
                }
                else
                {
                    MessageBox.Show("Printer not Installed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Bluetooth needs no fields from the model selection here. The queue name and the
            // success signal both come from blu.
            if (InterfaceType_Select.SelectedItem.ToString() == "Bluetooth")
            {
                // ForInstallButton's result alone decides whether a test page is printed, and
                // PrintDevice supplies the queue name to print to. When the status is false, no
                // message is shown here and Next stays enabled.
                bool status = blu.ForInstallButton();
                string DeviceName = blu.PrintDevice();
                if (status == true)
                {
                    PrintMethod(DeviceName);
                }

            }

            // "Ethernet" exists in the interface list only while "Calsavel" is the selected
            // product.
            if (InterfaceType_Select.SelectedItem.ToString() == "Ethernet")
            {
                // The three calls on f1 run in this order, and only CheckPrinterInstalled's answer
                // decides whether the name returned by PrintDevice gets a test page.
                f1.ForInstallClick();
                string Etherneprintname = f1.PrintDevice();
                bool Print_Status = f1.CheckPrinterInstalled();
                if (Print_Status == true)
                {
                    PrintMethod(Etherneprintname);
                }
            }
        }
        private void Exit_button_Click(object sender, EventArgs e)
        {
            // Close the application
            Application.Exit();
            // Application.Exit closes the open forms and then returns, so StopChecking still runs
            // before this handler ends.
            checker.StopChecking();
        }

        /// <summary>
        /// Runs the driver installer, re-evaluates the selected model now that the driver folder
        /// may exist, and adds both POS INF files to Windows with pnputil. Any exception from any
        /// step lands in the single catch, which shows it in a message box and leaves
        /// Install_button enabled for another try.
        /// </summary>
        private void Install_button_Click(object sender, EventArgs e)
        {
            try
            {
                // Specify the path to the installer executable
                string installerPath = @"C:\Program Files (x86)\BluPrints\PelreLorPrinterSetup\Windows-Driver-3_2inch.exe";

                // Start the installation process
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = installerPath,
                    UseShellExecute = true
                };

                // Because UseShellExecute is true, the shell launches the installer, which allows
                // any elevation the installer's manifest requests. With shell execution off, such
                // an executable would fail to start.
                Process process = new Process
                {
                    StartInfo = psi
                };

                // The using block disposes the process only after WaitForExit has returned and
                // ExitCode has been checked.
                using (Process p = process)
                {
                    // checker is running for the whole time the installer is open, and is stopped
                    // again after the success message below.
                    checker.StartChecking();
                    p.Start();
                    p.WaitForExit();
                    // An installer that fails or is cancelled ends with an error code, which the
                    // catch below reports.
                    if (p.ExitCode != 0)
                    {
                        // An installer that ends with code 5, for example, is reported as "An
                        // error occurred while installing the application: the installer ended
                        // with code 5". The remaining steps are skipped.
                        throw new Exception("the installer ended with code " + p.ExitCode);
                    }
                }

                // Reached only when the installer exited with code 0.
                MessageBox.Show("Printer Driver installed successfully.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);


                // The list is cleared, and the current model selection is then run through
                // HandleSelectedNode again. Because the driver folder may now exist, the list and
                // buttons switch from the "Driver Not install" lines to the installed view without
                // the user selecting the model again.
                listBox1.Items.Clear();
                checker.StopChecking();
                TreeNode selectedNode = Modelnamelist_i.SelectedNode;

                // Handle the selected node, regardless of the event
                HandleSelectedNode(selectedNode);

                // Driver install
                string cmdPath = Environment.ExpandEnvironmentVariables(@"%SystemRoot%\Sysnative\cmd.exe");
                // Sysnative lets a 32-bit process on 64-bit Windows reach the native System32
                // folder past file system redirection, so the 64-bit cmd and pnputil run.
                Process runcmd = new Process();
                Process runcmd_1 = new Process();

                // pnputil -i -a adds the named INF to the driver store and installs it. The
                // working directory makes pos80.inf resolve inside the same folder that the
                // selection handlers test with Directory.Exists.
                runcmd.StartInfo.FileName = cmdPath;
                runcmd.StartInfo.WorkingDirectory = @"C:\POS Printer Driver V11.2.0.0";
                runcmd.StartInfo.Arguments = "/c pnputil -i -a pos80.inf";
                runcmd.StartInfo.UseShellExecute = true;
                runcmd.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // Start returns at once and the object is disposed without waiting, so the pnputil
                // run continues on its own and this method never sees its result or exit code.
                runcmd.Start();
                runcmd.Dispose();


                runcmd_1.StartInfo.FileName = cmdPath;
                runcmd_1.StartInfo.WorkingDirectory = @"C:\POS Printer Driver V11.2.0.0";
                // The same command for pos58.inf, started right after the first without waiting
                // for it.
                runcmd_1.StartInfo.Arguments = "/c pnputil -i -a pos58.inf";
                runcmd_1.StartInfo.UseShellExecute = true;
                runcmd_1.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                runcmd_1.Start();
                runcmd_1.Dispose();

                // Disabled only after every step above has started without throwing; the catch
                // path leaves it enabled.
                Install_button.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while installing the application: " + ex.Message);
            }
        }

        /// <summary>
        /// Resets the panel, list and Driver Install button, then rebuilds the model tree for the
        /// selected product and interface pair. ProductName_Select_SelectedIndexChanged repeats the
        /// same tree tables, so a model added to one must be added to the other.
        /// </summary>
        private void InterfaceType_Select_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing panel1 detaches whichever of usb, blu or f1 was shown, so connection
            // details from the previous interface do not stay on screen.
            panel1.Controls.Clear();
            Install_button.Enabled = false;
            listBox1.Items.Clear();
            // The selection is cleared when the selected interface is removed from the list
            if (InterfaceType_Select.SelectedItem == null)
            {
                // This happens when ProductName_Select_SelectedIndexChanged removes "Ethernet"
                // while it is selected. Returning here avoids calling ToString on the null
                // selection below.
                return;
            }
            // Check if ProductName_Select.SelectedItem is not null before comparing
            if (ProductName_Select.SelectedItem != null)
            {
                // Calsavel lists "Calsavel Regular" only under USB. Ethernet and Bluetooth show
                // just the Premium and ULTRA Premium models.
                if (ProductName_Select.SelectedItem.ToString() == "Calsavel")
                {

                    // Each combination clears the tree and rebuilds it with exactly one expanded
                    // root node. The tree therefore never holds more than one product group, and a
                    // node's parent text identifies the product in the later handlers.
                    if (InterfaceType_Select.SelectedItem.ToString() == "Ethernet")
                    {
                        Modelnamelist_i.Nodes.Clear();
                        Modelnamelist_i.Nodes.Add("Calsavel");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Calsavel Premium");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Calsavel ULTRA Premium");
                        Modelnamelist_i.Nodes[0].Expand();
                    }

                    if (InterfaceType_Select.SelectedItem.ToString() == "USB")
                    {
                        Modelnamelist_i.Nodes.Clear();
                        Modelnamelist_i.Nodes.Add("Calsavel");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Calsavel Regular");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Calsavel Premium");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Calsavel ULTRA Premium");
                        Modelnamelist_i.Nodes[0].Expand();

                    }
                    if (InterfaceType_Select.SelectedItem.ToString() == "Bluetooth")
                    {
                        Modelnamelist_i.Nodes.Clear();
                        Modelnamelist_i.Nodes.Add("Calsavel");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Calsavel Premium");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Calsavel ULTRA Premium");
                        Modelnamelist_i.Nodes[0].Expand();

                    }

                    // Rebuilding the tree removes the previously selected model, so Next is turned
                    // off until a new model is chosen.
                    Nextbutton.Enabled = false;
                }

                if (ProductName_Select.SelectedItem.ToString() == "Sampann")
                {



                    // Sampann offers the same four models under USB and Bluetooth. The selection
                    // handlers pair every one of them with the POS-58 driver.
                    if (InterfaceType_Select.SelectedItem.ToString() == "USB")
                    {

                        Modelnamelist_i.Nodes.Clear();
                        Modelnamelist_i.Nodes.Add("Sampann");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann 1100");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann 1200");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann 2600");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann P 1100");
                        Modelnamelist_i.Nodes[0].Expand();

                    }
                    if (InterfaceType_Select.SelectedItem.ToString() == "Bluetooth")
                    {
                        Modelnamelist_i.Nodes.Clear();
                        Modelnamelist_i.Nodes.Add("Sampann");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann 1100");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann 1200");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann 2600");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann P 1100");
                        Modelnamelist_i.Nodes[0].Expand();


                    }
                    Nextbutton.Enabled = false;
                }

                // Pragati offers two models under USB and under Bluetooth, both paired with POS-80
                // by the selection handlers.
                if (ProductName_Select.SelectedItem.ToString() == "Pragati")
                {
                    if (InterfaceType_Select.SelectedItem.ToString() == "Ethernet")
                    {
                        Modelnamelist_i.Nodes.Clear();
                    }

                    if (InterfaceType_Select.SelectedItem.ToString() == "USB")
                    {
                        Modelnamelist_i.Nodes.Clear();
                        Modelnamelist_i.Nodes.Add("Pragati");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Pragati 2000");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Pragati 2600");
                        Modelnamelist_i.Nodes[0].Expand();

                    }
                    if (InterfaceType_Select.SelectedItem.ToString() == "Bluetooth")
                    {
                        Modelnamelist_i.Nodes.Clear();
                        Modelnamelist_i.Nodes.Add("Pragati");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Pragati 2000");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Pragati 2600");
                        Modelnamelist_i.Nodes[0].Expand();

                    }

                    Nextbutton.Enabled = false;
                    return; // Exit the method to prevent further execution
                }

            }
            else
            {
                // Handle the case where ProductName_Select.SelectedItem is null
                listBox1.Items.Clear();
                // With no product chosen, the tree is left as it was and only this warning
                // appears. The user must choose a product and then pick the interface again.
                MessageBox.Show("First Select Product Name", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
        }
        /// <summary>
        /// Each branch picks the driver by product group: Calsavel and Pragati use POS-80, Sampann
        /// uses POS-58. The presence of the driver folder decides between showing the connection
        /// panel and enabling the Install button.
        /// </summary>
        private void Modelnamelist_i_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The list is rebuilt from scratch on every selection, so its lines always describe
            // only the node just selected.
            listBox1.Items.Clear();
            // The tree gets nodes only while an interface is selected, so SelectedItem is expected
            // to be set whenever a node can be selected.
            if (InterfaceType_Select.SelectedItem.ToString() == "USB")
            {
                listBox1.Items.Clear();
                // The root product node has no parent. Selecting it under USB or Bluetooth gives
                // only the "Please Select Model Name" line.
                if (Modelnamelist_i.SelectedNode.Parent != null)
                {
                    string parentNodeText = Modelnamelist_i.SelectedNode.Parent.Text;

                    if (parentNodeText == "Calsavel")
                    {
                        listBox1.Items.Clear();

                        // One driver folder stands for both POS-80 and POS-58. It is also the
                        // working directory of the pnputil runs in Install_button_Click, so a
                        // successful driver install is what turns this test true.
                        if ((Directory.Exists("C:/POS Printer Driver V11.2.0.0")))
                        {



                            listBox1.Items.Add("Installed Driver");
                            listBox1.Items.Add("Driver Name : POS-80 11.2.0.0");
                            panel1.Controls.Add(usb);
                            // The queue name is the model text plus "_USB", so "Calsavel Regular"
                            // becomes "Calsavel Regular_USB". It is copied into USBDeviceName_v
                            // below even when no printer is detected.
                            string abc = Modelnamelist_i.SelectedNode.Text + "_USB";
                            usb.SomeCoolTextValue = abc; usb.EnabledText = false;
                            // Presence is tested with this USB vendor and product id pair through
                            // IsUsbDeviceDetected. Every model in every product group uses the
                            // same pair.
                            string vendorId = "0416";
                            string productId = "5011";

                            USBDeviceName_v = usb.SomeCoolTextValue;

                            // The WMI LIKE pattern "USB%" keeps only the Win32_PnPEntity rows
                            // whose DeviceID starts with USB. The collection is walked only after
                            // IsUsbDeviceDetected finds the id pair.
                            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_PnPEntity Where DeviceID Like \"USB%\""))
                            {
                                using (ManagementObjectCollection collection = searcher.Get())
                                {
                                    if (IsUsbDeviceDetected(vendorId, productId))
                                    {


                                        foreach (ManagementBaseObject device in collection)
                                        {
                                            // Each device's properties are scanned for Caption. On
                                            // a match, the same property set is scanned again for
                                            // DeviceID, so the port always comes from the device
                                            // that carried the caption.
                                            foreach (PropertyData data in device.Properties)
                                            {
                                                if (data.Name == "Caption")

                                                {

                                                    // Only a USB entity whose Caption is exactly "No
                                                    // Printer Attached" supplies the port; with any
                                                    // other caption HandleSelectedNode leaves the port
                                                    // fields empty.
                                                    if (data.Value.ToString() == "No Printer Attached")
                                                    {
                                                        foreach (PropertyData data1 in device.Properties)
                                                        {


                                                            if (data1.Name.ToString() == "DeviceID")
                                                            {
                                                                // Worked example: for a DeviceID of 30 characters,
                                                                // Substring(24) keeps its last six characters, and
                                                                // those become the port passed to printui with /r. A
                                                                // DeviceID shorter than six characters makes
                                                                // Substring throw ArgumentOutOfRangeException.
                                                                lastCharacters = data1.Value.ToString().Substring(data1.Value.ToString().Length - 6);
                                                                usb.SomePortValue = lastCharacters;
                                                                // Calsavel and Pragati store POS-80 here, while
                                                                // Sampann stores POS-58. The driver name is set only
                                                                // when a port is found.
                                                                USBDriverName_v = "POS-80 11.2.0.0";
                                                                USBPortName_v = lastCharacters;
                                                                listBox1.Items.Add($"USBPort: {lastCharacters}");
                                                                listBox1.Items.Add($"Printer Name : {usb.SomeCoolTextValue}");

                                                                usb.EnabledText = true;
                                                            }

                                                        }

                                                    }
                                                    usb.EnabledText = false;

                                                }


                                            }
                                        }


                                    }
                                    else
                                    {
                                        // Printer is not detected
                                        MessageBox.Show("Printer Not Detected", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        listBox1.Items.Add("USBPort:Printer NOT Detected");
                                    }

                                }
                            }
                            // Next is enabled whenever the driver folder exists, including when no
                            // printer was detected and the port is still empty.
                            Nextbutton.Enabled = true;
                        }
                        else
                        {
                            // Without the driver folder, only Driver Install is offered, and Next
                            // keeps the state it already had.
                            listBox1.Items.Add("Driver Not install");
                            listBox1.Items.Add("---------------------------------------------------------------");
                            listBox1.Items.Add("Click on Driver Install button for");
                            listBox1.Items.Add("Driver  Installation ");
                            Install_button.Enabled = true;
                        }
                    }

                    // Pragati follows the Calsavel USB path step for step, with the same POS-80
                    // driver and the same id pair.
                    if (parentNodeText == "Pragati")
                    {
                        listBox1.Items.Clear();

                        if ((Directory.Exists("C:/POS Printer Driver V11.2.0.0")))
                        {



                            listBox1.Items.Add("Installed Driver");
                            listBox1.Items.Add("Driver Name : POS-80 11.2.0.0");
                            panel1.Controls.Add(usb);
                            string abc = Modelnamelist_i.SelectedNode.Text + "_USB";
                            usb.SomeCoolTextValue = abc; usb.EnabledText = false;
                            string vendorId = "0416";
                            string productId = "5011";

                            USBDeviceName_v = usb.SomeCoolTextValue;

                            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_PnPEntity Where DeviceID Like \"USB%\""))
                            {
                                using (ManagementObjectCollection collection = searcher.Get())
                                {
                                    if (IsUsbDeviceDetected(vendorId, productId))
                                    {


                                        foreach (ManagementBaseObject device in collection)
                                        {
                                            foreach (PropertyData data in device.Properties)
                                            {
                                                if (data.Name == "Caption")

                                                {

                                                    if (data.Value.ToString() == "No Printer Attached")
                                                    {
                                                        foreach (PropertyData data1 in device.Properties)
                                                        {


                                                            if (data1.Name.ToString() == "DeviceID")
                                                            {
                                                                lastCharacters = data1.Value.ToString().Substring(data1.Value.ToString().Length - 6);
                                                                usb.SomePortValue = lastCharacters;
                                                                listBox1.Items.Add($"USBPort: {lastCharacters}");
                                                                listBox1.Items.Add($"Printer Name : {usb.SomeCoolTextValue}");
                                                                USBDriverName_v = "POS-80 11.2.0.0";
                                                                USBPortName_v = lastCharacters;


                                                                usb.EnabledText = true;
                                                            }

                                                        }


                                                    }
                                                    usb.EnabledText = false;

                                                }


                                            }
                                        }


                                    }
                                    else
                                    {
                                        // Printer is not detected
                                        MessageBox.Show("Printer Not Detected", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        listBox1.Items.Add("USBPort:Printer NOT Detected");
                                    }

                                }
                            }
                            Nextbutton.Enabled = true;
                        }
                        else
                        {
                            listBox1.Items.Add("Driver Not install");
                            listBox1.Items.Add("---------------------------------------------------------------");
                            listBox1.Items.Add("Click on Driver Install button for");
                            listBox1.Items.Add("Driver  Installation ");
                            Install_button.Enabled = true;
                        }

                    }

                    // Sampann differs from the other USB groups only in the driver it shows and
                    // stores, POS-58 11.2.0.0.
                    if ((parentNodeText == "Sampann"))
                    {
                        listBox1.Items.Clear();

                        if ((Directory.Exists("C:/POS Printer Driver V11.2.0.0")))
                        {




                            listBox1.Items.Add("Installed Driver ");
                            listBox1.Items.Add("Driver Name : POS-58 11.2.0.0");
                            panel1.Controls.Add(usb);

                            string abc = Modelnamelist_i.SelectedNode.Text + "_USB";
                            usb.SomeCoolTextValue = abc; usb.EnabledText = false;
                            string vendorId = "0416";
                            string productId = "5011";

                            USBDeviceName_v = usb.SomeCoolTextValue;

                            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_PnPEntity Where DeviceID Like \"USB%\""))
                            {
                                using (ManagementObjectCollection collection = searcher.Get())
                                {
                                    if (IsUsbDeviceDetected(vendorId, productId))
                                    {


                                        foreach (ManagementBaseObject device in collection)
                                        {
                                            foreach (PropertyData data in device.Properties)
                                            {
                                                if (data.Name == "Caption")

                                                {

                                                    if (data.Value.ToString() == "No Printer Attached")
                                                    {
                                                        foreach (PropertyData data1 in device.Properties)
                                                        {


                                                            if (data1.Name.ToString() == "DeviceID")
                                                            {
                                                                lastCharacters = data1.Value.ToString().Substring(data1.Value.ToString().Length - 6);
                                                                usb.SomePortValue = lastCharacters;
                                                                listBox1.Items.Add($"USBPort: {lastCharacters}");
                                                                listBox1.Items.Add($"Printer Name : {usb.SomeCoolTextValue}");

                                                                USBDriverName_v = "POS-58 11.2.0.0";
                                                                USBPortName_v = lastCharacters;
                                                                usb.EnabledText = true;
                                                            }

                                                        }

                                                    }

                                                    usb.EnabledText = false;

                                                }


                                            }
                                        }


                                    }
                                    else
                                    {
                                        // Printer is not detected
                                        MessageBox.Show("Printer Not Detected", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        listBox1.Items.Add("USBPort:Printer NOT Detected");
                                    }

                                }
                            }

                            Nextbutton.Enabled = true;

                        }
                        else
                        {
                            listBox1.Items.Add("Driver Not install");
                            listBox1.Items.Add("---------------------------------------------------------------");
                            listBox1.Items.Add("Click on Driver Install button for");
                            listBox1.Items.Add("Driver  Installation ");
                            Install_button.Enabled = true;
                        }
                    }
                }
                else
                {
                    // Parent is null, handle accordingly
                    listBox1.Items.Add("Please Select Model Name\n");
                }
            }
            // A Bluetooth selection only mounts blu and gives it a printer name. It scans no USB
            // devices and does not enable Next; in this class only nextbutton_click can turn Next
            // on for Bluetooth.
            if (InterfaceType_Select.SelectedItem.ToString() == "Bluetooth")
            {
                if (Modelnamelist_i.SelectedNode.Parent != null)
                {
                    string parentNodeText = Modelnamelist_i.SelectedNode.Parent.Text;
                    listBox1.Items.Clear();
                    if (parentNodeText == "Calsavel")
                    {
                        if ((Directory.Exists("C:/POS Printer Driver V11.2.0.0")))
                        {


                            panel1.Controls.Add(blu);
                            // The name is the model text plus "_BT"; for example, "Sampann 1100"
                            // becomes "Sampann 1100_BT".
                            blu.PrinterName = Modelnamelist_i.SelectedNode.Text + "_BT";
                            int WaitingTime = blu.TimerInterval;
                            listBox1.Items.Add("Installed Driver");
                            listBox1.Items.Add("Driver Name : POS-80 11.2.0.0");

                        }
                        else
                        {
                            listBox1.Items.Add("Driver Not install");
                            listBox1.Items.Add("---------------------------------------------------------------");
                            listBox1.Items.Add("Click on Driver Install button for");
                            listBox1.Items.Add("Driver  Installation ");
                            Install_button.Enabled = true;
                        }
                    }
                    if (parentNodeText == "Pragati")
                    {
                        if ((Directory.Exists("C:/POS Printer Driver V11.2.0.0")))
                        {


                            panel1.Controls.Add(blu);
                            blu.PrinterName = Modelnamelist_i.SelectedNode.Text + "_BT";
                            int WaitingTime = blu.TimerInterval;
                            listBox1.Items.Add("Installed Driver");
                            listBox1.Items.Add("Driver Name : POS-80 11.2.0.0");

                        }
                        else
                        {
                            listBox1.Items.Add("Driver Not install");
                            listBox1.Items.Add("---------------------------------------------------------------");
                            listBox1.Items.Add("Click on Driver Install button for");
                            listBox1.Items.Add("Driver  Installation ");
                            Install_button.Enabled = true;
                        }
                    }

                    if (parentNodeText == "Sampann")
                    {
                        if ((Directory.Exists("C:/POS Printer Driver V11.2.0.0")))
                        {

                            panel1.Controls.Add(blu);
                            blu.PrinterName = Modelnamelist_i.SelectedNode.Text + "_BT";
                            int WaitingTime = blu.TimerInterval;
                            listBox1.Items.Add("Installed Driver");
                            listBox1.Items.Add("Driver Name : POS-58 11.2.0.0");

                        }
                        else
                        {
                            listBox1.Items.Add("Driver Not install");
                            listBox1.Items.Add("---------------------------------------------------------------");
                            listBox1.Items.Add("Click on Driver Install button for");
                            listBox1.Items.Add("Driver  Installation ");
                            Install_button.Enabled = true;
                        }
                    }
                }
                else
                {
                    // Parent is null, handle accordingly
                    listBox1.Items.Add("Please Select Model Name\n");

                }

            }
            // Ethernet models exist only under Calsavel, so any other parent shows the prompt
            // line. The root node itself, which has a null parent, leaves the list empty.
            if (InterfaceType_Select.SelectedItem.ToString() == "Ethernet")
            {
                listBox1.Items.Clear();
                if (Modelnamelist_i.SelectedNode.Parent != null)
                {
                    string parentNodeText = Modelnamelist_i.SelectedNode.Parent.Text;

                    if (parentNodeText == "Calsavel")
                    {
                        if ((Directory.Exists("C:/POS Printer Driver V11.2.0.0")))
                        {

                            // Ethernet printers are named with the suffix "_Ethernet", for example
                            // "Calsavel Premium_Ethernet".
                            f1.EthernetPrinterName = Modelnamelist_i.SelectedNode.Text + "_Ethernet";




                            listBox1.Items.Add("Installed Driver");
                            listBox1.Items.Add("Driver Name : POS-80 11.2.0.0");
                            listBox1.Items.Add("Printer Name :" + f1.EthernetPrinterName);
                            // Controls.Add refuses a control whose TopLevel is true, so TopLevel
                            // is cleared before f1 is placed into panel1.
                            f1.TopLevel = false;
                            panel1.Controls.Add(f1);
                            f1.Show();
                            // Unlike Bluetooth, an Ethernet model whose driver folder exists
                            // enables Next right away.
                            Nextbutton.Enabled = true;
                            this.printerSettings = new PrinterSettings();


                        }
                        else
                        {
                            listBox1.Items.Add("Driver Not install");
                            listBox1.Items.Add("---------------------------------------------------------------");
                            listBox1.Items.Add("Click on Driver Install button for");
                            listBox1.Items.Add("Driver  Installation ");
                            Install_button.Enabled = true;
                        }

                    }
                    else
                    {
                        // Parent is not a model group for this interface
                        listBox1.Items.Clear();
                        listBox1.Items.Add("Please Select Model Name\n");

                    }
                }

            }


            // HandleSelectedNode repeats the USB, Bluetooth and Ethernet work above, starting from
            // empty port and driver fields. The state left after a selection is therefore the one
            // it produces, and changes to the listing belong in both methods.
            HandleSelectedNode(e.Node);
        }
        /// <summary>
        /// Rebuilds listBox1, panel1 and the button states from Modelnamelist_i.SelectedNode and
        /// the selected interface. It runs at the end of every AfterSelect and again after a
        /// successful driver install, so a tree node must be selected whenever it is called.
        /// </summary>
        private void HandleSelectedNode(TreeNode node)
        {
            if (InterfaceType_Select.SelectedItem.ToString() == "USB")
            {
                // Under USB, a detection failure leaves the port and driver empty while
                // USBDeviceName_v still takes the new model name.
                listBox1.Items.Clear();
                // Only the printer detected for this selection supplies the port and driver.
                USBPortName_v = USBDriverName_v = string.Empty;
                if (Modelnamelist_i.SelectedNode.Parent != null)
                {
                    string parentNodeText = Modelnamelist_i.SelectedNode.Parent.Text;

                    if (parentNodeText == "Calsavel")
                    {
                        listBox1.Items.Clear();

                        if ((Directory.Exists("C:/POS Printer Driver V11.2.0.0")))
                        {



                            listBox1.Items.Add("Installed Driver");
                            listBox1.Items.Add("Driver Name : POS-80 11.2.0.0");
                            panel1.Controls.Add(usb);
                            string abc = Modelnamelist_i.SelectedNode.Text + "_USB";
                            usb.SomeCoolTextValue = abc; usb.EnabledText = false;
                            string vendorId = "0416";
                            string productId = "5011";

                            // The name is set before detection starts, so USBDeviceName_v is never
                            // empty after this branch runs, whatever the detection result.
                            USBDeviceName_v = usb.SomeCoolTextValue;

                            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_PnPEntity Where DeviceID Like \"USB%\""))
                            {
                                using (ManagementObjectCollection collection = searcher.Get())
                                {
                                    // When the id pair is not found, the port and driver keep the
                                    // empty values from the reset above, and the list shows
                                    // "USBPort:Printer NOT Detected".
                                    if (IsUsbDeviceDetected(vendorId, productId))
                                    {


                                        foreach (ManagementBaseObject device in collection)
                                        {
                                            foreach (PropertyData data in device.Properties)
                                            {
                                                if (data.Name == "Caption")

                                                {

                                                    if (data.Value.ToString() == "No Printer Attached")
                                                    {
                                                        foreach (PropertyData data1 in device.Properties)
                                                        {


                                                            if (data1.Name.ToString() == "DeviceID")
                                                            {
                                                                // If several entities carry the "No Printer
                                                                // Attached" caption, each one overwrites the port,
                                                                // so the last one enumerated wins, and listBox1 gets
                                                                // a USBPort line and a Printer Name line for each.
                                                                lastCharacters = data1.Value.ToString().Substring(data1.Value.ToString().Length - 6);
                                                                usb.SomePortValue = lastCharacters;
                                                                USBDriverName_v = "POS-80 11.2.0.0";
                                                                USBPortName_v = lastCharacters;
                                                                listBox1.Items.Add($"USBPort: {lastCharacters}");
                                                                listBox1.Items.Add($"Printer Name : {usb.SomeCoolTextValue}");

                                                                usb.EnabledText = true;
                                                            }

                                                        }

                                                    }
                                                    usb.EnabledText = false;

                                                }


                                            }
                                        }


                                    }
                                    else
                                    {
                                        // Printer is not detected
                                        MessageBox.Show("Printer Not Detected", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        listBox1.Items.Add("USBPort:Printer NOT Detected");
                                    }

                                }
                            }
                            // As in Modelnamelist_i_AfterSelect, Next is enabled whenever the
                            // driver folder exists, whatever the detection found.
                            Nextbutton.Enabled = true;
                        }
                        else
                        {
                            listBox1.Items.Add("Driver Not install");
                            listBox1.Items.Add("---------------------------------------------------------------");
                            listBox1.Items.Add("Click on Driver Install button for");
                            listBox1.Items.Add("Driver  Installation ");
                            Install_button.Enabled = true;
                        }
                    }

                    if (parentNodeText == "Pragati")
                    {
                        listBox1.Items.Clear();

                        if ((Directory.Exists("C:/POS Printer Driver V11.2.0.0")))
                        {



                            listBox1.Items.Add("Installed Driver");
                            listBox1.Items.Add("Driver Name : POS-80 11.2.0.0");
                            panel1.Controls.Add(usb);
                            string abc = Modelnamelist_i.SelectedNode.Text + "_USB";
                            usb.SomeCoolTextValue = abc; usb.EnabledText = false;
                            string vendorId = "0416";
                            string productId = "5011";

                            USBDeviceName_v = usb.SomeCoolTextValue;

                            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_PnPEntity Where DeviceID Like \"USB%\""))
                            {
                                using (ManagementObjectCollection collection = searcher.Get())
                                {
                                    if (IsUsbDeviceDetected(vendorId, productId))
                                    {


                                        foreach (ManagementBaseObject device in collection)
                                        {
                                            foreach (PropertyData data in device.Properties)
                                            {
                                                if (data.Name == "Caption")

                                                {

                                                    if (data.Value.ToString() == "No Printer Attached")
                                                    {
                                                        foreach (PropertyData data1 in device.Properties)
                                                        {


                                                            if (data1.Name.ToString() == "DeviceID")
                                                            {
                                                                lastCharacters = data1.Value.ToString().Substring(data1.Value.ToString().Length - 6);
                                                                usb.SomePortValue = lastCharacters;
                                                                listBox1.Items.Add($"USBPort: {lastCharacters}");
                                                                listBox1.Items.Add($"Printer Name : {usb.SomeCoolTextValue}");
                                                                USBDriverName_v = "POS-80 11.2.0.0";
                                                                USBPortName_v = lastCharacters;


                                                                usb.EnabledText = true;
                                                            }

                                                        }


                                                    }
                                                    usb.EnabledText = false;

                                                }


                                            }
                                        }


                                    }
                                    else
                                    {
                                        // Printer is not detected
                                        MessageBox.Show("Printer Not Detected", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        listBox1.Items.Add("USBPort:Printer NOT Detected");
                                    }

                                }
                            }
                            Nextbutton.Enabled = true;
                        }
                        else
                        {
                            listBox1.Items.Add("Driver Not install");
                            listBox1.Items.Add("---------------------------------------------------------------");
                            listBox1.Items.Add("Click on Driver Install button for");
                            listBox1.Items.Add("Driver  Installation ");
                            Install_button.Enabled = true;
                        }

                    }

                    if ((parentNodeText == "Sampann"))
                    {
                        listBox1.Items.Clear();

                        if ((Directory.Exists("C:/POS Printer Driver V11.2.0.0")))
                        {




                            listBox1.Items.Add("Installed Driver ");
                            // This driver name must match the POS-58 line that
                            // PrintDocument_PrintPage prints for Sampann models.
                            listBox1.Items.Add("Driver Name : POS-58 11.2.0.0");
                            panel1.Controls.Add(usb);

                            string abc = Modelnamelist_i.SelectedNode.Text + "_USB";
                            usb.SomeCoolTextValue = abc; usb.EnabledText = false;
                            string vendorId = "0416";
                            string productId = "5011";

                            USBDeviceName_v = usb.SomeCoolTextValue;

                            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_PnPEntity Where DeviceID Like \"USB%\""))
                            {
                                using (ManagementObjectCollection collection = searcher.Get())
                                {
                                    if (IsUsbDeviceDetected(vendorId, productId))
                                    {


                                        foreach (ManagementBaseObject device in collection)
                                        {
                                            foreach (PropertyData data in device.Properties)
                                            {
                                                if (data.Name == "Caption")

                                                {

                                                    if (data.Value.ToString() == "No Printer Attached")
                                                    {
                                                        foreach (PropertyData data1 in device.Properties)
                                                        {


                                                            if (data1.Name.ToString() == "DeviceID")
                                                            {
                                                                lastCharacters = data1.Value.ToString().Substring(data1.Value.ToString().Length - 6);
                                                                usb.SomePortValue = lastCharacters;
                                                                listBox1.Items.Add($"USBPort: {lastCharacters}");
                                                                listBox1.Items.Add($"Printer Name : {usb.SomeCoolTextValue}");

                                                                // Only Sampann stores POS-58. This value is the /m
                                                                // argument printui receives on Next.
                                                                USBDriverName_v = "POS-58 11.2.0.0";
                                                                USBPortName_v = lastCharacters;
                                                                usb.EnabledText = true;
                                                            }

                                                        }

                                                    }

                                                    usb.EnabledText = false;

                                                }


                                            }
                                        }


                                    }
                                    else
                                    {
                                        // Printer is not detected
                                        MessageBox.Show("Printer Not Detected", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        listBox1.Items.Add("USBPort:Printer NOT Detected");
                                    }

                                }
                            }
                            Nextbutton.Enabled = true;
                        }
                        else
                        {
                            listBox1.Items.Add("Driver Not install");
                            listBox1.Items.Add("---------------------------------------------------------------");
                            listBox1.Items.Add("Click on Driver Install button for");
                            listBox1.Items.Add("Driver  Installation ");
                            Install_button.Enabled = true;
                        }
                    }
                }
                else
            {
                // Parent is null, handle accordingly
                listBox1.Items.Clear();
                listBox1.Items.Add("Please Select Model Name\n");

                
            }

        }
            // Repeats the Bluetooth branch of Modelnamelist_i_AfterSelect. The list is cleared
            // here, before the driver lines are added, so the parent-null case gets the same
            // single prompt line.
            if (InterfaceType_Select.SelectedItem.ToString() == "Bluetooth")
            {
                if (Modelnamelist_i.SelectedNode.Parent != null)
                {
                    string parentNodeText = Modelnamelist_i.SelectedNode.Parent.Text;
                    listBox1.Items.Clear();
                    if (parentNodeText == "Calsavel")
                    {
                        if ((Directory.Exists("C:/POS Printer Driver V11.2.0.0")))
                        {


                            panel1.Controls.Add(blu);
                            // Sets the same "_BT" name again that Modelnamelist_i_AfterSelect set
                            // just before.
                            blu.PrinterName = Modelnamelist_i.SelectedNode.Text + "_BT";
                            int WaitingTime = blu.TimerInterval;
                            listBox1.Items.Add("Installed Driver");
                            listBox1.Items.Add("Driver Name : POS-80 11.2.0.0");

                        }
                        else
                        {
                            listBox1.Items.Add("Driver Not install");
                            listBox1.Items.Add("---------------------------------------------------------------");
                            listBox1.Items.Add("Click on Driver Install button for");
                            listBox1.Items.Add("Driver  Installation ");
                            Install_button.Enabled = true;
                        }
                    }
                    if (parentNodeText == "Pragati")
                    {
                        if ((Directory.Exists("C:/POS Printer Driver V11.2.0.0")))
                        {


                            panel1.Controls.Add(blu);
                            blu.PrinterName = Modelnamelist_i.SelectedNode.Text + "_BT";
                            int WaitingTime = blu.TimerInterval;
                            listBox1.Items.Add("Installed Driver");
                            listBox1.Items.Add("Driver Name : POS-80 11.2.0.0");

                        }
                        else
                        {
                            listBox1.Items.Add("Driver Not install");
                            listBox1.Items.Add("---------------------------------------------------------------");
                            listBox1.Items.Add("Click on Driver Install button for");
                            listBox1.Items.Add("Driver  Installation ");
                            Install_button.Enabled = true;
                        }
                    }

                    if (parentNodeText == "Sampann")
                    {
                        if ((Directory.Exists("C:/POS Printer Driver V11.2.0.0")))
                        {

                            panel1.Controls.Add(blu);
                            blu.PrinterName = Modelnamelist_i.SelectedNode.Text + "_BT";
                            int WaitingTime = blu.TimerInterval;
                            listBox1.Items.Add("Installed Driver");
                            listBox1.Items.Add("Driver Name : POS-58 11.2.0.0");

                        }
                        else
                        {
                            listBox1.Items.Add("Driver Not install");
                            listBox1.Items.Add("---------------------------------------------------------------");
                            listBox1.Items.Add("Click on Driver Install button for");
                            listBox1.Items.Add("Driver  Installation ");
                            Install_button.Enabled = true;
                        }
                    }
                }
                else
                {
                    // Parent is null, handle accordingly
                    listBox1.Items.Clear();
                    listBox1.Items.Add("Please Select Model Name\n");

                }

            }
            // Repeats the Ethernet branch of Modelnamelist_i_AfterSelect, minus the
            // printerSettings assignment.
            if (InterfaceType_Select.SelectedItem.ToString() == "Ethernet")
            {
                listBox1.Items.Clear();
                if (Modelnamelist_i.SelectedNode.Parent != null)
                {
                    string parentNodeText = Modelnamelist_i.SelectedNode.Parent.Text;

                    if (parentNodeText == "Calsavel")
                    {
                        if ((Directory.Exists("C:/POS Printer Driver V11.2.0.0")))
                        {

                            // The same "_Ethernet" name that Modelnamelist_i_AfterSelect assigned
                            // a moment earlier.
                            f1.EthernetPrinterName = Modelnamelist_i.SelectedNode.Text + "_Ethernet";




                            listBox1.Items.Add("Installed Driver");
                            listBox1.Items.Add("Driver Name : POS-80 11.2.0.0");
                            listBox1.Items.Add("Printer Name :" + f1.EthernetPrinterName);
                            // TopLevel is cleared again before Controls.Add, which keeps this
                            // method usable when it is called on its own after the driver install.
                            f1.TopLevel = false;
                            panel1.Controls.Add(f1);
                            f1.Show();
                            Nextbutton.Enabled = true;
                        }
                        else
                        {
                            listBox1.Items.Add("Driver Not install");
                            listBox1.Items.Add("---------------------------------------------------------------");
                            listBox1.Items.Add("Click on Driver Install button for");
                            listBox1.Items.Add("Driver  Installation ");
                            Install_button.Enabled = true;
                        }

                    }
                    else
                    {
                        // Parent is not a model group for this interface
                        listBox1.Items.Clear();
                        listBox1.Items.Add("Please Select Model Name\n");

                    }
                }

            }

        }

        /// <summary>
        /// Walks every Win32_USBControllerDevice association and returns true on the first one
        /// whose Dependent text contains both "VID_" plus vid and "PID_" plus pid. Dependent holds
        /// the device's WMI object path, which embeds its PnP DeviceID.
        /// </summary>
        public static bool IsUsbDeviceDetected(string vid, string pid)
        {
            bool deviceDetected = false;

            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_USBControllerDevice"))
                using (ManagementObjectCollection devices = searcher.Get())
                foreach (ManagementObject device in devices)
                {
                    string deviceId = device["Dependent"].ToString();
                    // For vid "0416" and pid "5011", a path containing "VID_0416&PID_5011"
                    // matches. Contains compares case-sensitively, so the letters in the ids must
                    // match the case in the path.
                    if (deviceId.Contains("VID_" + vid) && deviceId.Contains("PID_" + pid))
                    {
                        deviceDetected = true;
                        break;
                    }
                }
            }
            catch (ManagementException ex)
            {
                // Handle the exception if the WMI query fails.
                Console.WriteLine("An error occurred while querying the WMI: " + ex.Message);
            }
            // A failed WMI query is written to the console and reported as false, the same as an
            // absent device, so callers show "Printer Not Detected".
            return deviceDetected;
         
        }
        /// <summary>
        /// Subscribed in the constructor. Clearing here removes the driver and port lines the
        /// selection handlers wrote.
        /// </summary>
        private void blu_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clear the listBox1 when an item is selected in blu_SelectedIndexChanged
            listBox1.Items.Clear();
        }

        /// <summary>
        /// Appends one line to listBox1 without clearing it first. Use listbox_clear when the
        /// earlier lines should go.
        /// </summary>
        public void AddItemToListBox(string item)
        {
            listBox1.Items.Add(item);
        }
        /// <summary>
        /// Prints the test page of PrintDocument_PrintPage on the newly installed printer, then
        /// disables Next.
        /// </summary>
        private void PrintMethod(string PrinterName_toPrint)
        {

            // Must be set before Print, because Print raises PrintPage synchronously and the
            // handler reads the name from this field.
            InstalledPrinterName = PrinterName_toPrint;
            // Mono keeps the printer list it read first; reading it again finds the new printer.
            PrinterSettings.StringCollection installedPrinters = PrinterSettings.InstalledPrinters;
            // When no installed printer has this name, PrinterSettings.IsValid is false and Print
            // throws InvalidPrinterException. This method does not catch it.
            var printerSettings = new PrinterSettings
            {
                PrinterName = PrinterName_toPrint
            };
            PrintDocument printDocument = new PrintDocument { PrinterSettings = printerSettings };
            printDocument.PrintPage += PrintDocument_PrintPage;
            // PrintPage never sets HasMorePages, so each call prints exactly one page.
            printDocument.Print();
            Nextbutton.Enabled = false;
        }
        /// <summary>
        /// Draws one block of text at (10, 10). The layout follows the product group of the model
        /// selected in the tree at print time, and the interface line reads InterfaceType_Select at
        /// print time too.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Create a graphics object from the PrintPageEventArgs
            Graphics graphics = e.Graphics;


            // Create a font for printing
            Font printFont = new Font("Arial", 9, FontStyle.Regular);

            // Create a brush for the text color
            SolidBrush brush = new SolidBrush(Color.Black);

            // Define the position to start printing
            float x = 10; // X coordinate
            float y = 10; // Y coordinate

            // Calculate the height of the font
            float fontHeight = printFont.GetHeight(graphics);

            // Build the text to print
            StringBuilder printText = new StringBuilder();
            // Reads SelectedNode.Parent, so a model node must still be selected when printing.
            // Sampann gets 7-point Arial, shorter rule lines and a POS-58 driver line; every other
            // group gets 9-point Arial and a POS-80 line, matching the selection handlers.
            if (Modelnamelist_i.SelectedNode.Parent.Text == "Sampann")
            {


                printFont = new Font("Arial", 7, FontStyle.Regular);

                printText.AppendLine("*PELRELOR THERMAL PRINTER*");
                printText.AppendLine("____________________________________");
                printText.AppendLine("                                          .");
                printText.AppendLine("Model Name     : " + Modelnamelist_i.SelectedNode.Text);
                printText.AppendLine("                                          .");
                printText.AppendLine("Printer Name    : " + InstalledPrinterName);
                printText.AppendLine("                                          .");
                printText.AppendLine("Interface Type  : " + InterfaceType_Select.SelectedItem.ToString());
                printText.AppendLine("                                          .");
                printText.AppendLine("Driver Name     : POS-58 11.2.0.0 ");
                printText.AppendLine("---------------------------------");
                printText.AppendLine("!\"#$%&'*()+,-./01234567899:;<=>?@");
                printText.AppendLine("                                          .");
                printText.AppendLine("ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\");
                printText.AppendLine("                                          .");
                printText.AppendLine("]^-abcdefghijklmnopqrstuvwxyz{|}~`");
                printText.AppendLine("---------------------------------");
                printText.AppendLine("Printer successfully installed");
                printText.AppendLine("---------------------------------");
                printText.AppendLine("______________________________________");
            }
            else
            {
                printText.AppendLine("****PELRELOR THERMAL PRINTER*********");
                printText.AppendLine("________________________________________________");
                printText.AppendLine("                                                                                              .");
                printText.AppendLine("Model Name     : " + Modelnamelist_i.SelectedNode.Text);
                printText.AppendLine("                                                                                              .");
                printText.AppendLine("Printer Name    : " + InstalledPrinterName);
                printText.AppendLine("                                                                                              .");
                printText.AppendLine("Interface Type   : " + InterfaceType_Select.SelectedItem.ToString());
                printText.AppendLine("                                                                                              .");
                printText.AppendLine("Driver Name     : POS-80 11.2.0.0 ");
                printText.AppendLine("--------------------------------------------------------------");
                printText.AppendLine("!\"#$%&'*()+,-./01234567899:;<=>?@");
                printText.AppendLine("ABCDEFGHIJKLMNOPQRSTUVWXYZ");
                printText.AppendLine("[\\]^-abcdefghijklmnopqrstuvwxyz{|}~`");

                printText.AppendLine("--------------------------------------------------------------");
                printText.AppendLine("Printer successfully installed");
                printText.AppendLine("------------------------------------------------------------------");
                printText.AppendLine("________________________________________________");
            }

            // Draw the text on the printed page
            graphics.DrawString(printText.ToString(), printFont, brush, x, y);

            // Dispose of the font and brush
            printFont.Dispose();

            // graphics belongs to PrintPageEventArgs and stays undisposed here; only the brush and
            // the font in use are released.
            brush.Dispose();

        }





        /// <summary>
        /// Any click on a list line turns Next off. Selecting a USB or Ethernet model again turns
        /// it back on.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Nextbutton.Enabled = false;
        }

        /// <summary>
        /// Nodes drawn with a Gray ForeColor cannot be selected. Cancelling here also keeps
        /// AfterSelect, and with it HandleSelectedNode, from running for them.
        /// </summary>
        private void Modelnamelist_i_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (Color.Gray == e.Node.ForeColor)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Only Calsavel offers Ethernet, so the option is added or removed each time the product
        /// changes before the tree is rebuilt.
        /// </summary>
        private void ProductName_Select_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing panel1 and the tree first means a product change always drops the previous
            // model and connection control, even when the interface stays selected.
            panel1.Controls.Clear();
            // Clear existing nodes in the Modelnamelist_i TreeView
            Modelnamelist_i.Nodes.Clear();

            // Check if the selected product is "Calsavel" to show/hide the Ethernet option
            if (ProductName_Select.SelectedItem.ToString() == "Calsavel")
            {
                // Add "Ethernet" to the InterfaceType_Select ComboBox if it's not already present
                if (!InterfaceType_Select.Items.Contains("Ethernet"))
                {
                    // The Items.Contains check stops a second "Ethernet" entry from appearing when
                    // Calsavel is chosen again.
                    InterfaceType_Select.Items.Add("Ethernet");
                }
            }
            else
            {
                // Remove "Ethernet" from the InterfaceType_Select ComboBox if present
                InterfaceType_Select.Items.Remove("Ethernet");
            }
            // Removing "Ethernet" while it is selected clears the interface selection and runs
            // InterfaceType_Select_SelectedIndexChanged, which returns on the null selection. This
            // check then skips the rebuild, and the user must pick an interface again.
            if (InterfaceType_Select.SelectedItem != null)
            {
                // Update the TreeView based on the selected product and interface type
                if (ProductName_Select.SelectedItem.ToString() == "Calsavel")
                {
                    if (InterfaceType_Select.SelectedItem.ToString() == "Ethernet")
                    {
                        Modelnamelist_i.Nodes.Clear();
                        Modelnamelist_i.Nodes.Add("Calsavel");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Calsavel Premium");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Calsavel ULTRA Premium");
                        Modelnamelist_i.Nodes[0].Expand();
                    }

                    if (InterfaceType_Select.SelectedItem.ToString() == "USB")
                    {
                        Modelnamelist_i.Nodes.Clear();
                        Modelnamelist_i.Nodes.Add("Calsavel");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Calsavel Regular");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Calsavel Premium");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Calsavel ULTRA Premium");
                        Modelnamelist_i.Nodes[0].Expand();

                    }
                    if (InterfaceType_Select.SelectedItem.ToString() == "Bluetooth")
                    {
                        Modelnamelist_i.Nodes.Clear();
                        Modelnamelist_i.Nodes.Add("Calsavel");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Calsavel Premium");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Calsavel ULTRA Premium");
                        Modelnamelist_i.Nodes[0].Expand();

                    }

                    Nextbutton.Enabled = false;
                }

                if (ProductName_Select.SelectedItem.ToString() == "Sampann")
                {



                    if (InterfaceType_Select.SelectedItem.ToString() == "USB")
                    {

                        Modelnamelist_i.Nodes.Clear();
                        Modelnamelist_i.Nodes.Add("Sampann");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann 1100");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann 1200");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann 2600");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann P 1100");
                        Modelnamelist_i.Nodes[0].Expand();

                    }
                    if (InterfaceType_Select.SelectedItem.ToString() == "Bluetooth")
                    {
                        Modelnamelist_i.Nodes.Clear();
                        Modelnamelist_i.Nodes.Add("Sampann");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann 1100");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann 1200");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann 2600");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Sampann P 1100");
                        Modelnamelist_i.Nodes[0].Expand();


                    }
                    Nextbutton.Enabled = false;
                }

                if (ProductName_Select.SelectedItem.ToString() == "Pragati")
                {
                    if (InterfaceType_Select.SelectedItem.ToString() == "Ethernet")
                    {
                        Modelnamelist_i.Nodes.Clear();
                    }

                    if (InterfaceType_Select.SelectedItem.ToString() == "USB")
                    {
                        Modelnamelist_i.Nodes.Clear();
                        Modelnamelist_i.Nodes.Add("Pragati");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Pragati 2000");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Pragati 2600");
                        Modelnamelist_i.Nodes[0].Expand();

                    }
                    if (InterfaceType_Select.SelectedItem.ToString() == "Bluetooth")
                    {
                        Modelnamelist_i.Nodes.Clear();
                        Modelnamelist_i.Nodes.Add("Pragati");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Pragati 2000");
                        Modelnamelist_i.Nodes[0].Nodes.Add("Pragati 2600");
                        Modelnamelist_i.Nodes[0].Expand();

                    }

                    Nextbutton.Enabled = false;
                }

            }
        }
        /// <summary>
        /// Public hook that turns Next on. Within this class, Next is enabled directly only for USB
        /// and Ethernet models.
        /// </summary>
        public void nextbutton_click()
        {
            Nextbutton.Enabled = true;
        }
        /// <summary>
        /// Counterpart of nextbutton_click for other code that holds the form.
        /// </summary>
        public void nextbutton_false()
        {
            Nextbutton.Enabled = false;
        }
        /// <summary>
        /// Empties listBox1, like blu_SelectedIndexChanged does, but callable from outside the
        /// form.
        /// </summary>
        public void listbox_clear()
        {
            listBox1.Items.Clear();
        }

        /// <summary>
        /// Wired to PrinterSetup_Button, which is enabled only while checkBox1 is checked. Each
        /// click creates and shows another BluetoothPage with no owner. The local f1 shadows the
        /// field of the same name, so the field used by the Ethernet branches is left untouched.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            BluetoothPage f1 = new BluetoothPage();
            f1.Show();
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checking the box switches to setting up an already installed printer. Product and
        /// interface choice are locked, and the tree, list and panel are emptied. Unchecking
        /// unlocks the combo boxes but refills nothing; the tree returns only on the next product
        /// or interface change, and picking the same interface again raises no change event.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                PrinterSetup_Button.Enabled = true;
                ProductName_Select.Enabled = false;
                InterfaceType_Select.Enabled = false;
                Nextbutton.Enabled = false;
                panel1.Controls.Clear();
                Modelnamelist_i.Nodes.Clear();
                listBox1.Items.Clear();
            }
            // Code to execute if the checkbox is not checked
            if (!checkBox1.Checked)
            {
                PrinterSetup_Button.Enabled = false;
                ProductName_Select.Enabled = true;
                InterfaceType_Select.Enabled = true;
            }
        }
    }
}
