/*
 * Lets the user find a Bluetooth printer, pair it, and install it as a Windows printer on its
 * serial port. Discovery fills _bluetoothDevices and the list view. Selecting a name looks up the
 * matching device and asks PairedDeviceCheckin whether the registry already knows it. If it does
 * not, the Pair button is offered; if it does, DeviceInformation reads the COM port and chooses a
 * driver. DeviceInformation stores DeviceName_i, ComPort_i and DriverName_i, which
 * ForInstallButton later passes to printui, so a successful lookup must come before installing.
 * Status text and the next-step state go to the MAINPage given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;
using InTheHand.Net.Bluetooth;
using Microsoft.Win32;
using Timer = System.Windows.Forms.Timer;

namespace PriviRex
{
    public partial class BLuetooth : UserControl
    {
        /// <summary>
        /// AdressofBTname holds the address of the last selected or paired device, and the second
        /// registry branch of PairedDeviceCheckin searches for it. PortNum is filled by
        /// DeviceInformation for the status lines.
        /// </summary>
        private string Devices, PortNum, AdressofBTname;
        /// <summary>
        /// DeviceName_i, ComPort_i and DriverName_i are written together by DeviceInformation and
        /// read by ForInstallButton. An empty DeviceName_i means no paired port was found for the
        /// current selection.
        /// </summary>
        private string DeviceName_i = string.Empty;
        private string ComPort_i = string.Empty;
        private string DriverName_i = string.Empty;
        /// <summary>
        /// The owning page, which receives status lines and whose next button is enabled or
        /// disabled from here.
        /// </summary>
        private MAINPage parentForm;

        /// <summary>
        /// Holds every device returned by the last discovery, not only the ones shown in the list.
        /// The handlers look devices up here by their display name.
        /// </summary>
        private List<InTheHand.Net.Sockets.BluetoothDeviceInfo> _bluetoothDevices;
        /// <summary>
        /// True only while DeviceCall is between starting and finishing a search.
        /// </summary>
        private bool _isSearchingforDevice;
        public event EventHandler SelectedIndexChanged;
        /// <summary>
        /// Raised by the Install button, which starts hidden; this control installs nothing on that
        /// click itself.
        /// </summary>
        public event EventHandler ButtonClicked;



        public bool IsSearchingforDevices
        {
            get { return _isSearchingforDevice; }
            set { _isSearchingforDevice = value; }
        }


        /// <summary>
        /// Starts a discovery right away, so the list begins filling as soon as the control is
        /// built. The Pair button and its hint stay hidden until an unpaired printer is selected.
        /// </summary>
        public BLuetooth(MAINPage form1)
        {
            InitializeComponent();
            listView1.View = View.Details;
            Pair_button.Visible = false;
            label2.Visible = false;
            _bluetoothDevices = new List<InTheHand.Net.Sockets.BluetoothDeviceInfo>();
            parentForm = form1;
            DeviceCall();
        }


        public ListView MyListView
        {
            get { return listView1; }
        }

        public string PrinterName
        {
            get { return PrinterName_i.Text; }
            set { PrinterName_i.Text = value; }
        }

        public int Bar
        {
            get { return progressBar1.Value; }
        }

        public int TimerInterval
        {
            get { return timer1.Interval; }
        }

        /// <summary>
        /// Builds a new list of the item texts on each read, so changing the returned list does not
        /// touch the control.
        /// </summary>
        public List<string> ListViewItems
        {

            get
            {
                List<string> temp = new List<string>();
                foreach (ListViewItem lvi in listView1.Items)
                {
                    temp.Add(lvi.Text);
                }
                return temp;
            }
        }



        /// <summary>
        /// Clears both lists before searching, so a failed search leaves them empty rather than
        /// showing old results. Only devices whose class of device prints as "40680" and whose name
        /// starts with "BTp" or "BTP" are shown. For example, "BTprinter" with that class is
        /// listed, "BTx1" is not, and names shorter than three characters are skipped.
        /// </summary>
        private async void DeviceCall()
        {

            progressBar1.Minimum = 0;
            timer1.Start();
            IsSearchingforDevices = true;
            listView1.Items.Clear();
            _bluetoothDevices.Clear();
            try
            {
                InTheHand.Net.Sockets.BluetoothDeviceInfo[] temp = await SearchDevicesAsync();
                _bluetoothDevices.AddRange(temp);
                progressBar1.Value = 20;
                System.Threading.Thread.Sleep(5000);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Couldn't search for bluetooth devices: " + ex.Message);
            }
            if (_bluetoothDevices.Count > 0)
            {
                foreach (var device in _bluetoothDevices)
                {
                    InTheHand.Net.Bluetooth.ClassOfDevice CL = device.ClassOfDevice;
                    string dname = device.DeviceName;
                    if (dname.Length >= 3)
                    {
                        string B = dname.Substring(0, 3);
                        if (CL.ToString() == "40680")
                        {
                            if (B == "BTp" || B == "BTP")
                            {
                                string DeviName = device.DeviceName;
                                // Duplicate names from one scan add only one row, but every
                                // matching device stays in _bluetoothDevices.
                                if (listView1.Items.Cast<ListViewItem>().All(item => item.Text != DeviName))
                                {
                                    listView1.Items.Add(DeviName);
                                }

                            }
                        }
                    }
                }
            }
            // Reached after a failed search too, so the flag, progress bar and timer are reset
            // either way.
            IsSearchingforDevices = false;
            progressBar1.Value = 100;
            timer1.Stop();
        }

        /// <summary>
        /// Discovery runs on a worker thread so the UI can update while it waits; the client is
        /// closed once discovery returns or fails.
        /// </summary>
        public async Task<InTheHand.Net.Sockets.BluetoothDeviceInfo[]> SearchDevicesAsync()
        {
            InTheHand.Net.Sockets.BluetoothClient bluetoothClient = new InTheHand.Net.Sockets.BluetoothClient();
            try
            {
                InTheHand.Net.Sockets.BluetoothDeviceInfo[] devices = await Task.Run(() =>
                {
                    return bluetoothClient.DiscoverDevices();
                });
                return devices;
            }
            finally
            {
                bluetoothClient.Close();
            }
        }

        /// <summary>
        /// Clears the parent's status list, then handles each discovered device whose name equals
        /// the selected text. It records the device's address and branches on pairing. An unpaired
        /// device shows the Pair button and disables the next step; a paired one hides the button,
        /// loads port and driver data and moves the parent on. Several devices with the same name
        /// each run this branch.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            parentForm.listbox_clear();
            if (listView1.SelectedItems.Count > 0)
            {
                string selectedItem = listView1.SelectedItems[0].Text;
                foreach (InTheHand.Net.Sockets.BluetoothDeviceInfo Bluetooth in _bluetoothDevices)
                {
                    string Selectedbluetooth = Bluetooth.DeviceName.ToString();
                    if (listView1.SelectedItems[0].Text == Selectedbluetooth)

                    {
                        string Address = Bluetooth.DeviceAddress.ToString();
                        AdressofBTname = Address;
                        // PairedDeviceCheckin returns true when no registry entry was found, so
                        // true here means not yet paired.
                        if (PairedDeviceCheckin())
                        {
                            Pair_button.Visible = true;
                            label2.Visible = true;
                            parentForm.AddItemToListBox("Printer Not Paired");
                            parentForm.AddItemToListBox("-----------------------------------------------------------------------");
                            parentForm.AddItemToListBox("Click on Pair Button");
                            parentForm.nextbutton_false();

                        }
                        else
                        {
                            Pair_button.Visible = false;
                            label2.Visible = false;
                            DeviceInformation(Address);
                            parentForm.nextbutton_click();
                        }
                    }

                }


            }

        }

        /// <summary>
        /// Returns false as soon as a registry entry matches the selected printer, and true
        /// otherwise, including when neither key exists. The second key is read only when the first
        /// is absent. In it, a match means the address appears in the subkey's full path, which
        /// RegistryKey.ToString returns.
        /// </summary>
        private bool PairedDeviceCheckin()
        {
            bool returnvalue = true;
            string tempname = string.Empty;
            tempname = listView1.SelectedItems[0].Text;
            RegistryKey CheckDisplay = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\DeviceClasses\{00f40965-e89d-4487-9890-87c3abb211f4}");
            RegistryKey CheckbluetoothKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\DeviceClasses\{86e0d1e0-8089-11d0-9ce4-08003e301f73}");
            if (CheckDisplay != null)
            {
                string[] subkeys = CheckDisplay.GetSubKeyNames();
                foreach (string subkey in subkeys)
                {
                    // A subkey without the "#\Device Parameters" path or the FriendlyName value
                    // matches no name.
                    string tempvalue = CheckDisplay.OpenSubKey(subkey).OpenSubKey("#")?.OpenSubKey("Device Parameters")?.GetValue("FriendlyName")?.ToString();
                    // The comparison is exact and case-sensitive against the list item text, so a
                    // FriendlyName that differs only in case counts as unpaired.
                    if (tempname == tempvalue)
                    {
                        returnvalue = false;
                        break;
                    }
                }

            }
            else if (CheckbluetoothKey != null)
            {
                string[] subkeys = CheckbluetoothKey.GetSubKeyNames();
                foreach (string subkey in subkeys)
                {
                    var subKey2 = CheckbluetoothKey.OpenSubKey(subkey);
                    if (subKey2.ToString().Contains(AdressofBTname.ToString()))
                    {
                        subKey2.OpenSubKey("#").OpenSubKey("Control").GetValue("Linked");
                        returnvalue = false;
                        break;
                    }
                }

            }
            CheckDisplay?.Close();
            CheckbluetoothKey?.Close();
            return returnvalue;
        }
        private void progressBar1_Click(object sender, EventArgs e)
        {

        }
        private void timer1_Tick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Repeats the selection handler's pairing branch for the current selection. It neither
        /// clears the parent's status list nor updates AdressofBTname, so the second registry
        /// branch of PairedDeviceCheckin uses the address stored by the last selection or pairing.
        /// </summary>
        public void Selecteitem()
        {
            if (listView1.SelectedItems.Count > 0)
            {
                string selectedItem = listView1.SelectedItems[0].Text;
                foreach (InTheHand.Net.Sockets.BluetoothDeviceInfo Bluetooth in _bluetoothDevices)
                {
                    string Selectedbluetooth = Bluetooth.DeviceName.ToString();
                    if (listView1.SelectedItems[0].Text == Selectedbluetooth)

                    {
                        string Address = Bluetooth.DeviceAddress.ToString();

                        if (PairedDeviceCheckin())
                        {
                            Pair_button.Visible = true;
                            label2.Visible = true;
                            parentForm.AddItemToListBox("Printer Not Paired");
                            parentForm.AddItemToListBox("-----------------------------------------------------------------------");
                            parentForm.AddItemToListBox("Click on Pair Button");
                            parentForm.nextbutton_false();

                        }
                        else
                        {
                            Pair_button.Visible = false;
                            label2.Visible = false;
                            DeviceInformation(Address);
                            parentForm.nextbutton_click();
                        }
                    }

                }


            }

        }



        /// <summary>
        /// Searches the fixed Bluetooth enumeration key for a child whose Bluetooth_UniqueID
        /// contains the given address. On a match it reads PortName and captures the printer name
        /// from the text box at that moment, so later edits to the text box reach ForInstallButton
        /// only after this runs again. No match leaves DeviceName_i empty.
        /// </summary>
        public void DeviceInformation(string Address)
        {
            string Reg = @"SYSTEM\ControlSet001\Enum\BTHENUM\{00001101-0000-1000-8000-00805f9b34fb}_VID&000205ac_PID&0239";
            RegistryKey Key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Reg);
            DeviceName_i = string.Empty;
            if (Key != null)
            {
                string[] subkeys = Key.GetSubKeyNames();
                foreach (string subkey in subkeys)
                {
                    RegistryKey subkey1 = Key.OpenSubKey(subkey);
                    RegistryKey subkey2 = subkey1.OpenSubKey("Device Parameters");
                    // A subkey without Device Parameters or the Bluetooth_UniqueID value matches no
                    // address.
                    if ((subkey2?.GetValue("Bluetooth_UniqueID")?.ToString() ?? "").Contains(Address.ToString()))
                    {

                        object ComPort = subkey2.GetValue("PortName");
                        PortNum = ComPort.ToString();
                        DeviceName_i = PrinterName_i.Text;
                        // A case-sensitive substring test: a name of "Sampann 58" selects the
                        // POS-58 driver, while "sampann" or any other name gets POS-80.
                        if (DeviceName_i.Contains("Sampann"))
                        {
                            DriverName_i = "POS-58 11.2.0.0";
                        }
                        else
                        {
                            DriverName_i = "POS-80 11.2.0.0";
                        }
                        // DeviceName_i is cleared above and set only when a match is found here, so
                        // ForInstallButton refuses to install a device without a port.
                        ComPort_i = ComPort.ToString();
                        parentForm.AddItemToListBox("Paired");

                        parentForm.AddItemToListBox("DriverName :" + DriverName_i);
                        parentForm.AddItemToListBox("MacAddress: " + Address);
                        parentForm.AddItemToListBox("Model Name :" + PrinterName_i.Text);
                        parentForm.AddItemToListBox("COM Port : " + PortNum);

                    }
                }
            }


        }


        /// <summary>
        /// The message box blocks until it is dismissed, before pairing starts. An already
        /// authenticated device returns true without a request; otherwise the result of PairRequest
        /// with the PIN string "0000" decides.
        /// </summary>
        private bool PairDevice(InTheHand.Net.BluetoothAddress Address)
        {
            MessageBox.Show("Please check system notification ", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            var device = new InTheHand.Net.Sockets.BluetoothDeviceInfo(Address);
            bool k;
            if (!device.Authenticated)
            {

                k = InTheHand.Net.Bluetooth.BluetoothSecurity.PairRequest(Address, "0000");
                if (!k)
                {
                    return false;

                }
            }
            return true;
        }

        /// <summary>
        /// DeviceCall clears the list and reruns discovery from scratch.
        /// </summary>
        private void Scan_button_Click(object sender, EventArgs e)
        {
            progressBar1.Value = 20;
            DeviceCall();


        }

        private void Install_Button_Click(object sender, EventArgs e)
        {
            ButtonClicked?.Invoke(this, EventArgs.Empty);

        }



        /// <summary>
        /// Installs the printer through printui with the stored name, port and driver and returns
        /// true when printui succeeded.
        /// </summary>
        public bool ForInstallButton()
        {
            bool returnvalue = false;
            // DeviceInformation must have matched a registry entry first; otherwise the user is
            // asked to enter a device name.
            if (DeviceName_i != "")
            {


                if (listView1.SelectedItems.Count != 0)
                {
                    string selecteditem = listView1.SelectedItems[0].Text;
                    string strCmdText;
                    strCmdText = @"printui.dll,PrintUIEntry /if /b  ";
                    ProcessStartInfo processInfo = new System.Diagnostics.ProcessStartInfo();
                    processInfo.FileName = @"C:\Windows\system32\rundll32.exe";
                    processInfo.WorkingDirectory = @"C:\Windows\system32";
                    processInfo.Arguments = strCmdText + "\"" + DeviceName_i.Replace("\"", "") + "\" /f \"" + Environment.ExpandEnvironmentVariables(@"%windir%\inf\ntprint.inf") + "\" /r \"" + ComPort_i + ":" + "\" /m " + "\"" + DriverName_i + "\"";
                    processInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    Process proc = new System.Diagnostics.Process();
                    proc.StartInfo = processInfo;
                    proc.Start();
                    // Waits on the calling thread for rundll32 to exit, and an exit code of 0 is
                    // taken as success.
                    proc.WaitForExit();
                    returnvalue = proc.ExitCode == 0;
                    proc.Dispose();
                    if (returnvalue)
                    {
                        MessageBox.Show("Printer successfully Installed and Configured ", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Printer not Installed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show("Please Selecte Bluetooth", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
            }
            else
            {
                MessageBox.Show("Please Enter Valid Device Name", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return returnvalue;


        }


        /// <summary>
        /// Stays empty until DeviceInformation has found a port for the selected printer.
        /// </summary>
        public string PrintDevice()
        {
            return DeviceName_i;
        }

        /// <summary>
        /// Does nothing when no printer is selected.
        /// </summary>
        private void Paire_button_Click(object sender, EventArgs e)
        {
            // For the selected device, both registry checks must report it unpaired before
            // anything happens. DeviceInformation runs before the pair request. After PairDevice,
            // the handler waits and then reruns the selection handler, which clears the status
            // list and checks the registry again. Once the device is found there, that rerun loads
            // its port and driver data.
            foreach (InTheHand.Net.Sockets.BluetoothDeviceInfo Bluetooth in _bluetoothDevices)
            {
                string Selectedbluetooth = Bluetooth.DeviceName.ToString();
                if (listView1.SelectedItems.Count > 0 && listView1.SelectedItems[0].Text == Selectedbluetooth)

                {
                    InTheHand.Net.BluetoothAddress bab = Bluetooth.DeviceAddress;
                    string Address = bab.ToString();
                    if (PairedDeviceCheckin())
                    {
                        if (listView1.SelectedItems[0].Text != null)
                        {
                            if (PairedDeviceCheckin())
                            {
                                DeviceInformation(Address);
                                AdressofBTname = Address;
                                Pair_button.Visible = false;
                                parentForm.nextbutton_click();
                                if (PairDevice(bab) == false)
                                {
                                    parentForm.AddItemToListBox("Not Paired");
                                }
                                // Blocks the calling thread for ten seconds before the registry is
                                // checked again.
                                Thread.Sleep(10000);
                                EventArgs e1 = new EventArgs();
                                listView1_SelectedIndexChanged(this.listView1, e1);

                            }
                        }
                        else
                        {
                            MessageBox.Show("Please Select", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        }
                    }
                }
            }
        }
    }
}
