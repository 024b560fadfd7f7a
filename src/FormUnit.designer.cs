using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;



namespace TheCounter
{
	public class FormUnit : System.Windows.Forms.Form
	{
        #region Designer's code
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.TextBox textBoxUnitName;
        private System.Windows.Forms.NumericUpDown numericUpDownFactor;
		private System.Windows.Forms.NumericUpDown numericUpDownRuler;
	

        public FormUnit(string name,double fct,int ruler)
        {
            InitializeComponent();
				textBoxUnitName.Text=name;
				numericUpDownFactor.Value=(decimal)fct;
				numericUpDownRuler.Value=(decimal)ruler;
            
        }

		private void InitializeComponent()
		{
			this.numericUpDownRuler = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownFactor = new System.Windows.Forms.NumericUpDown();
			this.textBoxUnitName = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRuler)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFactor)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.numericUpDownRuler.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.numericUpDownRuler.Location = new System.Drawing.Point(20, 112);
			this.numericUpDownRuler.Maximum = new System.Decimal(new int[] {
																				1000,
																				0,
																				0,
																				0});
			this.numericUpDownRuler.Minimum = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				0});
			this.numericUpDownRuler.Name = "numericUpDownRuler";
			this.numericUpDownRuler.Size = new System.Drawing.Size(130, 20);
			this.numericUpDownRuler.TabIndex = 4;
			this.numericUpDownRuler.Value = new System.Decimal(new int[] {
																			 10,
																			 0,
																			 0,
																			 0});
			this.numericUpDownFactor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.numericUpDownFactor.DecimalPlaces = 5;
			this.numericUpDownFactor.Increment = new System.Decimal(new int[] {
																				  1,
																				  0,
																				  0,
																				  327680});
			this.numericUpDownFactor.Location = new System.Drawing.Point(20, 72);
			this.numericUpDownFactor.Maximum = new System.Decimal(new int[] {
																				1000,
																				0,
																				0,
																				0});
			this.numericUpDownFactor.Name = "numericUpDownFactor";
			this.numericUpDownFactor.Size = new System.Drawing.Size(130, 20);
			this.numericUpDownFactor.TabIndex = 3;
			this.numericUpDownFactor.Value = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.textBoxUnitName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxUnitName.Location = new System.Drawing.Point(20, 32);
			this.textBoxUnitName.Name = "textBoxUnitName";
			this.textBoxUnitName.Size = new System.Drawing.Size(130, 20);
			this.textBoxUnitName.TabIndex = 0;
			this.textBoxUnitName.Text = "Unit Name";
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonOK.Location = new System.Drawing.Point(104, 187);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.ButtonOKClick);
			this.label3.Location = new System.Drawing.Point(196, 116);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(70, 23);
			this.label3.TabIndex = 5;
			this.label3.Text = "Ruler Size";
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.numericUpDownRuler);
			this.groupBox1.Controls.Add(this.numericUpDownFactor);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.textBoxUnitName);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.groupBox1.Location = new System.Drawing.Point(4, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(284, 160);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.label1.Location = new System.Drawing.Point(196, 36);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "Unit Name";
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.label2.Location = new System.Drawing.Point(195, 76);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Factor";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 223);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormUnit";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Set unit";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRuler)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFactor)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		void ButtonOKClick(object sender, System.EventArgs e)
		{
			Reg.saveUnit(textBoxUnitName.Text,numericUpDownFactor.Value, (int) numericUpDownRuler.Value);
			this.Close();
		}
		
	}
}
