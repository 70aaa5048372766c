/*
 * End-to-end tests of the USB path. Each test first shapes the machine: the driver folder present
 * or removed, and a WMI file listing one printer or none. It then drives the main window on the UI
 * thread and checks the list text and message boxes, and sometimes the CUPS queue and the printed
 * page afterwards. Tests that need the driver call InstallDriver first.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PriviRex.Tests
{
    /// <summary>
    /// The tests share files, CUPS queues and environment variables, so each one sets up the state
    /// it needs instead of relying on test order.
    /// </summary>
    public class UsbTests
    {

        /// <summary>Attaches a VID_0416&amp;PID_5011 printer on USB001 through the WMI stand-in's file, or none.</summary>
        internal static void Attach(bool printer)
        {
            string file = Path.Combine(Ui.Machine, "wmi-test.txt");
            // The second line's DeviceID ends in USB001, the port name the tests expect. With no
            // printer, the file is written empty.
            File.WriteAllLines(file, printer ? new[]
            {
                @"Win32_USBControllerDevice; Dependent=\\PC\root\cimv2:Win32_PnPEntity.DeviceID=""USB\\VID_0416&PID_5011\\5&1A2B3C&0&1""",
                @"Win32_PnPEntity; Caption=No Printer Attached; DeviceID=USB\VID_0416&PID_5011&MI_00\6&2D5E3E&0&USB001",
            } : new string[0]);
            // Set for the whole process, so it stays in force for later tests until another
            // Attach.
            Environment.SetEnvironmentVariable("WMI_INSTANCES", file);
        }

        [Fact]
        public void ModelWithoutTheDriverFolderOffersDriverInstall()
        {
            if (Directory.Exists(Ui.DriverFolder))
            {
                // Removed recursively to force the "not installed" state.
                Directory.Delete(Ui.DriverFolder, true);
            }
            Ui.Run(() =>
            {
                MAINPage page = Ui.Main("Sampann", "USB");
                page.Select("Sampann");
                // Selecting the product node instead of a model gives only the prompt; note its
                // trailing newline.
                Assert.Equal(new[] { "Please Select Model Name\n" }, page.Lines());

                page.Select("Sampann 1200");
                Assert.Equal("Driver Not install", page.Lines()[0]);
                Assert.True(page.Get<Button>("Install_button").Enabled);
            });
        }

        [Fact]
        public void DriverInstallRunsTheInstallerAndAddsBothInfFiles()
        {
            if (Directory.Exists(Ui.DriverFolder))
            {
                Directory.Delete(Ui.DriverFolder, true);
            }
            // Removed so the final Until proves the installer added the files again.
            File.Delete("/Windows/inf/pos58.inf");
            File.Delete("/Windows/inf/pos80.inf");
            Attach(true);
            Ui.Run(() =>
            {
                MAINPage page = Ui.Main("Sampann", "USB");
                page.Select("Sampann 1200");
                page.Get<Button>("Install_button").PerformClick();
                // The installer's box was closed and recorded by the timer during PerformClick.
                Assert.Equal("Printer Driver installed successfully.", Ui.Messages[0]);
                Assert.True(File.Exists(Path.Combine(Ui.DriverFolder, "pos58.inf")));
                Assert.Contains("USBPort: USB001", page.Lines());
                // The inf files may appear after the click returns, so this polls for up to 10 s
                // while pumping messages.
                Ui.Until(() => File.Exists("/Windows/inf/pos58.inf") && File.Exists("/Windows/inf/pos80.inf"), 10);
            });
        }

        [Fact]
        public void AttachedPrinterShowsItsPortNameAndDriver()
        {
            Ui.InstallDriver();
            Attach(true);
            Ui.Run(() =>
            {
                MAINPage page = Ui.Main("Sampann", "USB");
                page.Select("Sampann 1200");
                // Exact lines in order; the first keeps its trailing space.
                Assert.Equal(new[] { "Installed Driver ", "Driver Name : POS-58 11.2.0.0", "USBPort: USB001", "Printer Name : Sampann 1200_USB" }, page.Lines());
                Assert.Equal("USB001", page.Get<USB>("usb").SomePortValue);
                Assert.True(page.Get<Button>("Nextbutton").Enabled);

                // With the same attached printer, this model gets the POS-80 driver and its own
                // queue name.
                page.Get<ComboBox>("ProductName_Select").SelectedItem = "Pragati";
                page.Select("Pragati 2600");
                Assert.Equal("POS-80 11.2.0.0", page.Get<string>("USBDriverName_v"));
                Assert.Contains("Printer Name : Pragati 2600_USB", page.Lines());
                // No message box may appear anywhere in this run.
                Assert.Empty(Ui.Messages);
            });
        }

        [Fact]
        public void NoAttachedPrinterWarnsPrinterNotDetectedAndInstallsNothing()
        {
            Ui.InstallDriver();
            Attach(true);
            Ui.Run(() =>
            {
                MAINPage page = Ui.Main("Calsavel", "USB");
                page.Select("Calsavel Regular");
                // Detached between selections, so the second selection queries again and finds no
                // printer.
                Attach(false);
                page.Select("Calsavel Premium");
                // The warning may appear after Select returns, so this waits for the first box.
                Ui.Until(() => Ui.Messages.Count > 0);
                Assert.Equal("Printer Not Detected", Ui.Messages[0]);
                Assert.Contains("USBPort:Printer NOT Detected", page.Lines());

                page.Get<Button>("Nextbutton").PerformClick();
                // Last, because the detection warning was recorded first.
                Assert.Equal("Printer not Installed", Ui.Messages.Last());
            });
            // Checked after Run, once the window is gone, that no queue was created.
            Assert.False(Print.Queued("Calsavel Premium_USB"));
        }

        [Fact]
        public void PrinterInstallAddsTheQueueOnTheUsbPortAndPrintsTheTestPage()
        {
            Ui.InstallDriver();
            Attach(true);
            // Cleared so AssertPage reads only this test's print.
            Print.ClearPort("USB001");
            Ui.Run(() =>
            {
                MAINPage page = Ui.Main("Sampann", "USB");
                page.Select("Sampann 1200");
                page.Get<Button>("Nextbutton").PerformClick();
                // Exactly one box may appear: the success message.
                Assert.Equal(new[] { "Printer successfully Installed and Configured" }, Ui.Messages);
            });
            // The queue name is the model followed by "_USB", and the port is the USB001 file.
            Print.AssertQueue("Sampann 1200_USB", "USB001", "POS-58 11.2.0.0");
            Print.AssertPage("USB001", "Sampann 1200_USB");
        }
    }
}
