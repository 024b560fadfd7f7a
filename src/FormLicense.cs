/*
 * A fixed-size dialog showing the license text in a read-only multiline box, outside the tab
 * order; OK, the accept button, closes it with DialogResult.OK.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TheCounter
{
	public class FormLicense : System.Windows.Forms.Form
	{
		#region Designer's Code
		private System.Windows.Forms.TextBox textBoxLicense;
		private System.Windows.Forms.Button buttonOK;

		public FormLicense()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.textBoxLicense = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxLicense
			// 
			this.textBoxLicense.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxLicense.Location = new System.Drawing.Point(12, 12);
			this.textBoxLicense.Multiline = true;
			this.textBoxLicense.Name = "textBoxLicense";
			this.textBoxLicense.ReadOnly = true;
			this.textBoxLicense.Size = new System.Drawing.Size(268, 60);
			this.textBoxLicense.TabIndex = 1;
			this.textBoxLicense.TabStop = false;
			this.textBoxLicense.Text = "TheCounter 2.1\r\nCopyright 2004/05 Sample Author";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonOK.Location = new System.Drawing.Point(108, 84);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			// 
			// FormLicense
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 120);
			this.Controls.Add(this.textBoxLicense);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormLicense";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "License";
			this.ResumeLayout(false);

		}
		#endregion


	}
}
