/*
 * Shows an About box whose labels are filled on Load from the running assembly and the
 * application, with an embedded splash image replacing the designer one when that resource exists;
 * OK closes it by setting DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace solrilin.locators.common.ui
{
	public class AboutDialog : Form
	{
		private System.ComponentModel.IContainer components;
		private PictureBox _pictureBox;
		private Label _versionLabel;
		private Label _buildLabel;
		private Label _copyrightLabel;
		private Button _okButton;

		/// <summary>
		/// Disposes the designer's component container along with the form.
		/// </summary>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
			this._pictureBox = new System.Windows.Forms.PictureBox();
			this._versionLabel = new System.Windows.Forms.Label();
			this._buildLabel = new System.Windows.Forms.Label();
			this._copyrightLabel = new System.Windows.Forms.Label();
			this._okButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this._pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this._pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("_pictureBox.Image")));
			this._pictureBox.Location = new System.Drawing.Point(0, 0);
			this._pictureBox.Name = "_pictureBox";
			this._pictureBox.Size = new System.Drawing.Size(320, 240);
			this._pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this._pictureBox.TabIndex = 0;
			this._pictureBox.TabStop = false;
			// 
			// _versionLabel
			// 
			this._versionLabel.Location = new System.Drawing.Point(-3, 242);
			this._versionLabel.Name = "_versionLabel";
			this._versionLabel.Size = new System.Drawing.Size(323, 18);
			this._versionLabel.TabIndex = 1;
			this._versionLabel.Text = "Version:";
			this._versionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _buildLabel
			// 
			this._buildLabel.Location = new System.Drawing.Point(-3, 260);
			this._buildLabel.Name = "_buildLabel";
			this._buildLabel.Size = new System.Drawing.Size(323, 18);
			this._buildLabel.TabIndex = 1;
			this._buildLabel.Text = "Build:";
			this._buildLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _copyrightLabel
			// 
			this._copyrightLabel.Location = new System.Drawing.Point(-3, 278);
			this._copyrightLabel.Name = "_copyrightLabel";
			this._copyrightLabel.Size = new System.Drawing.Size(323, 18);
			this._copyrightLabel.TabIndex = 1;
			this._copyrightLabel.Text = "Copyright";
			this._copyrightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _okButton
			// 
			this._okButton.Location = new System.Drawing.Point(125, 299);
			this._okButton.Name = "_okButton";
			this._okButton.Size = new System.Drawing.Size(75, 23);
			this._okButton.TabIndex = 2;
			this._okButton.Text = "OK";
			this._okButton.UseVisualStyleBackColor = true;
			this._okButton.Click += new EventHandler(this._okButton_Click);
			// 
			// AboutDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(320, 328);
			this.ControlBox = false;
			this.Controls.Add(this._okButton);
			this.Controls.Add(this._copyrightLabel);
			this.Controls.Add(this._buildLabel);
			this.Controls.Add(this._versionLabel);
			this.Controls.Add(this._pictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "AboutDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.Load += new System.EventHandler(this.AboutDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this._pictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region Constructor
		public AboutDialog()
		{
			InitializeComponent();

		}
		#endregion

		#region Window event handlers
		void AboutDialog_Load(object sender, EventArgs e)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			Attribute attrib = Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));
			// The attribute may be absent, in which case the cast yields null and a fixed fallback
			// text is used below.
			AssemblyCopyrightAttribute assemblyCopyright = attrib as AssemblyCopyrightAttribute;

			string resourceName = "solrilin.locators.lightning.img.racklocatorutility_splash_320x240.jpg";
			// A null stream means the resource is not in the assembly, so the image set in
			// InitializeComponent stays.
			Stream s = assembly.GetManifestResourceStream(resourceName);
			if (s != null)
			{
				_pictureBox.Image = new Bitmap(s);
			}

			_versionLabel.Text = string.Format("Version: {0}", Application.ProductVersion);
			_buildLabel.Text = "Build: RKLU_20140206_120347_P";
			if (assemblyCopyright != null)
			{
				_copyrightLabel.Text = string.Format("{0} {1}", assemblyCopyright.Copyright, Application.CompanyName);
			}
			else
			{
				_copyrightLabel.Text = string.Format("{0} {1}", "?Copyright © 2008?", Application.CompanyName);
			}
		}

		private void _okButton_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes the form when it was shown modally.
			this.DialogResult = DialogResult.OK;
		}

		#endregion
	}
}
