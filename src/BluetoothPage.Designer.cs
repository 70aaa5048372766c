namespace PriviRex
{
    partial class BluetoothPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BluetoothPage));
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.listView1 = new System.Windows.Forms.ListView();
            this.DeviceName_p = ((System.Windows.Forms.ColumnHeader) (new System.Windows.Forms.ColumnHeader()));
            this.Setbutton = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button3 = new System.Windows.Forms.Button();
            this.POS58 = new System.Windows.Forms.RadioButton();
            this.POS80 = new System.Windows.Forms.RadioButton();
            this.label_l = new System.Windows.Forms.RadioButton();
            this.DeviceName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = " Device";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(17, 262);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(788, 20);
            this.progressBar1.TabIndex = 2;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.DeviceName_p});
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(16, 47);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(568, 204);
            this.listView1.TabIndex = 3;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // DeviceName_p
            // 
            this.DeviceName_p.Text = "Bluetooth Name";
            this.DeviceName_p.Width = 409;
            // 
            // Setbutton
            // 
            this.Setbutton.Location = new System.Drawing.Point(590, 395);
            this.Setbutton.Name = "Setbutton";
            this.Setbutton.Size = new System.Drawing.Size(209, 43);
            this.Setbutton.TabIndex = 1;
            this.Setbutton.Text = "Add Device";
            this.Setbutton.UseVisualStyleBackColor = true;
            this.Setbutton.Click += new System.EventHandler(this.Setbutton_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(590, 345);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(209, 43);
            this.button1.TabIndex = 5;
            this.button1.Text = "Connect";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(590, 291);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(209, 46);
            this.button2.TabIndex = 6;
            this.button2.Text = "Scan";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 20;
            this.listBox1.Location = new System.Drawing.Point(590, 47);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(215, 204);
            this.listBox1.TabIndex = 0;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(590, 444);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(209, 43);
            this.button3.TabIndex = 7;
            this.button3.Text = "Cancel";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // POS58
            // 
            this.POS58.AutoSize = true;
            this.POS58.Location = new System.Drawing.Point(30, 301);
            this.POS58.Name = "POS58";
            this.POS58.Size = new System.Drawing.Size(142, 24);
            this.POS58.TabIndex = 8;
            this.POS58.TabStop = true;
            this.POS58.Text = "POS-58 Device";
            this.POS58.UseVisualStyleBackColor = true;
            this.POS58.CheckedChanged += new System.EventHandler(this.POS58_CheckedChanged);
            // 
            // POS80
            // 
            this.POS80.AutoSize = true;
            this.POS80.Location = new System.Drawing.Point(30, 350);
            this.POS80.Name = "POS80";
            this.POS80.Size = new System.Drawing.Size(142, 24);
            this.POS80.TabIndex = 9;
            this.POS80.TabStop = true;
            this.POS80.Text = "POS-80 Device";
            this.POS80.UseVisualStyleBackColor = true;
            this.POS80.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // label_l
            // 
            this.label_l.AutoSize = true;
            this.label_l.Location = new System.Drawing.Point(30, 395);
            this.label_l.Name = "label_l";
            this.label_l.Size = new System.Drawing.Size(125, 24);
            this.label_l.TabIndex = 10;
            this.label_l.TabStop = true;
            this.label_l.Text = "Label Device";
            this.label_l.UseVisualStyleBackColor = true;
            this.label_l.CheckedChanged += new System.EventHandler(this.label_l_CheckedChanged);
            // 
            // DeviceName
            // 
            this.DeviceName.Location = new System.Drawing.Point(239, 353);
            this.DeviceName.Name = "DeviceName";
            this.DeviceName.Size = new System.Drawing.Size(277, 26);
            this.DeviceName.TabIndex = 11;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(235, 317);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 20);
            this.label2.TabIndex = 12;
            this.label2.Text = "Device Name";
            // 
            // BluetoothPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(840, 515);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.DeviceName);
            this.Controls.Add(this.label_l);
            this.Controls.Add(this.POS80);
            this.Controls.Add(this.POS58);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.Setbutton);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.Name = "BluetoothPage";
            this.Text = "DriverSetup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
