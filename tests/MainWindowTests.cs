using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PriviRex.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartOpensTheMainWindowWithProductsAndInterfacesAndItsButtonsDisabled()
        {
            string title = null, products = null, interfaces = null;
            bool anyEnabled = true;
            Ui.Run(() =>
            {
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
                MAINPage page = Ui.Main(null, "USB");
                Ui.Until(() => Ui.Messages.Count > 0);
                Assert.Equal(new[] { "First Select Product Name" }, Ui.Messages);
                Assert.Empty(page.Get<TreeView>("Modelnamelist_i").Nodes);
            });
        }
    }
}
