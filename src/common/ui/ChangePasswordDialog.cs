/*
 * Modal dialog that asks for a new password twice and returns OK only when both entries match.
 * Both text boxes share one key filter, which swallows typed whitespace and commas with a beep.
 * They also share one change handler, which enables OK once the first entry has at least four
 * characters and both entries have the same length. The designer limits each box to 14 characters.
 * After ShowDialog returns OK, the caller reads the accepted text through Password.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Media;

namespace solrilin.locators.common.ui
{
    public class ChangePasswordDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label _passwordLabel;
        private System.Windows.Forms.TextBox _passwordTextBox;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Label _confirmLabel;
        private System.Windows.Forms.TextBox _confirmTextBox;
        private System.Windows.Forms.Label _instructionLabel;

        public ChangePasswordDialog()
        {
            InitializeComponent();
        }

        public string Password
        {
            get
            {
                return _passwordTextBox.Text;
            }
            set
            {
                _passwordTextBox.Text = value;
            }
        }

        private void _passwordTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled discards the typed key, so the character is not inserted into either
            // box.
            if (Char.IsWhiteSpace(e.KeyChar))
            {
                SystemSounds.Beep.Play();
                e.Handled = true;
            }
            if (e.KeyChar == ',')
            {
                SystemSounds.Beep.Play();
                e.Handled = true;
            }
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            if (_passwordTextBox.Text == _confirmTextBox.Text)
            {
                // Assigning DialogResult closes the modal dialog; on a mismatch the dialog stays
                // open so the user can retype.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("The password entries do not match", "Password mismatch", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void _passwordTextBox_TextChanged(object sender, EventArgs e)
        {
            // This compares lengths only; the contents are compared in the OK handler. For
            // example, "abcd" and "abce" enable OK, but clicking it shows the mismatch message.
            if (_passwordTextBox.Text.Length >= 4 
                && _confirmTextBox.Text.Length == _passwordTextBox.Text.Length)
            {
                _okButton.Enabled = true;
            }
            else
            {
                _okButton.Enabled = false;
            }
        }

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
            this._passwordLabel = new System.Windows.Forms.Label();
            this._passwordTextBox = new System.Windows.Forms.TextBox();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._confirmLabel = new System.Windows.Forms.Label();
            this._confirmTextBox = new System.Windows.Forms.TextBox();
            this._instructionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _passwordLabel
            // 
            this._passwordLabel.AutoSize = true;
            this._passwordLabel.Location = new System.Drawing.Point(22, 66);
            this._passwordLabel.Name = "_passwordLabel";
            this._passwordLabel.Size = new System.Drawing.Size(78, 13);
            this._passwordLabel.TabIndex = 1;
            this._passwordLabel.Text = "New Password";
            // 
            // _passwordTextBox
            // 
            this._passwordTextBox.Location = new System.Drawing.Point(106, 63);
            this._passwordTextBox.MaxLength = 14;
            this._passwordTextBox.Name = "_passwordTextBox";
            this._passwordTextBox.Size = new System.Drawing.Size(149, 20);
            this._passwordTextBox.TabIndex = 2;
            this._passwordTextBox.UseSystemPasswordChar = true;
            this._passwordTextBox.TextChanged += new System.EventHandler(this._passwordTextBox_TextChanged);
            this._passwordTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._passwordTextBox_KeyPress);
            // 
            // _okButton
            // 
            this._okButton.Enabled = false;
            this._okButton.Location = new System.Drawing.Point(80, 124);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(80, 30);
            this._okButton.TabIndex = 5;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(175, 124);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(80, 30);
            this._cancelButton.TabIndex = 6;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _confirmLabel
            // 
            this._confirmLabel.AutoSize = true;
            this._confirmLabel.Location = new System.Drawing.Point(9, 92);
            this._confirmLabel.Name = "_confirmLabel";
            this._confirmLabel.Size = new System.Drawing.Size(91, 13);
            this._confirmLabel.TabIndex = 3;
            this._confirmLabel.Text = "Confirm Password";
            // 
            // _confirmTextBox
            // 
            this._confirmTextBox.Location = new System.Drawing.Point(106, 89);
            this._confirmTextBox.MaxLength = 14;
            this._confirmTextBox.Name = "_confirmTextBox";
            this._confirmTextBox.Size = new System.Drawing.Size(149, 20);
            this._confirmTextBox.TabIndex = 4;
            this._confirmTextBox.UseSystemPasswordChar = true;
            this._confirmTextBox.TextChanged += new System.EventHandler(this._passwordTextBox_TextChanged);
            this._confirmTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._passwordTextBox_KeyPress);
            // 
            // _instructionLabel
            // 
            this._instructionLabel.AutoSize = true;
            this._instructionLabel.Location = new System.Drawing.Point(9, 9);
            this._instructionLabel.Name = "_instructionLabel";
            this._instructionLabel.Size = new System.Drawing.Size(243, 39);
            this._instructionLabel.TabIndex = 0;
            this._instructionLabel.Text = "Password is case-sensitive and must be between\r\n4 and 14 characters long. It may contain numbers,\r\nletters or symbols but no spaces, commas or tabs.";
            // 
            // ChangePasswordDialog
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(264, 166);
            this.Controls.Add(this._instructionLabel);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._confirmTextBox);
            this.Controls.Add(this._confirmLabel);
            this.Controls.Add(this._passwordTextBox);
            this.Controls.Add(this._passwordLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePasswordDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modify Password";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
