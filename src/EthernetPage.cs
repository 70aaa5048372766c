/*
 * Collects an IPv4 address in four boxes plus a device name, then installs a network printer at
 * that address. Each box's KeyPress filters keystrokes, its TextChanged copies the text into a
 * data_IP field, rejects non-numbers and values over 255, and moves on after three digits, and its
 * KeyUp steps focus back on Backspace in an empty box. The Add Device button only raises
 * ButtonClicked. Installation happens when ForInstallClick is called: it runs two hidden cmd
 * processes in order, first creating a raw TCP port and then a printer on that port. PrintDevice
 * and CheckPrinterInstalled report the outcome afterwards.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Diagnostics;

namespace PriviRex
{
    public partial class EthernetPage : Form
    {
        /// <summary>
        /// These mirror tx1 to tx4 and are rewritten on every TextChanged, so ForInstallClick
        /// builds the address from them rather than from the boxes.
        /// </summary>
        private string data_IP1;
        private string data_IP2;
        private string data_IP3;
        private string data_IP4;
        /// <summary>
        /// The dotIndex and selection fields of a box are written only when that box's text is
        /// exactly "."; otherwise they keep their default 0, which KeyPress then reads.
        /// </summary>
        private int dotIndex1;
        private int dotIndex2;
        private int dotIndex3;
        private int dotIndex4;
        private string DriverName_i;
        /// <summary>
        /// Result of the latest ForInstallClick; it is false until a call in which both commands
        /// exit with code 0.
        /// </summary>
        private bool PrinterInstalled;

        private int selectionEnd1;

        private int selectionEnd2;

        private int selectionEnd3;

        private int selectionEnd4;

        private int selectionStart1;

        private int selectionStart2;

        private int selectionStart3;

        private int selectionStart4;

        /// <summary>
        /// Raised by the Add Device button; the page installs nothing on its own click.
        /// </summary>
        public event EventHandler ButtonClicked;
        /// <summary>
        /// Copy of the name box taken at the start of ForInstallClick and returned by PrintDevice;
        /// it is empty until the first call.
        /// </summary>
        private string DeviceName = string.Empty;

        public EthernetPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Reads and writes the name box live, unlike DeviceName, which changes only when
        /// ForInstallClick runs.
        /// </summary>
        public string EthernetPrinterName
        {

            get
            {
                return DeviceNamebox1.Text;
            }
            set
            {
                DeviceNamebox1.Text = value;
            }
        }
        public void ForInstallClick()
        {
            // Taken before any check, so PrintDevice returns the entered name even when validation
            // fails or installation is skipped.
            DeviceName = DeviceNamebox1.Text;
            // Reset first, so every warning path and every failed install leaves
            // CheckPrinterInstalled false.
            PrinterInstalled = false;
            if (DeviceNamebox1.Text != "")
            {
                // Only emptiness is checked here, because each box's range was already enforced as
                // it was typed.
                if (tx1.Text == "" || tx2.Text == "" || tx3.Text == "" || tx4.Text == "")
                {
                    MessageBox.Show("Enter Valid IP", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    string data_IP = data_IP1 + "." + data_IP2 + "." + data_IP3 + "." + data_IP4;
                    string driverName_mm = "cscript Prnport.vbs ";
                    Process process_port = new Process();
                    process_port.StartInfo.FileName = @"C:\Windows\system32\cmd.exe";
                    process_port.StartInfo.WorkingDirectory = @"C:\Windows\System32\Printing_Admin_Scripts\en-US";  
                    // Prnport.vbs -a adds a port, with -r as the port name and -h as the host both
                    // set to the address, using the raw protocol (-o raw) on TCP port 9100. The
                    // working directory is set because the script is started by its bare name.
                    process_port.StartInfo.Arguments = "/c" + driverName_mm + "-a -r " + data_IP + " -h " + "  " + data_IP + " -o raw -n 9100";
                    process_port.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process_port.Start();
                    // Waiting here ensures the port exists before the second command refers to it
                    // by name with /r.
                    process_port.WaitForExit();

                    // Quotes are removed so that the name cannot end the quoted /b argument early.
                    string safeDeviceName = DeviceName.Replace("\"", "");
                    string driverName_m = "rundll32 printui.dll,PrintUIEntry /if /b " + " ";
                    Process process_driver = new Process();
                    process_driver.StartInfo.FileName = @"C:\Windows\system32\cmd.exe";
                    process_driver.StartInfo.WorkingDirectory = @"C:\Windows\system32";
                    // PrintUIEntry /if installs a printer from ntprint.inf, with /b as its name,
                    // /r as the port created above and /m as the model.
                    process_driver.StartInfo.Arguments = "/c " + driverName_m + "\"" + safeDeviceName + "\"" + " /f %windir%\\inf\\ntprint.inf /r " + "\"" + data_IP + "\"" + " /m \"POS-80 11.2.0.0\"";
                    process_driver.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process_driver.Start();
                    process_driver.WaitForExit();

                    // The printer counts as installed only when both commands succeeded.
                    PrinterInstalled = process_port.ExitCode == 0 && process_driver.ExitCode == 0;
                    // Disposal comes only after both ExitCode values were read, since a disposed
                    // Process no longer provides them.
                    process_port.Dispose();
                    process_driver.Dispose();
                    if (PrinterInstalled)
                    {
                        MessageBox.Show("Printer successfully Installed and Configured", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Printer not Installed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                MessageBox.Show("Enter Valid Device Name", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void Apply_button_Click(object sender, EventArgs e)
        {
            // With no subscriber, the click does nothing.
            ButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Values above 255, and text that is not a number, clear the box and warn. A third digit
        /// moves focus to tx2, so "192" jumps on without Tab.
        /// </summary>
        private void tx1_TextChanged(object sender, EventArgs e)
        {
            // The field is updated even when the value is rejected below; the Clear call runs this
            // handler again with "", which resets it to empty.
            data_IP1 = tx1.Text;
            if (data_IP1 == ".")
            {
                dotIndex1 = tx1.Text.IndexOf('.');
                selectionStart1 = tx1.SelectionStart;
                selectionEnd1 = selectionStart1 + tx1.SelectionLength;
            }
            if (data_IP1 != "")
            {
                // For example, "256" or a pasted "." is cleared with a warning while "25" is kept.
                // The nested TextChanged from Clear sees "" and skips this block, so only one
                // message appears.
                if (!int.TryParse(data_IP1, out int octet1) || octet1 > 255)
                {
                    tx1.Clear();
                    MessageBox.Show("Please enter the value  less than  or equalto  255", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // Three digits cannot be extended further, so focus moves to the next octet.
                    if (data_IP1.Length == 3)
                    {
                        tx2.Focus();
                    }
                }
            }

        }

        private void tx1_KeyUp(object sender, KeyEventArgs e)
        {
            // tx1 has no box before it, so an empty tx1 keeps focus here.
            if (e.KeyCode == Keys.Back)
            {
                if (tx1.Text.Length == 0)
                {
                    tx1.Focus();
                }
            }
        }

        private void tx1_KeyPress(object sender, KeyPressEventArgs e)
        {

            // Digits and control keys such as Backspace pass. char.IsNumber also admits other
            // Unicode numerals, which TextChanged then rejects through TryParse.
            if (!char.IsNumber(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
            else if (e.KeyChar == '.')
            {
                // With dotIndex1 and both selection fields at 0, the expression below is false ||
                // !false = true, so a typed dot is dropped and only moves focus.
                if (dotIndex1 == -1)
                {
                    e.Handled = false;
                }
                else
                {
                    // Besides deciding whether the dot is kept, a dot moves focus to the next box
                    // unless this box is empty, as it is right after three digits moved on.
                    e.Handled = ((selectionStart1 > dotIndex1) || (!(selectionEnd1 > dotIndex1)));
                    if (tx1.Text != "") tx2.Focus();
                }
            }
        }

        private void tx2_TextChanged(object sender, EventArgs e)
        {
            // Same rules as tx1: the value is mirrored, the box is cleared above 255 and focus
            // moves to tx3 after three digits.
            data_IP2 = tx2.Text;

            if (data_IP2 == ".")
            {
                dotIndex2 = tx2.Text.IndexOf('.');
                selectionStart2 = tx2.SelectionStart;
                selectionEnd2 = selectionStart2 + tx2.SelectionLength;
            }
            if (data_IP2 != "")
            {
                if (!int.TryParse(data_IP2, out int octet2) || octet2 > 255)
                {
                    tx2.Clear();
                    MessageBox.Show("Please enter the value  less than  or equalto  255", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    if (data_IP2.Length == 3)
                    {
                        tx3.Focus();
                    }
                }
            }
        }

        private void tx3_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same key filter as tx1, with a dot moving focus to tx4.
            if (!char.IsNumber(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
            else if (e.KeyChar == '.')
            {
                if (dotIndex3 == -1)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = ((selectionStart3 > dotIndex3) || (!(selectionEnd3 > dotIndex3)));
                    if (tx3.Text != "") tx4.Focus();
                }
            }

        }

        private void tx3_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back)
            {
                if (tx3.Text.Length == 0)
                {
                    // Backspace in an empty tx3 returns to tx2 so that the user can keep deleting
                    // across the boxes.
                    tx2.Focus();
                }
            }
        }

        private void tx4_TextChanged(object sender, EventArgs e)
        {
            data_IP4 = tx4.Text;

            if (data_IP4 == ".")
            {
                dotIndex4 = tx4.Text.IndexOf('.');
                selectionStart4 = tx4.SelectionStart;
                selectionEnd4 = selectionStart4 + tx4.SelectionLength;
            }
            if (data_IP4 != "")
            {
                if (!int.TryParse(data_IP4, out int octet4) || octet4 > 255)
                {
                    tx4.Clear();
                    MessageBox.Show("Please enter the value  less than  or equalto  255", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    if (data_IP4.Length == 3)
                    {
                        // The last octet leads to the Add Device button instead of another box.
                        Apply_button.Focus();
                    }
                }
            }
        }

        private void tx4_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back)
            {
                if (tx4.Text.Length == 0)
                {
                    // An empty last box sends Backspace back to tx3.
                    tx3.Focus();
                }
            }

        }

        private void tx4_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsNumber(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
            else if (e.KeyChar == '.')
            {

                if (dotIndex4 == -1)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = ((selectionStart4 > dotIndex4) || (!(selectionEnd4 > dotIndex4)));
                    // A dot in the last box wraps focus back to tx1.
                    if (tx4.Text != "") tx1.Focus();
                }
            }

        }

        private void tx3_TextChanged(object sender, EventArgs e)
        {
            // Same checks as the other boxes; three digits here move focus to tx4.
            data_IP3 = tx3.Text;

            if (data_IP3 == ".")
            {
                dotIndex3 = tx3.Text.IndexOf('.');
                selectionStart3 = tx3.SelectionStart;
                selectionEnd3 = selectionStart3 + tx3.SelectionLength;
            }
            if (data_IP3 != "")
            {
                if (!int.TryParse(data_IP3, out int octet3) || octet3 > 255)
                {
                    tx3.Clear();
                    MessageBox.Show("Please enter the value  less than  or equalto  255", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    if (data_IP3.Length == 3)
                    {
                        tx4.Focus();
                    }
                }
            }

        }

        private void tx2_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter as the other boxes; a dot in a filled tx2 moves focus to tx3.
            if (!char.IsNumber(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
            else if (e.KeyChar == '.')
            {
                if (dotIndex2 == -1)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = ((selectionStart2 > dotIndex2) || (!(selectionEnd2 > dotIndex2)));
                    if (tx2.Text != "") tx3.Focus();
                }
            }
        }

        private void tx2_KeyUp(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Back)
            {
                if (tx2.Text.Length == 0)
                {
                    // An empty tx2 sends Backspace back to tx1.
                    tx1.Focus();
                }
            }
        }

        public string PrintDevice()
        {
            // This returns the name snapshot from the latest ForInstallClick, not the box's
            // current text.
            return DeviceName;
        }
        /// <summary>
        /// True when the last ForInstallClick call installed the printer.
        /// </summary>
        public bool CheckPrinterInstalled()
        {
            return PrinterInstalled;
        }

    }
}
