using System;
using System.Collections.Generic;
using System.Windows.Forms;

using solrilin.locators.common.hardware;
using solrilin.locators.data;

namespace solrilin.locators.aurora.ui
{
    /// <summary>
    /// Diagnostics: the tags the Proximity Locator currently sees, one row per tag with its pseudo
    /// id and tag id. The locator is asked with INV, which answers one "=INV,pseudo id,tag id" line
    /// per tag and then OK. The main form's timer keeps driving the processor meanwhile.
    /// </summary>
    public class AuroraInventoryDialog : Form
    {
        private ListView _tagListView;
        private ColumnHeader _pseudoIdColHeader;
        private ColumnHeader _tagIdColHeader;
        private Label _statusLabel;
        private Button _refreshButton;
        private Button _closeButton;
        private Timer _timer = new Timer();

        private Processor _processor;
        private List<AuroraTag> _tags = new List<AuroraTag>();
        /// <summary>
        /// Set by the reply handler; the timer then shows the result.
        /// </summary>
        private bool _replied;
        private bool _failed;

        public AuroraInventoryDialog(Processor processor)
        {
            _processor = processor;
            InitializeComponent();
            _timer.Interval = 100;
            _timer.Tick += new EventHandler(_timer_Tick);
        }

        private void AuroraInventoryDialog_Shown(object sender, EventArgs e)
        {
            _refreshButton_Click(_refreshButton, new EventArgs());
        }

        private void _refreshButton_Click(object sender, EventArgs e)
        {
            _tags.Clear();
            _replied = false;
            _failed = false;
            _refreshButton.Enabled = false;
            _statusLabel.Text = "Reading tags...";
            if (_processor.SendCommand("INV", "=INV,", new ResponseHandler(_inventoryHandler)) < 0)
            {
                _inventoryHandler("E");
            }
            _timer.Enabled = true;
        }

        /// <summary>
        /// Called once per tag line, or once with null when no tag is seen, or with the error text.
        /// </summary>
        private void _inventoryHandler(string response)
        {
            if (response != null && response.StartsWith("=INV,"))
            {
                string[] fields = response.Split(',');
                AuroraTag tag = new AuroraTag();
                tag.PseudoId = fields[1];
                tag.TagId = fields.Length > 2 ? fields[2] : String.Empty;
                _tags.Add(tag);
            }
            else if (response != null)
            {
                _failed = true;
            }
            _replied = true;
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            if (!_replied)
            {
                return;
            }
            _timer.Enabled = false;
            _tagListView.Items.Clear();
            foreach (AuroraTag tag in _tags)
            {
                _tagListView.Items.Add(new ListViewItem(new string[] { tag.PseudoId, tag.TagId }));
            }
            if (_failed)
            {
                _statusLabel.Text = "Unable to read the tags from the device";
            }
            else if (_tags.Count == 0)
            {
                _statusLabel.Text = "No tags seen";
            }
            else
            {
                _statusLabel.Text = _tags.Count + " tag(s) seen";
            }
            _refreshButton.Enabled = true;
        }

        private void AuroraInventoryDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            _timer.Enabled = false;
        }

        private void InitializeComponent()
        {
            this._tagListView = new System.Windows.Forms.ListView();
            this._pseudoIdColHeader = new System.Windows.Forms.ColumnHeader();
            this._tagIdColHeader = new System.Windows.Forms.ColumnHeader();
            this._statusLabel = new System.Windows.Forms.Label();
            this._refreshButton = new System.Windows.Forms.Button();
            this._closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _tagListView
            // 
            this._tagListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._pseudoIdColHeader,
            this._tagIdColHeader});
            this._tagListView.FullRowSelect = true;
            this._tagListView.GridLines = true;
            this._tagListView.Location = new System.Drawing.Point(12, 12);
            this._tagListView.Name = "_tagListView";
            this._tagListView.Size = new System.Drawing.Size(300, 200);
            this._tagListView.TabIndex = 0;
            this._tagListView.View = System.Windows.Forms.View.Details;
            // 
            // _pseudoIdColHeader
            // 
            this._pseudoIdColHeader.Text = "Pseudo ID";
            this._pseudoIdColHeader.Width = 120;
            // 
            // _tagIdColHeader
            // 
            this._tagIdColHeader.Text = "Tag ID";
            this._tagIdColHeader.Width = 160;
            // 
            // _statusLabel
            // 
            this._statusLabel.AutoSize = true;
            this._statusLabel.Location = new System.Drawing.Point(12, 226);
            this._statusLabel.Name = "_statusLabel";
            this._statusLabel.TabIndex = 1;
            // 
            // _refreshButton
            // 
            this._refreshButton.Location = new System.Drawing.Point(146, 250);
            this._refreshButton.Name = "_refreshButton";
            this._refreshButton.Size = new System.Drawing.Size(80, 30);
            this._refreshButton.TabIndex = 2;
            this._refreshButton.Text = "Refresh";
            this._refreshButton.UseVisualStyleBackColor = true;
            this._refreshButton.Click += new System.EventHandler(this._refreshButton_Click);
            // 
            // _closeButton
            // 
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._closeButton.Location = new System.Drawing.Point(232, 250);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(80, 30);
            this._closeButton.TabIndex = 3;
            this._closeButton.Text = "Close";
            this._closeButton.UseVisualStyleBackColor = true;
            // 
            // AuroraInventoryDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._closeButton;
            this.ClientSize = new System.Drawing.Size(324, 292);
            this.Controls.Add(this._tagListView);
            this.Controls.Add(this._statusLabel);
            this.Controls.Add(this._refreshButton);
            this.Controls.Add(this._closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AuroraInventoryDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Diagnostics";
            this.Shown += new System.EventHandler(this.AuroraInventoryDialog_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AuroraInventoryDialog_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
