/*
 * Drives the Ethernet page's four address boxes with simulated key presses and checks the
 * warnings, the moves between boxes and the installs that follow. Type raises each key through
 * Control.OnKeyPress so that the page's own KeyPress handlers decide, and it inserts the key only
 * when no handler marked it handled. The install test follows one address through several Next
 * presses, and each fault it sets up stops the install at a different check. The ports file is
 * expected to record only the attempts that got past the address and name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PriviRex.Tests
{
    public class EthernetTests
    {
        private static EthernetPage Page(MAINPage main)
        {
            // Focusing tx1 makes it the page's ActiveControl, which is where Type starts.
            main.Select("Calsavel Premium");
            EthernetPage page = main.Get<Panel>("panel1").Controls.OfType<EthernetPage>().Single();
            page.Get<TextBox>("tx1").Focus();
            return page;
        }

        /// <summary>Types each key into the page's active octet box as the keyboard would.</summary>
        private static void Type(EthernetPage page, string keys)
        {
            foreach (char key in keys)
            {
                // ActiveControl is read again for every key, so when a handler moves focus to the
                // next box, the following keys go there.
                var box = (TextBox)page.ActiveControl;
                var press = new KeyPressEventArgs(key);
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { press });
                // When a handler sets Handled, the key was rejected or already dealt with.
                // Otherwise SelectedText inserts the key at the caret, replacing any selection, as
                // typing does.
                if (!press.Handled)
                {
                    box.SelectedText = key.ToString();
                }
            }
        }

        private static string[] Octets(EthernetPage page)
        {
            return new[] { "tx1", "tx2", "tx3", "tx4" }.Select(n => page.Get<TextBox>(n).Text).ToArray();
        }

        [Fact]
        public void OctetBoxesTakeDigitsMoveOnAfterThreeAndClearAbove255()
        {
            Ui.InstallDriver();
            Ui.Run(() =>
            {
                EthernetPage page = Page(Ui.Main("Calsavel", "Ethernet"));
                Assert.Equal("Calsavel Premium_Ethernet", page.EthernetPrinterName);
                // 256 is above 255, so the box is cleared and a warning is shown.
                Type(page, "256");
                Ui.Until(() => Ui.Messages.Count > 0);
                Assert.Equal("Please enter the value  less than  or equalto  255", Ui.Messages[0]);
                // The octets come out as 127, 0, 0, 1: the digits land in successive boxes and the
                // trailing x is dropped.
                Type(page, "127.0.0.1x");
                Assert.Equal(new[] { "127", "0", "0", "1" }, Octets(page));

                // A whole address pasted into one box.
                page.Get<TextBox>("tx2").Text = "192.168.1.10";
                // Setting Text bypasses KeyPress, and the page clears tx2 on the change. The count
                // of two shows that the paste adds one warning to the one from 256.
                Assert.Equal(new[] { "127", "", "0", "1" }, Octets(page));
                Assert.Equal(2, Ui.Messages.Count);
            });
        }

        [Fact]
        public void PrinterInstallCreatesTheTcpPortAndThePrinterOnIt()
        {
            string ports = Path.Combine(Ui.Machine, "tcpip-ports.txt");
            // Deleted so that the two lines expected at the end come from this test alone.
            File.Delete(ports);
            Print.ClearPort("127.0.0.1");
            Ui.InstallDriver();
            Ui.Run(() =>
            {
                MAINPage main = Ui.Main("Calsavel", "Ethernet");
                EthernetPage page = Page(main);
                // An address with only three octets gives Enter Valid IP. Typing .1 completes it,
                // and the empty name then gives Enter Valid Device Name.
                Type(page, "127.0.0");
                main.Get<Button>("Nextbutton").PerformClick();
                Type(page, ".1");
                page.EthernetPrinterName = "";
                main.Get<Button>("Nextbutton").PerformClick();
                // Windows refuses a printer name with a comma.
                page.EthernetPrinterName = "Calsavel, Premium_Ethernet";
                main.Get<Button>("Nextbutton").PerformClick();
                Assert.Equal(new[] { "Enter Valid IP", "Enter Valid Device Name", "Printer not Installed" }, Ui.Messages);

                page.EthernetPrinterName = "Calsavel Premium_Ethernet";
                main.Get<Button>("Nextbutton").PerformClick();
                Assert.Equal("Printer successfully Installed and Configured", Ui.Messages.Last());

                // The next model's attempt that stops at the address prints no test page.
                main.Select("Calsavel ULTRA Premium");
                page.Get<TextBox>("tx4").Text = "";
                main.Get<Button>("Nextbutton").PerformClick();
                Assert.Equal("Enter Valid IP", Ui.Messages.Last());
            });
            // There are two lines because the comma-named attempt and the successful one each
            // passed the address and name checks. The first two presses and the last one stopped
            // before those checks.
            Assert.Equal(new[] { "127.0.0.1 127.0.0.1 raw 9100", "127.0.0.1 127.0.0.1 raw 9100" }, File.ReadAllLines(ports));
            Print.AssertQueue("Calsavel Premium_Ethernet", "127.0.0.1", "POS-80 11.2.0.0");
            Print.AssertPage("127.0.0.1", "Calsavel Premium_Ethernet", "Interface Type : Ethernet");
        }
    }
}
