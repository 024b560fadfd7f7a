/*
 * Shows a borderless, topmost, semi-transparent window centred on screen whose only content is a
 * label that fills it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TheCounter
{
	public class FormWait : System.Windows.Forms.Form
	{
        #region Designer's Code
		private System.Windows.Forms.Label label1;

        public FormWait(string Message)
        {
            
              //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // An empty message keeps the default "Detecting" text.
            if(Message!=""){
                label1.Text=Message;
            }
        }





		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.Control;
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.label1.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(292, 45);
			this.label1.TabIndex = 0;
			this.label1.Text = "Detecting. Please wait... ";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// FormWait
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 45);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.Name = "FormWait";
			this.Opacity = 0.65;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FormWait";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion


	}
}
