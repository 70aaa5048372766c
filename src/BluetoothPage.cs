/*
 * A Windows Forms page for finding Bluetooth printers, pairing them and installing a printer for
 * them. On open and on Scan it runs discovery off the UI thread and lists devices whose class and
 * name prefix pass a filter. Selecting a list entry looks up the pairing in the registry and
 * stores its port in PortNum. Connect pairs the selected device by address. Add Device then runs
 * rundll32 printui with the typed name, PortNum and the DriverName set by the radio buttons.
 * PortNum and DriverName are shared fields, so a device must be selected and a driver chosen
 * before Add Device.
 */
namespace PriviRex
{
    using InTheHand.Net;
    using InTheHand.Net.Bluetooth;
    using InTheHand.Net.Sockets;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Forms;

    public partial class BluetoothPage : Form
    {
        /// <summary>
        /// Discovery results from the latest scan. Selected list entries are matched back to these
        /// by display name to get an address.
        /// </summary>
        private List<BluetoothDeviceInfo> _bluetoothDevices;
        private string BTName_r;
        private string DeviceAdd;
        private string PortNum;
        private bool _isSearchingforDevice;
        private Label label1;
        private ProgressBar progressBar1;
        private ListView listView1;
        private ColumnHeader DeviceName_p;
        private Button Setbutton;
        private Button button1;
        private Button button2;
        private string DriverName;
        private ListBox listBox1;
        private Button button3;
        private RadioButton POS58;
        private RadioButton POS80;
        private RadioButton label_l;
        private TextBox DeviceName;
        private Label label2;

        /// <summary>
        /// Set true while DeviceCall is scanning and false when it ends; nothing shown here reads
        /// it.
        /// </summary>
        public bool IsSearchingforDevices
        {
            get => _isSearchingforDevice;
            set => _isSearchingforDevice = value;
        }

        /// <summary>
        /// Setting POS80.Checked raises radioButton2_CheckedChanged, so DriverName starts as the
        /// POS-80 driver. DeviceCall is async void: the constructor returns at its first await and
        /// the scan finishes while the form is up.
        /// </summary>
        public BluetoothPage()
        {
            InitializeComponent();
            listView1.View = View.Details;
            this._bluetoothDevices = new List<BluetoothDeviceInfo>();
            this.POS80.Checked = true;
            DeviceCall();
        }

        /// <summary>
        /// The blocking DiscoverDevices call runs on a thread-pool thread so the UI stays
        /// responsive. The finally block closes the client whether discovery returns or throws.
        /// </summary>
        public async System.Threading.Tasks.Task<BluetoothDeviceInfo[]> SearchDevicesAsync()
        {
            var Tasks = new BluetoothClient();
            try
            {
                var result = await System.Threading.Tasks.Task.Run(() => Tasks.DiscoverDevices());
                return result;
            }
            finally
            {
                Tasks.Close();
            }
        }

        /// <summary>
        /// Returns false only when PairDevice fails. A device already in the registry, a missing
        /// selection or a name not found in _bluetoothDevices all return true, with a message box
        /// for the first two.
        /// </summary>
        private bool StatusCheckPair()
        {
            bool StatusRet = true;
            if (listView1.SelectedItems.Count > 0)
            {
                string ComboboxIteam = listView1.SelectedItems[0].Text;
                
                   // A subkey without "#\Device Parameters" or its FriendlyName value matches no
                   // name.
                   RegistryKey Reg64PairedDevices =
                    Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\DeviceClasses\\" +
                                                     "{00f40965-e89d-4487-9890-87c3abb211f4}");
                string[] _SubKeyArray = Reg64PairedDevices.GetSubKeyNames();
                foreach (string regKey in _SubKeyArray)
                {
                    RegistryKey tmp1 = Reg64PairedDevices.OpenSubKey(regKey);
                    RegistryKey tmp2 = tmp1.OpenSubKey("#");
                    RegistryKey tmp3 = tmp2?.OpenSubKey("Device Parameters");
                    string FriendlyName = tmp3?.GetValue("FriendlyName")?.ToString();
                    if (ComboboxIteam == FriendlyName)
                    {
                        StatusRet = false;
                        break;
                    }
                }
                if (!StatusRet)
                {
                    MessageBox.Show("AlreadyPair", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // On success, DeviceAdd keeps the address of the first device whose name
                    // matches the selected entry.
                    if (listView1.SelectedItems[0].Text != null)
                    {
                        foreach (var device in _bluetoothDevices)
                        {
                            string Name = device.DeviceName.ToString();
                            if (listView1.SelectedItems[0].Text == Name)
                            {
                                BluetoothAddress Address = device.DeviceAddress;
                                DeviceAdd = Address.ToString();
                                if (!PairDevice(Address))
                                {
                                    return false;
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please Select", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

            }
            else
            {
                MessageBox.Show("Please Select1", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return true;
        }

        /// <summary>
        /// Clears _bluetoothDevices but not listView1, so names from earlier scans stay listed and
        /// the name check below keeps a rescan from adding them twice. If the search throws, the
        /// error is shown, the list is left empty and the bar still goes to 100.
        /// </summary>
        private async void DeviceCall()
        {
            progressBar1.Minimum = 0;
            IsSearchingforDevices = true;
            _bluetoothDevices.Clear();
            try
            {
                var aa = await SearchDevicesAsync();
                _bluetoothDevices.AddRange(aa);
            }
            catch (Exception e)
            {
                MessageBox.Show("Couldn't search for bluetooth devices: " + e.Message);
                
            }

            if (_bluetoothDevices.Count > 0)
            {
                progressBar1.Minimum = 0;
                foreach (BluetoothDeviceInfo device in _bluetoothDevices)
                {
                    ClassOfDevice DeviceClass = device.ClassOfDevice;
                    string deviceName = device.DeviceName;
                    int StringLenth = deviceName.Length;
                    // Names shorter than three characters are compared whole. For example,
                    // "BTPrinter" gives "BTP" and passes, while "BT" stays "BT" and is skipped.
                    string DeviceTag = StringLenth >= 3 ? deviceName.Substring(0, 3) : deviceName;
                    string Test = DeviceClass.ToString();
                    // Both tests must pass: the class of device, as a string, must equal this
                    // literal and the name must start with "BTp" or "BTP".
                    if (Test == "40680")
                    {
                        if (DeviceTag == "BTp" || DeviceTag == "BTP")
                        {
                            string devicename = device.DeviceName;
                            if (listView1.Items.Cast<ListViewItem>().All(item => item.Text != devicename))
                            {
                                listView1.Items.Add(devicename);
                            }
                        }
                    }


                }

            }
            IsSearchingforDevices = false;
            // The bar is never moved between start and end. It jumps from the value it had to 100,
            // its default maximum; button2 resets it to 0 before a rescan.
            progressBar1.Value = 100;
        }

        /// <summary>
        /// A device the stack already reports as authenticated returns true with no request.
        /// Otherwise the fixed PIN "0000" is sent and the result of PairRequest is returned.
        /// </summary>
        private bool PairDevice(BluetoothAddress Address)
        {
            BluetoothDeviceInfo BT = new BluetoothDeviceInfo(Address);
            bool pair = !(BT.Authenticated);
            if (pair)
            {
                bool bResult = BluetoothSecurity.PairRequest(Address, "0000");
                if (!bResult)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// PairedDevice returns true when the name is not found among paired devices, so that
        /// branch is the "not paired" case. PortNum must already hold a port from
        /// listView1_SelectedIndexChanged and DriverName must be set by a radio button.
        /// </summary>
        private void Setbutton_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                if (PairedDevice())
                {
                    MessageBox.Show("Device not connect", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {

                    string DeviceNameData = string.Empty;
                    DeviceNameData = DeviceName.Text;
                    if (DeviceNameData != "")
                    {
                        if (listView1.SelectedItems.Count != 0)
                        {
                            string DeviceNameString = listView1.SelectedItems[0].Text;
                            string commanddata = "printui.dll,PrintUIEntry /if /b  ";
                            Process proc = new Process();
                            proc.StartInfo.FileName = @"C:\Windows\system32\rundll32.exe";
                            proc.StartInfo.WorkingDirectory = @"C:\Windows\system32";
                            proc.StartInfo.Arguments = commanddata + '"' + DeviceNameData.Replace("\"", "") + "\" /f "
                                                       + Environment.ExpandEnvironmentVariables("%windir%\\inf\\ntprint.inf")
                                                       + " /r " + '"' + PortNum + ":" + '"' + " /m " + '"' + DriverName + '"';
                            proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            proc.Start();
                            // Blocks the UI thread until rundll32 exits; only exit code 0 counts
                            // as added.
                            proc.WaitForExit();
                            bool added = proc.ExitCode == 0;
                            proc.Dispose();
                            if (added)
                            {
                                MessageBox.Show("Device successfully Added", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show("Device not Added", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
                }
            }
            else
            {
                MessageBox.Show("Please Select Device", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns true when no registry FriendlyName equals the selected entry's text, and false
        /// on the first match. It reads SelectedItems[0], so callers must make sure something is
        /// selected. Each subkey it opens is closed before the next.
        /// </summary>
        private bool PairedDevice()
        {
            bool DeviceNotice = true;
            string NameBluetooth = string.Empty;
            NameBluetooth = listView1.SelectedItems[0].Text;
            RegistryKey Reg64PairedDevices = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control" +
                                                                              "\\DeviceClasses\\{00f40965-e89d-4487-9890-87c3abb211f4}");
            string[] _SubKeyArray = Reg64PairedDevices.GetSubKeyNames();
            foreach (string subKey in _SubKeyArray)
            {
                RegistryKey tmp1 = Reg64PairedDevices.OpenSubKey(subKey);
                RegistryKey tmp2 = tmp1.OpenSubKey("#");
                RegistryKey tmp3 = tmp2?.OpenSubKey("Device Parameters");
                string FriendlyNamePaired = tmp3?.GetValue("FriendlyName")?.ToString();
                tmp3?.Close();
                tmp2?.Close();
                tmp1.Close();
                if (NameBluetooth == FriendlyNamePaired)
                {
                    DeviceNotice = false;
                    break;
                }
            }
            Reg64PairedDevices.Close();
            return DeviceNotice;
        }

        /// <summary>
        /// Finds the registry entry whose Bluetooth_UniqueID contains the selected device's address
        /// and stores its PortName in PortNum. With no loop break, the last match wins. With no
        /// match PortNum is returned unchanged.
        /// </summary>
        private string forport()
        {
            if (listView1.SelectedItems.Count != 0)
            {
                foreach (BluetoothDeviceInfo device in _bluetoothDevices)
                {
                    string BTName = device.DeviceName.ToString();
                    if (listView1.SelectedItems[0].Text == BTName)
                    {
                        BluetoothAddress Address = device.DeviceAddress;
                        RegistryKey Reg64PairedDevices =
                            Registry.LocalMachine.OpenSubKey("SYSTEM\\ControlSet001\\Enum\\BTHENUM\\" +
                                                             "{00001101-0000-1000-8000-00805f9b34fb}_VID&000205ac_PID&0239");
                        string[] key = Reg64PairedDevices.GetSubKeyNames();
                        foreach (var subkey in key)
                        {
                            RegistryKey tmp1 = Reg64PairedDevices.OpenSubKey(subkey);
                            RegistryKey tmp2 = tmp1.OpenSubKey("Device Parameters");
                            string BTFindName = tmp2.GetValue("Bluetooth_UniqueID").ToString();
                            if (BTFindName.Contains(Address.ToString()))
                            {
                                var PortValue = tmp2.GetValue("PortName");
                                PortNum = PortValue.ToString();
                            }
                        }
                    }
                }
            }
            return PortNum;
        }

        /// <summary>
        /// Rebuilds the info box on each selection change. When nothing is selected or no scanned
        /// device has that name, the box stays empty.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            listBox1.Items.Clear();
            if (listView1.SelectedItems.Count != 0)
            {
                foreach (BluetoothDeviceInfo device in _bluetoothDevices)
                {
                    string BTName = device.DeviceName.ToString();
                    if (listView1.SelectedItems[0].Text == BTName)
                    {
                        BluetoothAddress Address = device.DeviceAddress;
                        // PairedDevice reads the same selection, so this branch depends only on
                        // the selected name, not on which loop device matched.
                        if (PairedDevice())
                        {
                            listBox1.Items.Add("Not Paired");
                        }
                        else
                        {
                            RegistryKey Reg64PairedDevices = Registry.LocalMachine.OpenSubKey("SYSTEM\\ControlSet001\\Enum" +
                                                                                              "\\BTHENUM\\{00001101-0000-1000-8000-00805f9b34fb}_VID&000205ac_PID&0239");
                            string[] key = Reg64PairedDevices.GetSubKeyNames();
                            foreach (var subkey in key)
                            {
                                RegistryKey tmp1 = Reg64PairedDevices.OpenSubKey(subkey);
                                RegistryKey tmp2 = tmp1.OpenSubKey("Device Parameters");
                                // Missing keys or values become an empty string, which contains no
                                // address, so such subkeys are skipped.
                                string BTFindName = tmp2?.GetValue("Bluetooth_UniqueID")?.ToString() ?? "";
                                if (BTFindName.Contains(Address.ToString()))
                                {
                                    var PortValue = tmp2.GetValue("PortName");
                                    // This is the PortNum that Setbutton_Click passes to printui.
                                    // It is only overwritten on a match, so otherwise it keeps the
                                    // value from an earlier selection.
                                    PortNum = PortValue.ToString();
                                    listBox1.Items.Add("Paired");
                                    listBox1.Items.Add("Name: " + BTName);
                                    listBox1.Items.Add("MacAddress: " + Address);
                                    listBox1.Items.Add("Port: " + PortValue);
                                }
                                tmp2?.Close();
                                tmp1.Close();
                            }
                            Reg64PairedDevices.Close();
                        }

                    }

                }
            }
        }

        /// <summary>
        /// The error shows only when a pairing request was made and failed. Already-paired devices
        /// and missing selections are reported inside StatusCheckPair.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!StatusCheckPair())
            {
                MessageBox.Show("Please Check Device Offline ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            progressBar1.Value = 0;
            DeviceCall();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The three handlers each set DriverName only when their button becomes checked. The
        /// handler for the button being unchecked also fires but changes nothing, so the last
        /// checked button decides the driver.
        /// </summary>
        private void POS58_CheckedChanged(object sender, EventArgs e)
        {
            if (POS58.Checked)
            {
                DriverName = "POS-58 11.2.0.0";
            }
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (POS80.Checked)
            {
                DriverName = "POS-80 11.2.0.0";
            }
        }

        private void label_l_CheckedChanged(object sender, EventArgs e)
        {
            if (label_l.Checked)
            {
                DriverName = "POS120LENG";
            }
        }
    }
}
