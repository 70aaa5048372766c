using System.Windows.Forms;

namespace PriviRex
{
    /// <summary>
    /// Shows the USB printer's name and port inside the main window's panel.
    /// </summary>
    public partial class USB : UserControl
    {
        public USB()
        {
            InitializeComponent();
        }

        public string SomeCoolTextValue
        {
            get { return PrinterName_u.Text; }
            set { PrinterName_u.Text = value; }
        }

        public bool EnabledText
        {
            set { PrinterName_u.Enabled = value; }
        }

        public string SomePortValue
        {
            get { return PortName_u.Text; }
            set { PortName_u.Text = value; }
        }
    }
}
