/*
 * Collects a numeric tag ID from the user and passes each valid value to the callback supplied at
 * construction. Clicking Add checks the text box. An accepted value goes to the callback and the
 * box is cleared for the next entry. Rejected input shows an error box and leaves the text in
 * place. The click handler neither closes the dialog nor sets a result, so several tags can be
 * added in one session.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using solrilin.locators.aurora.hardware;
using solrilin.locators.common.hardware;

namespace solrilin.locators.aurora.ui
{
    public class AddWellKnownTagDialog : Form
    {
        /// <summary>
        /// Signature of the callback: it receives this dialog and a tag already checked to lie in
        /// 0..99999999.
        /// </summary>
        public delegate void WellKnownTagAdded(AddWellKnownTagDialog source, int tag);
        private WellKnownTagAdded _delegate;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _tagIdTextbox;
        private System.Windows.Forms.Button _addTagButton;

        public AddWellKnownTagDialog(WellKnownTagAdded wellKnownTagAddedDelegate)
        {
            InitializeComponent();
            _delegate = wellKnownTagAddedDelegate;
        }

        private void _addTagButton_Click(object sender, EventArgs e)
        {
            string tagIdString = _tagIdTextbox.Text;
            bool tagIdIsBad = false;
            if (tagIdString == null || tagIdString.Equals(""))
            {
                tagIdIsBad = true;
            }
            else
            {
                int tagIdInt;
                // TryParse fails on non-numeric text and on values beyond int range. The range
                // check then rejects negatives. For example, "12ab" fails, "-5" parses but is
                // rejected, and "00042" is accepted as 42.
                if (!int.TryParse(tagIdString, out tagIdInt)
                    || tagIdInt < 0 || tagIdInt > 99999999)
                {
                    tagIdIsBad = true;
                }
                else
                {
                    // The callback runs before the box is cleared, so the typed text is still
                    // shown while the callback executes.
                    _delegate(this, tagIdInt);
                    _tagIdTextbox.Text = "";
                }
            }
            if (tagIdIsBad)
            {
                String info = "Tag ID must be a number between 0 and 99999999";
                MessageBox.Show(info, "Invalid Tag ID", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
            this.label1 = new System.Windows.Forms.Label();
            this._tagIdTextbox = new System.Windows.Forms.TextBox();
            this._addTagButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(151, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Numeric Portion of the Tag ID:";
            // 
            // _tagIdTextbox
            // 
            this._tagIdTextbox.Location = new System.Drawing.Point(15, 26);
            this._tagIdTextbox.Name = "_tagIdTextbox";
            this._tagIdTextbox.Size = new System.Drawing.Size(148, 20);
            this._tagIdTextbox.TabIndex = 1;
            // 
            // _addTagButton
            // 
            this._addTagButton.Location = new System.Drawing.Point(87, 53);
            this._addTagButton.Name = "_addTagButton";
            this._addTagButton.Size = new System.Drawing.Size(75, 23);
            this._addTagButton.TabIndex = 2;
            this._addTagButton.Text = "Add";
            this._addTagButton.UseVisualStyleBackColor = true;
            this._addTagButton.Click += new System.EventHandler(this._addTagButton_Click);
            // 
            // AddWellKnownTagDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(177, 83);
            this.Controls.Add(this._addTagButton);
            this.Controls.Add(this._tagIdTextbox);
            this.Controls.Add(this.label1);
            this.MinimumSize = new System.Drawing.Size(185, 110);
            this.Name = "AddWellKnownTagDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Tag";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
