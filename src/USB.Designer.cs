namespace PriviRex
{
    partial class USB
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
            this.PrinterName_u = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.PortName_u = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // PrinterName_u
            // 
            this.PrinterName_u.Location = new System.Drawing.Point(27, 60);
            this.PrinterName_u.Name = "PrinterName_u";
            this.PrinterName_u.Size = new System.Drawing.Size(250, 26);
            this.PrinterName_u.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Printer Name";
            // 
            // PortName_u
            // 
            this.PortName_u.Location = new System.Drawing.Point(27, 140);
            this.PortName_u.Name = "PortName_u";
            this.PortName_u.ReadOnly = true;
            this.PortName_u.Size = new System.Drawing.Size(250, 26);
            this.PortName_u.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 111);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "USB Port";
            // 
            // USB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.PortName_u);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PrinterName_u);
            this.Name = "USB";
            this.Size = new System.Drawing.Size(593, 434);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox PrinterName_u;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox PortName_u;
        private System.Windows.Forms.Label label2;
    }
}
