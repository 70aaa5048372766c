namespace PriviRex
{
    partial class BLuetooth
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView1 = new System.Windows.Forms.ListView();
            this.BluetoothName = new System.Windows.Forms.ColumnHeader();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.Scan_button = new System.Windows.Forms.Button();
            this.PrinterName_i = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.Install_Button = new System.Windows.Forms.Button();
            this.Pair_button = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.BluetoothName});
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(14, 24);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(562, 177);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // BluetoothName
            // 
            this.BluetoothName.Text = "BT Name";
            this.BluetoothName.Width = 560;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(14, 217);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(562, 15);
            this.progressBar1.TabIndex = 1;
            this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
            // 
            // Scan_button
            // 
            this.Scan_button.Location = new System.Drawing.Point(451, 251);
            this.Scan_button.Name = "Scan_button";
            this.Scan_button.Size = new System.Drawing.Size(125, 38);
            this.Scan_button.TabIndex = 2;
            this.Scan_button.Text = "Scan";
            this.Scan_button.UseVisualStyleBackColor = true;
            this.Scan_button.Click += new System.EventHandler(this.Scan_button_Click);
            // 
            // PrinterName_i
            // 
            this.PrinterName_i.Location = new System.Drawing.Point(27, 289);
            this.PrinterName_i.Name = "PrinterName_i";
            this.PrinterName_i.Size = new System.Drawing.Size(250, 26);
            this.PrinterName_i.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 260);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 20);
            this.label1.TabIndex = 4;
            this.label1.Text = "Printer Name";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Install_Button
            // 
            this.Install_Button.Location = new System.Drawing.Point(461, 309);
            this.Install_Button.Name = "Install_Button";
            this.Install_Button.Size = new System.Drawing.Size(115, 38);
            this.Install_Button.TabIndex = 5;
            this.Install_Button.Text = "Install";
            this.Install_Button.UseVisualStyleBackColor = true;
            this.Install_Button.Visible = false;
            this.Install_Button.Click += new System.EventHandler(this.Install_Button_Click);
            // 
            // Pair_button
            // 
            this.Pair_button.Location = new System.Drawing.Point(320, 253);
            this.Pair_button.Name = "Pair_button";
            this.Pair_button.Size = new System.Drawing.Size(125, 36);
            this.Pair_button.TabIndex = 6;
            this.Pair_button.Text = "Pair";
            this.Pair_button.UseVisualStyleBackColor = true;
            this.Pair_button.Click += new System.EventHandler(this.Paire_button_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(254)));
            this.label2.Location = new System.Drawing.Point(10, 377);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(285, 22);
            this.label2.TabIndex = 8;
            this.label2.Text = "Click on Pair Button for pairing";
            // 
            // BLuetooth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Pair_button);
            this.Controls.Add(this.Install_Button);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PrinterName_i);
            this.Controls.Add(this.Scan_button);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.listView1);
            this.Name = "BLuetooth";
            this.Size = new System.Drawing.Size(593, 434);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button Scan_button;
        private System.Windows.Forms.ColumnHeader BluetoothName;
        private System.Windows.Forms.TextBox PrinterName_i;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button Install_Button;
        private System.Windows.Forms.Button Pair_button;
        private System.Windows.Forms.Label label2;
    }
}
