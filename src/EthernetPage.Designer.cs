namespace PriviRex
{
    partial class EthernetPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EthernetPage));
            this.label1 = new System.Windows.Forms.Label();
            this.tx1 = new System.Windows.Forms.TextBox();
            this.tx2 = new System.Windows.Forms.TextBox();
            this.tx3 = new System.Windows.Forms.TextBox();
            this.tx4 = new System.Windows.Forms.TextBox();
            this.Apply_button = new System.Windows.Forms.Button();
            this.DeviceNamebox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(45, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Enter IP";
            // 
            // tx1
            // 
            this.tx1.Location = new System.Drawing.Point(63, 70);
            this.tx1.Name = "tx1";
            this.tx1.Size = new System.Drawing.Size(100, 26);
            this.tx1.TabIndex = 2;
            this.tx1.TextChanged += new System.EventHandler(this.tx1_TextChanged);
            this.tx1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tx1_KeyPress);
            this.tx1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tx1_KeyUp);
            // 
            // tx2
            // 
            this.tx2.Location = new System.Drawing.Point(169, 70);
            this.tx2.Name = "tx2";
            this.tx2.Size = new System.Drawing.Size(100, 26);
            this.tx2.TabIndex = 3;
            this.tx2.TextChanged += new System.EventHandler(this.tx2_TextChanged);
            this.tx2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tx2_KeyPress);
            this.tx2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tx2_KeyUp);
            // 
            // tx3
            // 
            this.tx3.Location = new System.Drawing.Point(275, 70);
            this.tx3.Name = "tx3";
            this.tx3.Size = new System.Drawing.Size(100, 26);
            this.tx3.TabIndex = 4;
            this.tx3.TextChanged += new System.EventHandler(this.tx3_TextChanged);
            this.tx3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tx3_KeyPress);
            this.tx3.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tx3_KeyUp);
            // 
            // tx4
            // 
            this.tx4.Location = new System.Drawing.Point(381, 70);
            this.tx4.Name = "tx4";
            this.tx4.Size = new System.Drawing.Size(100, 26);
            this.tx4.TabIndex = 5;
            this.tx4.TextChanged += new System.EventHandler(this.tx4_TextChanged);
            this.tx4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tx4_KeyPress);
            this.tx4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tx4_KeyUp);
            // 
            // Apply_button
            // 
            this.Apply_button.Location = new System.Drawing.Point(317, 223);
            this.Apply_button.Name = "Apply_button";
            this.Apply_button.Size = new System.Drawing.Size(164, 39);
            this.Apply_button.TabIndex = 6;
            this.Apply_button.Text = "Add Device";
            this.Apply_button.UseVisualStyleBackColor = true;
            this.Apply_button.Visible = false;
            this.Apply_button.Click += new System.EventHandler(this.Apply_button_Click);
            // 
            // DeviceNamebox1
            // 
            this.DeviceNamebox1.Location = new System.Drawing.Point(63, 158);
            this.DeviceNamebox1.Name = "DeviceNamebox1";
            this.DeviceNamebox1.Size = new System.Drawing.Size(418, 26);
            this.DeviceNamebox1.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(45, 124);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 20);
            this.label2.TabIndex = 9;
            this.label2.Text = "Device Name";
            // 
            // EthernetPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.ClientSize = new System.Drawing.Size(559, 331);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.DeviceNamebox1);
            this.Controls.Add(this.Apply_button);
            this.Controls.Add(this.tx4);
            this.Controls.Add(this.tx3);
            this.Controls.Add(this.tx2);
            this.Controls.Add(this.tx1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EthernetPage";
            this.Text = "DriverSetup";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tx1;
        private System.Windows.Forms.TextBox tx2;
        private System.Windows.Forms.TextBox tx3;
        private System.Windows.Forms.TextBox tx4;
        private System.Windows.Forms.Button Apply_button;
        private System.Windows.Forms.TextBox DeviceNamebox1;
        private System.Windows.Forms.Label label2;
    }
}
