/*
 * A fixed-size modal dialog that shows the program's title in one label and closes with OK or
 * Enter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorderix.UI
{
	/// <summary>
	/// Help > About: names the program.
	/// </summary>
	public class AboutBox : System.Windows.Forms.Form
	{
		private Label productName;
		private Button okButton;

		public AboutBox()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.productName = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// productName
			// 
			this.productName.Location = new System.Drawing.Point(16, 16);
			this.productName.Name = "productName";
			this.productName.Size = new System.Drawing.Size(264, 40);
			this.productName.TabIndex = 0;
			this.productName.Text = "For the Love of Movies";
			this.productName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(112, 64);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			// 
			// AboutBox
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 100);
			this.Controls.Add(this.productName);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About For the Love of Movies";
			this.ResumeLayout(false);
		}
	}
}
