/*
 * Exercises the Bluetooth panel of the main window and the DriverSetup form against five devices
 * written to a text file, which the InTheHand stub reads through BLUETOOTH_DEVICES. Only two of
 * them are expected in any list: BTP-80X with PIN 0000 and BTp-58 with PIN 1234. The other three
 * differ from those two by class code or by name. Pairing leaves keys under the paired-device
 * class and the serial-port enumeration in the registry. The assertions read the resulting COM
 * port and paired details back through the panel, the form and the printed queue, and the keys of
 * both listed printers are removed before and after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace PriviRex.Tests
{
    /// <summary>
    /// The BLuetooth panel of the main window and the DriverSetup form, with the stand-in radio's
    /// devices of this class; each test removes the pairings it made.
    /// </summary>
    public class BluetoothTests : IDisposable
    {
        /// <summary>
        /// Addresses as the stub's BluetoothAddress prints them, twelve upper-case hex digits, so
        /// they match both the list file's first column and the registry key names that pairing
        /// creates. OtherPin is the device whose PIN is 1234 rather than 0000.
        /// </summary>
        private const string Printer = "0012F3A1B2C3", OtherPin = "0012F3A1B2C4";
        /// <summary>
        /// The trailing backslash lets an address or other key name be appended directly.
        /// </summary>
        private const string Paired = @"SYSTEM\CurrentControlSet\Control\DeviceClasses\{00f40965-e89d-4487-9890-87c3abb211f4}\";

        public BluetoothTests()
        {
            string file = Path.Combine(Ui.Machine, "bluetooth-test.txt");
            File.WriteAllLines(file, new[]
            {
                Printer + " 40680 0000 BTP-80X",
                OtherPin + " 40680 1234 BTp-58",
                "0012F3A1B2C5 240404 0000 BTP-Headset",
                "5C17CF0D1E2F 5A020C 0000 Pixel",
                "0012F3A1B2C6 40680 0000 Pixel-Print",
            });
            // The variable is set for the whole process, so every later InRange call in this
            // process reads this file.
            Environment.SetEnvironmentVariable("BLUETOOTH_DEVICES", file);
            // Clears keys that a previous run or a failed test may have left, so pairing starts
            // from COM3 and the not-paired checks hold.
            Dispose();
            // Another device's entry, without "#\Device Parameters".
            Registry.LocalMachine.CreateSubKey(Paired + "OtherDevice").Close();
            Ui.InstallDriver();
        }

        /// <summary>
        /// xUnit calls this after each test, on the instance it created for that test.
        /// DeleteSubKeyTree with false does not throw when a key is absent, which also lets the
        /// constructor call it first.
        /// </summary>
        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(Paired + "OtherDevice", false);
            foreach (string key in new[]
            {
                Paired,
                @"SYSTEM\ControlSet001\Enum\BTHENUM\{00001101-0000-1000-8000-00805f9b34fb}_VID&000205ac_PID&0239\",
            })
            {
                // Removing the port entries keeps the COM number fixed. PairRequest starts at COM3
                // and counts up past every PortName already under the port key, so a leftover
                // BTP-80X entry holding COM3 would push the next pairing to COM4.
                Registry.LocalMachine.DeleteSubKeyTree(key + Printer, false);
                Registry.LocalMachine.DeleteSubKeyTree(key + OtherPin, false);
            }
        }

        /// <summary>
        /// Selecting a model puts the BLuetooth control into panel1, and Single throws unless there
        /// is exactly one. Waiting for the search to end keeps the list from changing under the
        /// test's assertions.
        /// </summary>
        private static BLuetooth Panel(MAINPage page, string model)
        {
            page.Select(model);
            var panel = page.Get<Panel>("panel1").Controls.OfType<BLuetooth>().Single();
            Ui.Until(() => !panel.IsSearchingforDevices);
            return panel;
        }

        /// <summary>
        /// Clears the selection first so that only the named item ends up selected. First throws
        /// when no item has exactly that text, which fails the test.
        /// </summary>
        private static void Choose(ListView list, string name)
        {
            list.SelectedItems.Clear();
            list.Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true;
        }

        private static void Pair(BLuetooth panel, string name)
        {
            Choose(panel.MyListView, name);
            panel.Get<Button>("Pair_button").PerformClick();
        }

        /// <summary>
        /// Calls a private event handler by reflection with a null sender. PerformClick raises no
        /// Click on a disabled button, so this is how a test reaches the handler of a button that
        /// is off, as Nextbutton is before pairing.
        /// </summary>
        private static void Click(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void ScanListsOnlyTheBtpPrintersOnce()
        {
            Ui.Run(() =>
            {
                MAINPage page = Ui.Main("Calsavel", "Bluetooth");
                BLuetooth panel = Panel(page, "Calsavel Premium");
                // BTP-Headset shares the printers' name prefix and Pixel-Print shares their class
                // code, yet neither is expected, so the listing depends on both.
                Assert.Equal(new[] { "BTP-80X", "BTp-58" }, panel.ListViewItems);

                // A second scan must not add the same entries again, so the expected list is
                // unchanged.
                panel.Get<Button>("Scan_button").PerformClick();
                Ui.Until(() => !panel.IsSearchingforDevices);
                Assert.Equal(new[] { "BTP-80X", "BTp-58" }, panel.ListViewItems);
            });
        }

        [Fact]
        public void PairButtonPairsAndSelectionShowsThePairedDetailsWithTheModelsDriver()
        {
            Ui.Run(() =>
            {
                MAINPage page = Ui.Main("Calsavel", "Bluetooth");
                BLuetooth panel = Panel(page, "Calsavel Premium");
                Choose(panel.MyListView, "BTP-80X");
                // Before pairing, the first detail line reports the printer as not paired and Next
                // stays disabled.
                Assert.Equal("Printer Not Paired", page.Lines()[0]);
                Assert.False(page.Get<Button>("Nextbutton").Enabled);
                panel.MyListView.SelectedItems.Clear();
                // Pair is pressed with nothing selected. The single message expected after the
                // real pairing below means this click adds none.
                panel.Get<Button>("Pair_button").PerformClick();

                Pair(panel, "BTP-80X");
                Assert.Equal(new[] { "Please check system notification" }, Ui.Messages);
                // COM3 follows from PairRequest starting at COM3, with no port entries left after
                // the constructor's cleanup.
                Assert.Equal(new[] { "Paired", "DriverName :POS-80 11.2.0.0", "MacAddress: " + Printer, "Model Name :Calsavel Premium_BT", "COM Port : COM3" }, page.Lines());
                Assert.True(page.Get<Button>("Nextbutton").Enabled);

                // Switching to a Sampann model and reselecting the same device changes only the
                // driver line, so the driver follows the model, not the device.
                page.Get<ComboBox>("ProductName_Select").SelectedItem = "Sampann";
                panel = Panel(page, "Sampann 1200");
                Choose(panel.MyListView, "BTP-80X");
                Assert.Contains("DriverName :POS-58 11.2.0.0", page.Lines());
            });
        }

        [Fact]
        public void PrinterWithAnotherPinIsNotPaired()
        {
            Ui.Run(() =>
            {
                MAINPage page = Ui.Main("Calsavel", "Bluetooth");
                BLuetooth panel = Panel(page, "Calsavel Premium");
                Pair(panel, "BTp-58");
                Assert.Equal("Printer Not Paired", page.Lines()[0]);
                // The test expects the panel's pairing PIN to differ from this device's 1234, so
                // PairRequest returns false before writing any key.
                Assert.Null(Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\DeviceClasses\{00f40965-e89d-4487-9890-87c3abb211f4}\" + OtherPin));
            });
        }

        [Fact]
        public void PrinterInstallInstallsThePairedPrinterOnItsComPort()
        {
            Print.ClearPort("COM3:");
            Ui.Run(() =>
            {
                MAINPage page = Ui.Main("Calsavel", "Bluetooth");
                BLuetooth panel = Panel(page, "Calsavel Premium");
                // Next is still disabled here, so its handler is called directly. Without a paired
                // device, it asks for a device name.
                Click(page, "Nextbutton_Click");
                Assert.Equal(new[] { "Please Enter Valid Device Name" }, Ui.Messages);

                Pair(panel, "BTP-80X");
                Ui.Messages.Clear();
                // Paired, but with no COM port.
                using (RegistryKey paired = Registry.LocalMachine.CreateSubKey(Paired + OtherPin + @"\#\Device Parameters"))
                {
                    paired.SetValue("FriendlyName", "BTp-58");
                }
                // Messages were cleared after pairing, so this press on the port-less BTp-58 gives
                // the first of the two messages expected below, and the comma name gives the
                // second.
                Choose(panel.MyListView, "BTp-58");
                page.Get<Button>("Nextbutton").PerformClick();
                // Windows refuses a printer name with a comma.
                panel.PrinterName = "Calsavel, Premium_BT";
                Choose(panel.MyListView, "BTP-80X");
                page.Get<Button>("Nextbutton").PerformClick();
                Assert.Equal(new[] { "Please Enter Valid Device Name", "Printer not Installed" }, Ui.Messages);

                panel.PrinterName = "Calsavel Premium_BT";
                Choose(panel.MyListView, "BTP-80X");
                Ui.Messages.Clear();
                page.Get<Button>("Nextbutton").PerformClick();
                Assert.Equal(new[] { "Printer successfully Installed and Configured" }, Ui.Messages);
            });
            Print.AssertQueue("Calsavel Premium_BT", "COM3:", "POS-80 11.2.0.0");
            Print.AssertPage("COM3:", "Calsavel Premium_BT", "Interface Type : Bluetooth");
        }

        /// <summary>
        /// checkBox1 must be checked first because it enables PrinterSetup_Button, and PerformClick
        /// does nothing on a disabled button. The form is then found among the open forms, and
        /// Single throws unless exactly one is open.
        /// </summary>
        private static BluetoothPage DriverSetup()
        {
            MAINPage page = Ui.Main();
            page.Get<CheckBox>("checkBox1").Checked = true;
            page.Get<Button>("PrinterSetup_Button").PerformClick();
            BluetoothPage setup = Application.OpenForms.OfType<BluetoothPage>().Single();
            Ui.Until(() => !setup.IsSearchingforDevices);
            return setup;
        }

        [Fact]
        public void DriverSetupConnectsAndAddsTheDeviceWithEachRadioButtonsDriver()
        {
            Ui.Run(() =>
            {
                BluetoothPage setup = DriverSetup();
                ListView list = setup.Get<ListView>("listView1");
                ListBox info = setup.Get<ListBox>("listBox1");
                Assert.Equal(new[] { "BTP-80X", "BTp-58" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Choose(list, "BTP-80X");
                Assert.Equal(new object[] { "Not Paired" }, info.Items.Cast<object>());

                // The first press pairs BTP-80X without a message, and the second finds it already
                // paired and reports AlreadyPair.
                setup.Get<Button>("button1").PerformClick();
                Assert.Empty(Ui.Messages);
                setup.Get<Button>("button1").PerformClick();
                Assert.Equal(new[] { "AlreadyPair" }, Ui.Messages);
                // Reselecting refreshes the details, which now show COM3 from the pairing.
                Choose(list, "BTP-80X");
                Assert.Equal(new object[] { "Paired", "Name: BTP-80X", "MacAddress: " + Printer, "Port: COM3" }, info.Items.Cast<object>());

                // Each radio button maps to its own driver. A new name each time gives three
                // separate queues on the same COM3: port.
                foreach (var (radio, driver) in new[] { ("POS58", "POS-58 11.2.0.0"), ("POS80", "POS-80 11.2.0.0"), ("label_l", "POS120LENG") })
                {
                    setup.Get<RadioButton>(radio).Checked = true;
                    setup.Get<TextBox>("DeviceName").Text = "Till " + radio;
                    setup.Get<Button>("Setbutton").PerformClick();
                    Print.AssertQueue("Till " + radio, "COM3:", driver);
                }
                // A comma in the name makes the install fail, which is reported as Device not
                // Added.
                setup.Get<TextBox>("DeviceName").Text = "Till, 2";
                setup.Get<Button>("Setbutton").PerformClick();
                Assert.Equal("Device not Added", Ui.Messages.Last());
                setup.Get<Button>("button3").PerformClick();
                Assert.True(setup.IsDisposed);
            });
        }

        [Fact]
        public void DriverSetupAddDeviceWarnings()
        {
            Ui.Run(() =>
            {
                BluetoothPage setup = DriverSetup();
                ListView list = setup.Get<ListView>("listView1");
                // Three presses give three messages in order: Set with no device chosen, Set on
                // the unpaired BTp-58, and connect on BTp-58, whose PIN 1234 the stub refuses.
                setup.Get<Button>("Setbutton").PerformClick();
                Choose(list, "BTp-58");
                setup.Get<Button>("Setbutton").PerformClick();
                setup.Get<Button>("button1").PerformClick();
                Assert.Equal(new[] { "Please Select Device", "Device not connect", "Please Check Device Offline" }, Ui.Messages);

                Choose(list, "BTP-80X");
                setup.Get<Button>("button1").PerformClick();
                // After a successful connect on BTP-80X, the empty name is the only fault left.
                setup.Get<TextBox>("DeviceName").Text = "";
                setup.Get<Button>("Setbutton").PerformClick();
                Assert.Equal("Please Enter Valid Device Name", Ui.Messages.Last());
            });
        }
    }
}
