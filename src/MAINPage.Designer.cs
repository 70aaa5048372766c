namespace PriviRex
{
    partial class MAINPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MAINPage));
            this.label1 = new System.Windows.Forms.Label();
            this.InterfaceType_Select = new System.Windows.Forms.ComboBox();
            this.Nextbutton = new System.Windows.Forms.Button();
            this.Install_button = new System.Windows.Forms.Button();
            this.Exit_button = new System.Windows.Forms.Button();
            this.Modelnamelist_i = new System.Windows.Forms.TreeView();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ProductName_Select = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.PrinterSetup_Button = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 118);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "InterfaceType";
            // 
            // InterfaceType_Select
            // 
            this.InterfaceType_Select.FormattingEnabled = true;
            this.InterfaceType_Select.Location = new System.Drawing.Point(12, 145);
            this.InterfaceType_Select.Name = "InterfaceType_Select";
            this.InterfaceType_Select.Size = new System.Drawing.Size(249, 28);
            this.InterfaceType_Select.TabIndex = 1;
            this.InterfaceType_Select.Text = "Select Interface";
            this.InterfaceType_Select.SelectedIndexChanged += new System.EventHandler(this.InterfaceType_Select_SelectedIndexChanged);
            // 
            // Nextbutton
            // 
            this.Nextbutton.Location = new System.Drawing.Point(20, 421);
            this.Nextbutton.Name = "Nextbutton";
            this.Nextbutton.Size = new System.Drawing.Size(247, 49);
            this.Nextbutton.TabIndex = 2;
            this.Nextbutton.Text = "Printer Install";
            this.Nextbutton.UseVisualStyleBackColor = true;
            this.Nextbutton.Click += new System.EventHandler(this.Nextbutton_Click);
            // 
            // Install_button
            // 
            this.Install_button.Location = new System.Drawing.Point(20, 494);
            this.Install_button.Name = "Install_button";
            this.Install_button.Size = new System.Drawing.Size(247, 49);
            this.Install_button.TabIndex = 5;
            this.Install_button.Text = "Driver Install";
            this.Install_button.UseVisualStyleBackColor = true;
            this.Install_button.Click += new System.EventHandler(this.Install_button_Click);
            // 
            // Exit_button
            // 
            this.Exit_button.Location = new System.Drawing.Point(20, 568);
            this.Exit_button.Name = "Exit_button";
            this.Exit_button.Size = new System.Drawing.Size(247, 49);
            this.Exit_button.TabIndex = 6;
            this.Exit_button.Text = "Exit";
            this.Exit_button.UseVisualStyleBackColor = true;
            this.Exit_button.Click += new System.EventHandler(this.Exit_button_Click);
            // 
            // Modelnamelist_i
            // 
            this.Modelnamelist_i.Location = new System.Drawing.Point(280, 32);
            this.Modelnamelist_i.Name = "Modelnamelist_i";
            this.Modelnamelist_i.Size = new System.Drawing.Size(403, 335);
            this.Modelnamelist_i.TabIndex = 8;
            this.Modelnamelist_i.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.Modelnamelist_i_BeforeSelect);
            this.Modelnamelist_i.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.Modelnamelist_i_AfterSelect);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 20;
            this.listBox1.Location = new System.Drawing.Point(280, 373);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(403, 244);
            this.listBox1.TabIndex = 9;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panel1.Location = new System.Drawing.Point(697, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(593, 585);
            this.panel1.TabIndex = 10;
            // 
            // ProductName_Select
            // 
            this.ProductName_Select.FormattingEnabled = true;
            this.ProductName_Select.Location = new System.Drawing.Point(12, 69);
            this.ProductName_Select.Name = "ProductName_Select";
            this.ProductName_Select.Size = new System.Drawing.Size(249, 28);
            this.ProductName_Select.TabIndex = 11;
            this.ProductName_Select.Text = "Select Product";
            this.ProductName_Select.SelectedIndexChanged += new System.EventHandler(this.ProductName_Select_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 20);
            this.label2.TabIndex = 12;
            this.label2.Text = "Product Name";
            // 
            // PrinterSetup_Button
            // 
            this.PrinterSetup_Button.Location = new System.Drawing.Point(20, 259);
            this.PrinterSetup_Button.Name = "PrinterSetup_Button";
            this.PrinterSetup_Button.Size = new System.Drawing.Size(247, 49);
            this.PrinterSetup_Button.TabIndex = 13;
            this.PrinterSetup_Button.Text = "PrinterSetup";
            this.PrinterSetup_Button.UseVisualStyleBackColor = true;
            this.PrinterSetup_Button.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(12, 213);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(251, 24);
            this.checkBox1.TabIndex = 15;
            this.checkBox1.Text = "Setup Existing Installed Printer";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // MAINPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(1314, 670);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.PrinterSetup_Button);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ProductName_Select);
            this.Controls.Add(this.Modelnamelist_i);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.Install_button);
            this.Controls.Add(this.Exit_button);
            this.Controls.Add(this.Nextbutton);
            this.Controls.Add(this.InterfaceType_Select);
            this.Controls.Add(this.label1);
            this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MAINPage";
            this.Text = "PelreLor PrinterSetup Utility";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox InterfaceType_Select;
        private System.Windows.Forms.Button Nextbutton;
        private System.Windows.Forms.Button Exit_button;
        private System.Windows.Forms.Button Install_button;
        private System.Windows.Forms.TreeView Modelnamelist_i;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox ProductName_Select;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button PrinterSetup_Button;
        private System.Windows.Forms.CheckBox checkBox1;
    }
}
