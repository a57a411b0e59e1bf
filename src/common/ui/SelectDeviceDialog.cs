/*
 * Lets the user pick one discovered device of a given type and writes the choice into the
 * Processor assigned by the caller. Processor must be set before the dialog is shown, because
 * discovery and the selection handler both read and write its Info. On Shown the dialog runs
 * discovery once without the single-device message. It then starts a 100 ms timer that keeps
 * stepping the processor's state machine until the form closes. Each discovery rebuilds the combo
 * box and preselects the device whose address matches the processor's current Info, or else the
 * first device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using solrilin.locators.common.hardware;
using solrilin.locators.aurora.hardware;

namespace solrilin.locators.common.ui
{
    public class SelectDeviceDialog : Form
    {    
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.ComboBox _deviceComboBox;
        private System.Windows.Forms.Label _deviceLabel;
        private System.Windows.Forms.Label _serialNumberLabel;
        private System.Windows.Forms.Label _serialNumberDisplayLabel;
        private System.Windows.Forms.Button _discoverButton;

        private Timer _timer = new Timer();
        private Processor _processor;
        private List<StreamDeviceInfo> _deviceList = null;
        /// <summary>
        /// True only during the automatic discovery in the Shown handler; it suppresses the "Only
        /// one device discovered" message box.
        /// </summary>
        bool _initialDiscovery;
        DeviceType _deviceType;
        string _label;
        string _title;


        public SelectDeviceDialog(DeviceType deviceType, string title, string label, bool showRemoveBatteries)
        {
            InitializeComponent();
            _timer.Interval = 100;
            _timer.Tick += new EventHandler(this._timer_Tick);
            _deviceType = deviceType;
            _label = label;
            _title = title;
        }

        public Processor Processor
        {
            get
            {
                return _processor;
            }
            set
            {
                _processor = value;
            }
        }

        private void SelectDeviceDialog_Shown(object sender, EventArgs e)
        {
            _initialDiscovery = true;
            this._discoverButton_Click(_discoverButton, new EventArgs());
            _initialDiscovery = false;
            _timer.Enabled = true;
        }

        private void SelectDeviceDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            _timer.Enabled = false;
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            // Each tick passes the timer interval, 100 ms, to the processor's StateProcess; this
            // needs Processor to have been assigned.
            this._processor.StateProcess(_timer.Interval);
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void _discoverButton_Click(object sender, EventArgs e)
        {
            _deviceList = StreamDeviceInfo.GetRFCSerialDevices(_deviceType);
            _deviceComboBox.Items.Clear();
            _serialNumberDisplayLabel.Text = String.Empty;
            // With no devices, the placeholder string is the only item and the box is disabled.
            // The string is not a StreamDeviceInfo, so the selection handler leaves the
            // processor's Info unchanged.
            if (_deviceList.Count == 0)
            { 
                _deviceComboBox.Items.Add("No device found");
                _deviceComboBox.SelectedIndex = 0;
                _deviceComboBox.Enabled = false;
                return;
            }
            else
            {
                _deviceComboBox.Enabled = true;
            }

            foreach (StreamDeviceInfo info in _deviceList)
            {
                _deviceComboBox.Items.Add(info);
                // When the processor has no Info yet, nothing matches and the fallback below picks
                // the first device.
                if (_processor.Info != null && info.Address == _processor.Info.Address)
                {
                    _deviceComboBox.SelectedItem = info;
                }
            }
            // After Items.Clear nothing is selected, so setting SelectedIndex to 0 raises
            // SelectedIndexChanged, which already assigns Info; the explicit assignment sets the
            // same value.
            if (_deviceComboBox.SelectedItem == null)
            {
                _deviceComboBox.SelectedIndex = 0;
                _processor.Info = (StreamDeviceInfo)_deviceComboBox.SelectedItem;
            }
            // With several devices the drop-down opens for the user. A single device is reported
            // by message only when Discover is clicked by hand.
            if (_deviceComboBox.Items.Count > 1)
            {
                _deviceComboBox.DroppedDown = true;
            }
            else
            {
                if (!_initialDiscovery)
                {
                    MessageBox.Show("Only one device discovered", "Device Discovery Results", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void _deviceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            StreamDeviceInfo info = _deviceComboBox.SelectedItem as StreamDeviceInfo;
            if (info != null)
            {
                _processor.Info = info;
            }
            _serialNumberDisplayLabel.Text = String.Empty;
        }

        private void SelectDeviceDialog_Load(object sender, EventArgs e)
        {
            this.Text = _title;
            _deviceLabel.Text = _label;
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
            this._okButton = new System.Windows.Forms.Button();
            this._deviceComboBox = new System.Windows.Forms.ComboBox();
            this._deviceLabel = new System.Windows.Forms.Label();
            this._serialNumberLabel = new System.Windows.Forms.Label();
            this._serialNumberDisplayLabel = new System.Windows.Forms.Label();
            this._discoverButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _okButton
            // 
            this._okButton.Location = new System.Drawing.Point(209, 64);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(84, 27);
            this._okButton.TabIndex = 2;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _deviceComboBox
            // 
            this._deviceComboBox.FormattingEnabled = true;
            this._deviceComboBox.Location = new System.Drawing.Point(104, 12);
            this._deviceComboBox.Name = "_deviceComboBox";
            this._deviceComboBox.Size = new System.Drawing.Size(189, 21);
            this._deviceComboBox.TabIndex = 3;
            this._deviceComboBox.SelectedIndexChanged += new System.EventHandler(this._deviceComboBox_SelectedIndexChanged);
            // 
            // _deviceLabel
            // 
            this._deviceLabel.AutoSize = true;
            this._deviceLabel.Location = new System.Drawing.Point(7, 15);
            this._deviceLabel.Name = "_deviceLabel";
            this._deviceLabel.Size = new System.Drawing.Size(90, 13);
            this._deviceLabel.TabIndex = 4;
            this._deviceLabel.Text = "Proximity Locator:";
            // 
            // _serialNumberLabel
            // 
            this._serialNumberLabel.AutoSize = true;
            this._serialNumberLabel.Location = new System.Drawing.Point(7, 39);
            this._serialNumberLabel.Name = "_serialNumberLabel";
            this._serialNumberLabel.Size = new System.Drawing.Size(76, 13);
            this._serialNumberLabel.TabIndex = 4;
            this._serialNumberLabel.Text = "Serial Number:";
            this._serialNumberLabel.Visible = false;
            // 
            // _serialNumberDisplayLabel
            // 
            this._serialNumberDisplayLabel.AutoEllipsis = true;
            this._serialNumberDisplayLabel.Location = new System.Drawing.Point(87, 39);
            this._serialNumberDisplayLabel.Name = "_serialNumberDisplayLabel";
            this._serialNumberDisplayLabel.Size = new System.Drawing.Size(183, 13);
            this._serialNumberDisplayLabel.TabIndex = 4;
            this._serialNumberDisplayLabel.Text = "_serialNumberDisplayLabel";
            // 
            // _discoverButton
            // 
            this._discoverButton.Location = new System.Drawing.Point(119, 64);
            this._discoverButton.Name = "_discoverButton";
            this._discoverButton.Size = new System.Drawing.Size(84, 27);
            this._discoverButton.TabIndex = 2;
            this._discoverButton.Text = "Discover";
            this._discoverButton.UseVisualStyleBackColor = true;
            this._discoverButton.Click += new System.EventHandler(this._discoverButton_Click);
            // 
            // SelectDeviceDialog
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 101);
            this.Controls.Add(this._serialNumberDisplayLabel);
            this.Controls.Add(this._serialNumberLabel);
            this.Controls.Add(this._deviceLabel);
            this.Controls.Add(this._deviceComboBox);
            this.Controls.Add(this._discoverButton);
            this.Controls.Add(this._okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectDeviceDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Room Locator";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectDeviceDialog_FormClosing);
            this.Load += new System.EventHandler(this.SelectDeviceDialog_Load);
            this.Shown += new System.EventHandler(this.SelectDeviceDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
