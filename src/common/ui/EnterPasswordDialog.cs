using System;
using System.Windows.Forms;

namespace solrilin.locators.common.ui
{
    /// <summary>
    /// Asks for the device password after the device refuses the login. The caller reads Password
    /// after a DialogResult of OK.
    /// </summary>
    public class EnterPasswordDialog : Form
    {
        private System.Windows.Forms.Label _passwordLabel;
        private System.Windows.Forms.TextBox _passwordTextBox;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Label _instructionLabel;

        public EnterPasswordDialog()
        {
            InitializeComponent();
        }

        public string Password
        {
            get
            {
                return _passwordTextBox.Text;
            }
        }

        private void InitializeComponent()
        {
            this._passwordLabel = new System.Windows.Forms.Label();
            this._passwordTextBox = new System.Windows.Forms.TextBox();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._instructionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _instructionLabel
            // 
            this._instructionLabel.AutoSize = true;
            this._instructionLabel.Location = new System.Drawing.Point(9, 9);
            this._instructionLabel.Name = "_instructionLabel";
            this._instructionLabel.TabIndex = 0;
            this._instructionLabel.Text = "The device requires a password.\r\nPasswords are case-sensitive.";
            // 
            // _passwordLabel
            // 
            this._passwordLabel.AutoSize = true;
            this._passwordLabel.Location = new System.Drawing.Point(22, 52);
            this._passwordLabel.Name = "_passwordLabel";
            this._passwordLabel.TabIndex = 1;
            this._passwordLabel.Text = "Password";
            // 
            // _passwordTextBox
            // 
            this._passwordTextBox.Location = new System.Drawing.Point(106, 49);
            this._passwordTextBox.MaxLength = 14;
            this._passwordTextBox.Name = "_passwordTextBox";
            this._passwordTextBox.Size = new System.Drawing.Size(149, 20);
            this._passwordTextBox.TabIndex = 2;
            this._passwordTextBox.UseSystemPasswordChar = true;
            // 
            // _okButton
            // 
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Location = new System.Drawing.Point(80, 84);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(80, 30);
            this._okButton.TabIndex = 3;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(175, 84);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(80, 30);
            this._cancelButton.TabIndex = 4;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // EnterPasswordDialog
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(264, 126);
            this.Controls.Add(this._instructionLabel);
            this.Controls.Add(this._passwordLabel);
            this.Controls.Add(this._passwordTextBox);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterPasswordDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Login";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
