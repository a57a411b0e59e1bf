namespace solrilin.locators.lightning.ui
{
    partial class LightningAppForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this._menuStrip = new System.Windows.Forms.MenuStrip();
            this._fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._selectDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._readSettingsFromDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._applySettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._applySettingsAndIncrementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._autoReadSettingsFromDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._autoReadAlwaysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._autoReadNeverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._autoReadPromptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._loginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._changePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._setSerialnumberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._calibrateSegCountsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._resetToDefaultSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._upgradeDeviceFirmwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._aboutAppToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._deviceDetailsGroupBox = new System.Windows.Forms.GroupBox();
            this._serNumDisplayLabel = new System.Windows.Forms.TextBox();
            this._versionDisplayLabel = new System.Windows.Forms.TextBox();
            this._modelDisplayLabel = new System.Windows.Forms.TextBox();
            this._statusDisplayLabel = new System.Windows.Forms.TextBox();
            this._statusLabel = new System.Windows.Forms.Label();
            this._versionLabel = new System.Windows.Forms.Label();
            this._serNumLabel = new System.Windows.Forms.Label();
            this._modelLabel = new System.Windows.Forms.Label();
            this._settingsGroupBox = new System.Windows.Forms.GroupBox();
            this._bank1GroupBox = new System.Windows.Forms.GroupBox();
            this._bank1mAlabel = new System.Windows.Forms.Label();
            this._bank1CheckBox = new System.Windows.Forms.CheckBox();
            this._bank1SegDetTextBox = new System.Windows.Forms.TextBox();
            this._bank1SegExpTextBox = new System.Windows.Forms.TextBox();
            this._bank1SegDetLabel = new System.Windows.Forms.Label();
            this._bank1SegExpLabel = new System.Windows.Forms.Label();
            this._locationCodeTextBox = new System.Windows.Forms.TextBox();
            this._bank0GroupBox = new System.Windows.Forms.GroupBox();
            this._bank0mAlabel = new System.Windows.Forms.Label();
            this._bank0SegDetTextBox = new System.Windows.Forms.TextBox();
            this._bank0SegExpTextBox = new System.Windows.Forms.TextBox();
            this._bank0SegDetLabel = new System.Windows.Forms.Label();
            this._bank0SegExpLabel = new System.Windows.Forms.Label();
            this._bank0CheckBox = new System.Windows.Forms.CheckBox();
            this._irIntensityLabel = new System.Windows.Forms.Label();
            this._irIntensityDisplayLabel = new System.Windows.Forms.Label();
            this._applyIncButton = new System.Windows.Forms.Button();
            this._applyButton = new System.Windows.Forms.Button();
            this._irIntensityTrackBar = new System.Windows.Forms.TrackBar();
            this._locationCodeLabel = new System.Windows.Forms.Label();
            this._tagTypeLabel = new System.Windows.Forms.Label();
            this._tagTypeComboBox = new System.Windows.Forms.ComboBox();
            this._logoPictureBox = new System.Windows.Forms.PictureBox();
            this._disconnectButton = new System.Windows.Forms.Button();
            this._statusStrip = new System.Windows.Forms.StatusStrip();
            this._statusBarLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._menuStrip.SuspendLayout();
            this._deviceDetailsGroupBox.SuspendLayout();
            this._settingsGroupBox.SuspendLayout();
            this._bank1GroupBox.SuspendLayout();
            this._bank0GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._irIntensityTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._logoPictureBox)).BeginInit();
            this._statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _menuStrip
            // 
            this._menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fileToolStripMenuItem,
            this._deviceToolStripMenuItem,
            this._aboutToolStripMenuItem});
            this._menuStrip.Location = new System.Drawing.Point(0, 0);
            this._menuStrip.Name = "_menuStrip";
            this._menuStrip.Size = new System.Drawing.Size(472, 24);
            this._menuStrip.TabIndex = 0;
            this._menuStrip.Text = "menuStrip1";
            // 
            // _fileToolStripMenuItem
            // 
            this._fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._newToolStripMenuItem,
            this._openToolStripMenuItem,
            this._saveToolStripMenuItem,
            this._saveAsToolStripMenuItem,
            this.toolStripSeparator2,
            this._exitToolStripMenuItem});
            this._fileToolStripMenuItem.Name = "_fileToolStripMenuItem";
            this._fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this._fileToolStripMenuItem.Text = "&File";
            // 
            // _newToolStripMenuItem
            // 
            this._newToolStripMenuItem.Name = "_newToolStripMenuItem";
            this._newToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this._newToolStripMenuItem.Text = "&New";
            this._newToolStripMenuItem.Click += new System.EventHandler(this._newToolStripMenuItem_Click);
            // 
            // _openToolStripMenuItem
            // 
            this._openToolStripMenuItem.Name = "_openToolStripMenuItem";
            this._openToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this._openToolStripMenuItem.Text = "&Open...";
            this._openToolStripMenuItem.Click += new System.EventHandler(this._openToolStripMenuItem_Click);
            // 
            // _saveToolStripMenuItem
            // 
            this._saveToolStripMenuItem.Name = "_saveToolStripMenuItem";
            this._saveToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this._saveToolStripMenuItem.Text = "&Save";
            this._saveToolStripMenuItem.Click += new System.EventHandler(this._saveToolStripMenuItem_Click);
            // 
            // _saveAsToolStripMenuItem
            // 
            this._saveAsToolStripMenuItem.Name = "_saveAsToolStripMenuItem";
            this._saveAsToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this._saveAsToolStripMenuItem.Text = "Save &As...";
            this._saveAsToolStripMenuItem.Click += new System.EventHandler(this._saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(120, 6);
            // 
            // _exitToolStripMenuItem
            // 
            this._exitToolStripMenuItem.Name = "_exitToolStripMenuItem";
            this._exitToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this._exitToolStripMenuItem.Text = "E&xit";
            this._exitToolStripMenuItem.Click += new System.EventHandler(this._exitToolStripMenuItem_Click);
            // 
            // _deviceToolStripMenuItem
            // 
            this._deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._selectDevicesToolStripMenuItem,
            this._readSettingsFromDeviceToolStripMenuItem,
            this._applySettingsToolStripMenuItem,
            this._applySettingsAndIncrementToolStripMenuItem,
            this._autoReadSettingsFromDeviceToolStripMenuItem,
            this.toolStripSeparator1,
            this._loginToolStripMenuItem,
            this._changePasswordToolStripMenuItem,
            this._setSerialnumberToolStripMenuItem,
            this._calibrateSegCountsToolStripMenuItem,
            this._resetToDefaultSettingsToolStripMenuItem,
            this._upgradeDeviceFirmwareToolStripMenuItem});
            this._deviceToolStripMenuItem.Name = "_deviceToolStripMenuItem";
            this._deviceToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this._deviceToolStripMenuItem.Text = "&Device";
            // 
            // _selectDevicesToolStripMenuItem
            // 
            this._selectDevicesToolStripMenuItem.Name = "_selectDevicesToolStripMenuItem";
            this._selectDevicesToolStripMenuItem.Size = new System.Drawing.Size(309, 22);
            this._selectDevicesToolStripMenuItem.Text = "&Select device...";
            this._selectDevicesToolStripMenuItem.Click += new System.EventHandler(this._selectDeviceToolStripMenuItem_Click);
            // 
            // _readSettingsFromDeviceToolStripMenuItem
            // 
            this._readSettingsFromDeviceToolStripMenuItem.Name = "_readSettingsFromDeviceToolStripMenuItem";
            this._readSettingsFromDeviceToolStripMenuItem.Size = new System.Drawing.Size(309, 22);
            this._readSettingsFromDeviceToolStripMenuItem.Text = "&Read settings from device";
            this._readSettingsFromDeviceToolStripMenuItem.Click += new System.EventHandler(this._readSettingsFromDeviceToolStripMenuItem_Click);
            // 
            // _applySettingsToolStripMenuItem
            // 
            this._applySettingsToolStripMenuItem.Name = "_applySettingsToolStripMenuItem";
            this._applySettingsToolStripMenuItem.Size = new System.Drawing.Size(309, 22);
            this._applySettingsToolStripMenuItem.Text = "&Apply settings to device";
            this._applySettingsToolStripMenuItem.Click += new System.EventHandler(this._applySettingsToolStripMenuItem_Click);
            // 
            // _applySettingsAndIncrementToolStripMenuItem
            // 
            this._applySettingsAndIncrementToolStripMenuItem.Name = "_applySettingsAndIncrementToolStripMenuItem";
            this._applySettingsAndIncrementToolStripMenuItem.Size = new System.Drawing.Size(309, 22);
            this._applySettingsAndIncrementToolStripMenuItem.Text = "A&pply settings and increment Location Code";
            this._applySettingsAndIncrementToolStripMenuItem.Click += new System.EventHandler(this._applySettingsToolStripMenuItem_Click);
            // 
            // _autoReadSettingsFromDeviceToolStripMenuItem
            // 
            this._autoReadSettingsFromDeviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._autoReadAlwaysToolStripMenuItem,
            this._autoReadNeverToolStripMenuItem,
            this._autoReadPromptToolStripMenuItem});
            this._autoReadSettingsFromDeviceToolStripMenuItem.Name = "_autoReadSettingsFromDeviceToolStripMenuItem";
            this._autoReadSettingsFromDeviceToolStripMenuItem.Size = new System.Drawing.Size(309, 22);
            this._autoReadSettingsFromDeviceToolStripMenuItem.Text = "Auto&matically read settings from device";
            // 
            // _autoReadAlwaysToolStripMenuItem
            // 
            this._autoReadAlwaysToolStripMenuItem.Name = "_autoReadAlwaysToolStripMenuItem";
            this._autoReadAlwaysToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this._autoReadAlwaysToolStripMenuItem.Text = "&Always";
            this._autoReadAlwaysToolStripMenuItem.Click += new System.EventHandler(this._autoReadSelectionToolStripMenuItem_Click);
            // 
            // _autoReadNeverToolStripMenuItem
            // 
            this._autoReadNeverToolStripMenuItem.Name = "_autoReadNeverToolStripMenuItem";
            this._autoReadNeverToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this._autoReadNeverToolStripMenuItem.Text = "&Never";
            this._autoReadNeverToolStripMenuItem.Click += new System.EventHandler(this._autoReadSelectionToolStripMenuItem_Click);
            // 
            // _autoReadPromptToolStripMenuItem
            // 
            this._autoReadPromptToolStripMenuItem.Name = "_autoReadPromptToolStripMenuItem";
            this._autoReadPromptToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this._autoReadPromptToolStripMenuItem.Text = "&Prompt";
            this._autoReadPromptToolStripMenuItem.Click += new System.EventHandler(this._autoReadSelectionToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(306, 6);
            // 
            // _loginToolStripMenuItem
            // 
            this._loginToolStripMenuItem.Name = "_loginToolStripMenuItem";
            this._loginToolStripMenuItem.Size = new System.Drawing.Size(309, 22);
            this._loginToolStripMenuItem.Text = "&Login...";
            this._loginToolStripMenuItem.Visible = false;
            this._loginToolStripMenuItem.Click += new System.EventHandler(this._loginToolStripMenuItem_Click);
            // 
            // _changePasswordToolStripMenuItem
            // 
            this._changePasswordToolStripMenuItem.Name = "_changePasswordToolStripMenuItem";
            this._changePasswordToolStripMenuItem.Size = new System.Drawing.Size(309, 22);
            this._changePasswordToolStripMenuItem.Text = "&Change password...";
            this._changePasswordToolStripMenuItem.Visible = false;
            this._changePasswordToolStripMenuItem.Click += new System.EventHandler(this._changePasswordToolStripMenuItem_Click);
            // 
            // _setSerialnumberToolStripMenuItem
            // 
            this._setSerialnumberToolStripMenuItem.Name = "_setSerialnumberToolStripMenuItem";
            this._setSerialnumberToolStripMenuItem.Size = new System.Drawing.Size(309, 22);
            this._setSerialnumberToolStripMenuItem.Text = "Set serial &number...";
            this._setSerialnumberToolStripMenuItem.Visible = false;
            this._setSerialnumberToolStripMenuItem.Click += new System.EventHandler(this._setSerialnumberToolStripMenuItem_Click);
            // 
            // _calibrateSegCountsToolStripMenuItem
            // 
            this._calibrateSegCountsToolStripMenuItem.Name = "_calibrateSegCountsToolStripMenuItem";
            this._calibrateSegCountsToolStripMenuItem.Size = new System.Drawing.Size(309, 22);
            this._calibrateSegCountsToolStripMenuItem.Text = "&Calibrate segment counts...";
            this._calibrateSegCountsToolStripMenuItem.Click += new System.EventHandler(this._calibrateSegCountsToolStripMenuItem_Click);
            // 
            // _resetToDefaultSettingsToolStripMenuItem
            // 
            this._resetToDefaultSettingsToolStripMenuItem.Name = "_resetToDefaultSettingsToolStripMenuItem";
            this._resetToDefaultSettingsToolStripMenuItem.Size = new System.Drawing.Size(309, 22);
            this._resetToDefaultSettingsToolStripMenuItem.Text = "Reset to &default settings";
            this._resetToDefaultSettingsToolStripMenuItem.Visible = false;
            this._resetToDefaultSettingsToolStripMenuItem.Click += new System.EventHandler(this._resetToDefaultSettingsToolStripMenuItem_Click);
            // 
            // _upgradeDeviceFirmwareToolStripMenuItem
            // 
            this._upgradeDeviceFirmwareToolStripMenuItem.Name = "_upgradeDeviceFirmwareToolStripMenuItem";
            this._upgradeDeviceFirmwareToolStripMenuItem.Size = new System.Drawing.Size(309, 22);
            this._upgradeDeviceFirmwareToolStripMenuItem.Text = "&Upgrade device firmware...";
            this._upgradeDeviceFirmwareToolStripMenuItem.Click += new System.EventHandler(this._upgradeDeviceFirmwareToolStripMenuItem_Click);
            // 
            // _aboutToolStripMenuItem
            // 
            this._aboutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._aboutAppToolStripMenuItem});
            this._aboutToolStripMenuItem.Name = "_aboutToolStripMenuItem";
            this._aboutToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this._aboutToolStripMenuItem.Text = "&About";
            // 
            // _aboutAppToolStripMenuItem
            // 
            this._aboutAppToolStripMenuItem.Name = "_aboutAppToolStripMenuItem";
            this._aboutAppToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this._aboutAppToolStripMenuItem.Text = "&About...";
            this._aboutAppToolStripMenuItem.Click += new System.EventHandler(this._aboutAppToolStripMenuItem_Click);
            // 
            // _deviceDetailsGroupBox
            // 
            this._deviceDetailsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._deviceDetailsGroupBox.Controls.Add(this._serNumDisplayLabel);
            this._deviceDetailsGroupBox.Controls.Add(this._versionDisplayLabel);
            this._deviceDetailsGroupBox.Controls.Add(this._modelDisplayLabel);
            this._deviceDetailsGroupBox.Controls.Add(this._statusDisplayLabel);
            this._deviceDetailsGroupBox.Controls.Add(this._statusLabel);
            this._deviceDetailsGroupBox.Controls.Add(this._versionLabel);
            this._deviceDetailsGroupBox.Controls.Add(this._serNumLabel);
            this._deviceDetailsGroupBox.Controls.Add(this._modelLabel);
            this._deviceDetailsGroupBox.Location = new System.Drawing.Point(12, 38);
            this._deviceDetailsGroupBox.Name = "_deviceDetailsGroupBox";
            this._deviceDetailsGroupBox.Size = new System.Drawing.Size(236, 77);
            this._deviceDetailsGroupBox.TabIndex = 1;
            this._deviceDetailsGroupBox.TabStop = false;
            this._deviceDetailsGroupBox.Text = "Device Details";
            // 
            // _serNumDisplayLabel
            // 
            this._serNumDisplayLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._serNumDisplayLabel.Location = new System.Drawing.Point(98, 56);
            this._serNumDisplayLabel.Name = "_serNumDisplayLabel";
            this._serNumDisplayLabel.ReadOnly = true;
            this._serNumDisplayLabel.Size = new System.Drawing.Size(128, 13);
            this._serNumDisplayLabel.TabIndex = 3;
            this._serNumDisplayLabel.TabStop = false;
            this._serNumDisplayLabel.Text = "<serial number>";
            // 
            // _versionDisplayLabel
            // 
            this._versionDisplayLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._versionDisplayLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._versionDisplayLabel.Location = new System.Drawing.Point(98, 42);
            this._versionDisplayLabel.Name = "_versionDisplayLabel";
            this._versionDisplayLabel.ReadOnly = true;
            this._versionDisplayLabel.Size = new System.Drawing.Size(128, 13);
            this._versionDisplayLabel.TabIndex = 2;
            this._versionDisplayLabel.TabStop = false;
            this._versionDisplayLabel.Text = "<firmware version>";
            // 
            // _modelDisplayLabel
            // 
            this._modelDisplayLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._modelDisplayLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._modelDisplayLabel.Location = new System.Drawing.Point(98, 28);
            this._modelDisplayLabel.Name = "_modelDisplayLabel";
            this._modelDisplayLabel.ReadOnly = true;
            this._modelDisplayLabel.Size = new System.Drawing.Size(128, 13);
            this._modelDisplayLabel.TabIndex = 1;
            this._modelDisplayLabel.TabStop = false;
            this._modelDisplayLabel.Text = "<model>";
            // 
            // _statusDisplayLabel
            // 
            this._statusDisplayLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._statusDisplayLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._statusDisplayLabel.Location = new System.Drawing.Point(98, 14);
            this._statusDisplayLabel.Name = "_statusDisplayLabel";
            this._statusDisplayLabel.ReadOnly = true;
            this._statusDisplayLabel.Size = new System.Drawing.Size(108, 13);
            this._statusDisplayLabel.TabIndex = 0;
            this._statusDisplayLabel.TabStop = false;
            this._statusDisplayLabel.Text = "<connection status>";
            // 
            // _statusLabel
            // 
            this._statusLabel.Location = new System.Drawing.Point(6, 14);
            this._statusLabel.Name = "_statusLabel";
            this._statusLabel.Size = new System.Drawing.Size(86, 14);
            this._statusLabel.TabIndex = 0;
            this._statusLabel.Text = "Status:";
            this._statusLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _versionLabel
            // 
            this._versionLabel.Location = new System.Drawing.Point(6, 42);
            this._versionLabel.Name = "_versionLabel";
            this._versionLabel.Size = new System.Drawing.Size(86, 14);
            this._versionLabel.TabIndex = 0;
            this._versionLabel.Text = "Firmware Version:";
            this._versionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _serNumLabel
            // 
            this._serNumLabel.Location = new System.Drawing.Point(6, 56);
            this._serNumLabel.Name = "_serNumLabel";
            this._serNumLabel.Size = new System.Drawing.Size(86, 14);
            this._serNumLabel.TabIndex = 0;
            this._serNumLabel.Text = "Serial Number:";
            this._serNumLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _modelLabel
            // 
            this._modelLabel.Location = new System.Drawing.Point(6, 28);
            this._modelLabel.Name = "_modelLabel";
            this._modelLabel.Size = new System.Drawing.Size(86, 14);
            this._modelLabel.TabIndex = 0;
            this._modelLabel.Text = "Model:";
            this._modelLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _settingsGroupBox
            // 
            this._settingsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._settingsGroupBox.Controls.Add(this._bank1GroupBox);
            this._settingsGroupBox.Controls.Add(this._locationCodeTextBox);
            this._settingsGroupBox.Controls.Add(this._bank0GroupBox);
            this._settingsGroupBox.Controls.Add(this._irIntensityLabel);
            this._settingsGroupBox.Controls.Add(this._irIntensityDisplayLabel);
            this._settingsGroupBox.Controls.Add(this._applyIncButton);
            this._settingsGroupBox.Controls.Add(this._applyButton);
            this._settingsGroupBox.Controls.Add(this._irIntensityTrackBar);
            this._settingsGroupBox.Controls.Add(this._locationCodeLabel);
            this._settingsGroupBox.Controls.Add(this._tagTypeLabel);
            this._settingsGroupBox.Controls.Add(this._tagTypeComboBox);
            this._settingsGroupBox.Location = new System.Drawing.Point(12, 121);
            this._settingsGroupBox.Name = "_settingsGroupBox";
            this._settingsGroupBox.Size = new System.Drawing.Size(449, 216);
            this._settingsGroupBox.TabIndex = 3;
            this._settingsGroupBox.TabStop = false;
            this._settingsGroupBox.Text = "IR Output Settings";
            // 
            // _bank1GroupBox
            // 
            this._bank1GroupBox.Controls.Add(this._bank1mAlabel);
            this._bank1GroupBox.Controls.Add(this._bank1CheckBox);
            this._bank1GroupBox.Controls.Add(this._bank1SegDetTextBox);
            this._bank1GroupBox.Controls.Add(this._bank1SegExpTextBox);
            this._bank1GroupBox.Controls.Add(this._bank1SegDetLabel);
            this._bank1GroupBox.Controls.Add(this._bank1SegExpLabel);
            this._bank1GroupBox.Location = new System.Drawing.Point(234, 60);
            this._bank1GroupBox.Name = "_bank1GroupBox";
            this._bank1GroupBox.Size = new System.Drawing.Size(209, 87);
            this._bank1GroupBox.TabIndex = 6;
            this._bank1GroupBox.TabStop = false;
            this._bank1GroupBox.Text = "Bank 2";
            // 
            // _bank1mAlabel
            // 
            this._bank1mAlabel.Location = new System.Drawing.Point(83, 16);
            this._bank1mAlabel.Name = "_bank1mAlabel";
            this._bank1mAlabel.Size = new System.Drawing.Size(92, 17);
            this._bank1mAlabel.TabIndex = 5;
            this._bank1mAlabel.Text = "0mA";
            this._bank1mAlabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._bank1mAlabel.Visible = false;
            // 
            // _bank1CheckBox
            // 
            this._bank1CheckBox.AutoSize = true;
            this._bank1CheckBox.Location = new System.Drawing.Point(9, 19);
            this._bank1CheckBox.Name = "_bank1CheckBox";
            this._bank1CheckBox.Size = new System.Drawing.Size(65, 17);
            this._bank1CheckBox.TabIndex = 0;
            this._bank1CheckBox.Text = "Enabled";
            this._bank1CheckBox.UseVisualStyleBackColor = true;
            this._bank1CheckBox.CheckedChanged += new System.EventHandler(this.bank_CheckChanged);
            // 
            // _bank1SegDetTextBox
            // 
            this._bank1SegDetTextBox.BackColor = System.Drawing.Color.White;
            this._bank1SegDetTextBox.Location = new System.Drawing.Point(150, 61);
            this._bank1SegDetTextBox.MaxLength = 1;
            this._bank1SegDetTextBox.Name = "_bank1SegDetTextBox";
            this._bank1SegDetTextBox.ReadOnly = true;
            this._bank1SegDetTextBox.Size = new System.Drawing.Size(25, 20);
            this._bank1SegDetTextBox.TabIndex = 4;
            // 
            // _bank1SegExpTextBox
            // 
            this._bank1SegExpTextBox.BackColor = System.Drawing.Color.White;
            this._bank1SegExpTextBox.Location = new System.Drawing.Point(150, 38);
            this._bank1SegExpTextBox.MaxLength = 1;
            this._bank1SegExpTextBox.Name = "_bank1SegExpTextBox";
            this._bank1SegExpTextBox.ReadOnly = true;
            this._bank1SegExpTextBox.Size = new System.Drawing.Size(25, 20);
            this._bank1SegExpTextBox.TabIndex = 2;
            // 
            // _bank1SegDetLabel
            // 
            this._bank1SegDetLabel.AutoSize = true;
            this._bank1SegDetLabel.Location = new System.Drawing.Point(25, 64);
            this._bank1SegDetLabel.Name = "_bank1SegDetLabel";
            this._bank1SegDetLabel.Size = new System.Drawing.Size(118, 13);
            this._bank1SegDetLabel.TabIndex = 3;
            this._bank1SegDetLabel.Text = "IR Segments Detected:";
            // 
            // _bank1SegExpLabel
            // 
            this._bank1SegExpLabel.AutoSize = true;
            this._bank1SegExpLabel.Location = new System.Drawing.Point(25, 41);
            this._bank1SegExpLabel.Name = "_bank1SegExpLabel";
            this._bank1SegExpLabel.Size = new System.Drawing.Size(119, 13);
            this._bank1SegExpLabel.TabIndex = 1;
            this._bank1SegExpLabel.Text = "IR Segments Expected:";
            // 
            // _locationCodeTextBox
            // 
            this._locationCodeTextBox.Location = new System.Drawing.Point(98, 25);
            this._locationCodeTextBox.Name = "_locationCodeTextBox";
            this._locationCodeTextBox.Size = new System.Drawing.Size(48, 20);
            this._locationCodeTextBox.TabIndex = 1;
            this._locationCodeTextBox.TextChanged += new System.EventHandler(this._locationCodeTextBox_TextChanged);
            this._locationCodeTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._locationCodeTextBox_KeyDown);
            this._locationCodeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._locationCodeTextBox_KeyPress);
            this._locationCodeTextBox.Leave += new System.EventHandler(this._locationCodeTextBox_Leave);
            // 
            // _bank0GroupBox
            // 
            this._bank0GroupBox.Controls.Add(this._bank0mAlabel);
            this._bank0GroupBox.Controls.Add(this._bank0SegDetTextBox);
            this._bank0GroupBox.Controls.Add(this._bank0SegExpTextBox);
            this._bank0GroupBox.Controls.Add(this._bank0SegDetLabel);
            this._bank0GroupBox.Controls.Add(this._bank0SegExpLabel);
            this._bank0GroupBox.Controls.Add(this._bank0CheckBox);
            this._bank0GroupBox.Location = new System.Drawing.Point(6, 60);
            this._bank0GroupBox.Name = "_bank0GroupBox";
            this._bank0GroupBox.Size = new System.Drawing.Size(209, 87);
            this._bank0GroupBox.TabIndex = 5;
            this._bank0GroupBox.TabStop = false;
            this._bank0GroupBox.Text = "Bank 1";
            // 
            // _bank0mAlabel
            // 
            this._bank0mAlabel.Location = new System.Drawing.Point(83, 19);
            this._bank0mAlabel.Name = "_bank0mAlabel";
            this._bank0mAlabel.Size = new System.Drawing.Size(92, 17);
            this._bank0mAlabel.TabIndex = 6;
            this._bank0mAlabel.Text = "0mA";
            this._bank0mAlabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._bank0mAlabel.Visible = false;
            // 
            // _bank0SegDetTextBox
            // 
            this._bank0SegDetTextBox.BackColor = System.Drawing.Color.White;
            this._bank0SegDetTextBox.Location = new System.Drawing.Point(150, 61);
            this._bank0SegDetTextBox.MaxLength = 1;
            this._bank0SegDetTextBox.Name = "_bank0SegDetTextBox";
            this._bank0SegDetTextBox.ReadOnly = true;
            this._bank0SegDetTextBox.Size = new System.Drawing.Size(25, 20);
            this._bank0SegDetTextBox.TabIndex = 4;
            // 
            // _bank0SegExpTextBox
            // 
            this._bank0SegExpTextBox.BackColor = System.Drawing.Color.White;
            this._bank0SegExpTextBox.Location = new System.Drawing.Point(150, 38);
            this._bank0SegExpTextBox.MaxLength = 1;
            this._bank0SegExpTextBox.Name = "_bank0SegExpTextBox";
            this._bank0SegExpTextBox.ReadOnly = true;
            this._bank0SegExpTextBox.Size = new System.Drawing.Size(25, 20);
            this._bank0SegExpTextBox.TabIndex = 2;
            // 
            // _bank0SegDetLabel
            // 
            this._bank0SegDetLabel.AutoSize = true;
            this._bank0SegDetLabel.Location = new System.Drawing.Point(25, 64);
            this._bank0SegDetLabel.Name = "_bank0SegDetLabel";
            this._bank0SegDetLabel.Size = new System.Drawing.Size(118, 13);
            this._bank0SegDetLabel.TabIndex = 3;
            this._bank0SegDetLabel.Text = "IR Segments Detected:";
            // 
            // _bank0SegExpLabel
            // 
            this._bank0SegExpLabel.AutoSize = true;
            this._bank0SegExpLabel.Location = new System.Drawing.Point(25, 41);
            this._bank0SegExpLabel.Name = "_bank0SegExpLabel";
            this._bank0SegExpLabel.Size = new System.Drawing.Size(119, 13);
            this._bank0SegExpLabel.TabIndex = 1;
            this._bank0SegExpLabel.Text = "IR Segments Expected:";
            // 
            // _bank0CheckBox
            // 
            this._bank0CheckBox.AutoSize = true;
            this._bank0CheckBox.Location = new System.Drawing.Point(9, 19);
            this._bank0CheckBox.Name = "_bank0CheckBox";
            this._bank0CheckBox.Size = new System.Drawing.Size(65, 17);
            this._bank0CheckBox.TabIndex = 0;
            this._bank0CheckBox.Text = "Enabled";
            this._bank0CheckBox.UseVisualStyleBackColor = true;
            this._bank0CheckBox.CheckedChanged += new System.EventHandler(this.bank_CheckChanged);
            // 
            // _irIntensityLabel
            // 
            this._irIntensityLabel.AutoSize = true;
            this._irIntensityLabel.Location = new System.Drawing.Point(231, 28);
            this._irIntensityLabel.Name = "_irIntensityLabel";
            this._irIntensityLabel.Size = new System.Drawing.Size(49, 13);
            this._irIntensityLabel.TabIndex = 2;
            this._irIntensityLabel.Text = "Intensity:";
            // 
            // _irIntensityDisplayLabel
            // 
            this._irIntensityDisplayLabel.AutoSize = true;
            this._irIntensityDisplayLabel.Location = new System.Drawing.Point(278, 29);
            this._irIntensityDisplayLabel.Name = "_irIntensityDisplayLabel";
            this._irIntensityDisplayLabel.Size = new System.Drawing.Size(33, 13);
            this._irIntensityDisplayLabel.TabIndex = 3;
            this._irIntensityDisplayLabel.Text = "100%";
            // 
            // _applyIncButton
            // 
            this._applyIncButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._applyIncButton.Location = new System.Drawing.Point(352, 158);
            this._applyIncButton.Name = "_applyIncButton";
            this._applyIncButton.Size = new System.Drawing.Size(91, 52);
            this._applyIncButton.TabIndex = 10;
            this._applyIncButton.Text = "Apply Settings and Increment Location Code";
            this._applyIncButton.UseVisualStyleBackColor = true;
            this._applyIncButton.Click += new System.EventHandler(this._applySettingsToolStripMenuItem_Click);
            // 
            // _applyButton
            // 
            this._applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._applyButton.Location = new System.Drawing.Point(252, 158);
            this._applyButton.Name = "_applyButton";
            this._applyButton.Size = new System.Drawing.Size(91, 52);
            this._applyButton.TabIndex = 9;
            this._applyButton.Text = "Apply Settings";
            this._applyButton.UseVisualStyleBackColor = true;
            this._applyButton.Click += new System.EventHandler(this._applySettingsToolStripMenuItem_Click);
            // 
            // _irIntensityTrackBar
            // 
            this._irIntensityTrackBar.AutoSize = false;
            this._irIntensityTrackBar.LargeChange = 2;
            this._irIntensityTrackBar.Location = new System.Drawing.Point(317, 22);
            this._irIntensityTrackBar.Maximum = 9;
            this._irIntensityTrackBar.Name = "_irIntensityTrackBar";
            this._irIntensityTrackBar.Size = new System.Drawing.Size(126, 33);
            this._irIntensityTrackBar.TabIndex = 4;
            this._irIntensityTrackBar.Value = 9;
            this._irIntensityTrackBar.ValueChanged += new System.EventHandler(this._irIntensityTrackBar_ValueChanged);
            // 
            // _locationCodeLabel
            // 
            this._locationCodeLabel.Location = new System.Drawing.Point(9, 28);
            this._locationCodeLabel.Name = "_locationCodeLabel";
            this._locationCodeLabel.Size = new System.Drawing.Size(83, 16);
            this._locationCodeLabel.TabIndex = 0;
            this._locationCodeLabel.Text = "Location Code:";
            this._locationCodeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _tagTypeLabel
            // 
            this._tagTypeLabel.Location = new System.Drawing.Point(13, 160);
            this._tagTypeLabel.Name = "_tagTypeLabel";
            this._tagTypeLabel.Size = new System.Drawing.Size(86, 14);
            this._tagTypeLabel.TabIndex = 7;
            this._tagTypeLabel.Text = "Tag Type:";
            this._tagTypeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._tagTypeLabel.Visible = false;
            // 
            // _tagTypeComboBox
            // 
            this._tagTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._tagTypeComboBox.FormattingEnabled = true;
            this._tagTypeComboBox.Location = new System.Drawing.Point(108, 157);
            this._tagTypeComboBox.Name = "_tagTypeComboBox";
            this._tagTypeComboBox.Size = new System.Drawing.Size(104, 21);
            this._tagTypeComboBox.TabIndex = 8;
            this._tagTypeComboBox.Visible = false;
            this._tagTypeComboBox.SelectedIndexChanged += new System.EventHandler(this._tagTypeComboBox_SelectedIndexChanged);
            // 
            // _logoPictureBox
            // 
            this._logoPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._logoPictureBox.Location = new System.Drawing.Point(264, 38);
            this._logoPictureBox.Name = "_logoPictureBox";
            this._logoPictureBox.Size = new System.Drawing.Size(196, 42);
            this._logoPictureBox.TabIndex = 19;
            this._logoPictureBox.TabStop = false;
            // 
            // _disconnectButton
            // 
            this._disconnectButton.Location = new System.Drawing.Point(369, 94);
            this._disconnectButton.Name = "_disconnectButton";
            this._disconnectButton.Size = new System.Drawing.Size(92, 21);
            this._disconnectButton.TabIndex = 2;
            this._disconnectButton.Text = "Disconnect";
            this._disconnectButton.UseVisualStyleBackColor = true;
            this._disconnectButton.Visible = false;
            this._disconnectButton.Click += new System.EventHandler(this._disconnectButton_Click);
            // 
            // _statusStrip
            // 
            this._statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._statusBarLabel});
            this._statusStrip.Location = new System.Drawing.Point(0, 346);
            this._statusStrip.Name = "_statusStrip";
            this._statusStrip.Size = new System.Drawing.Size(472, 22);
            this._statusStrip.SizingGrip = false;
            this._statusStrip.TabIndex = 20;
            this._statusStrip.Text = "statusStrip1";
            // 
            // _statusBarLabel
            // 
            this._statusBarLabel.Name = "_statusBarLabel";
            this._statusBarLabel.Size = new System.Drawing.Size(88, 17);
            this._statusBarLabel.Text = "_statusBarLabel";
            this._statusBarLabel.TextChanged += new System.EventHandler(this._statusBarLabel_TextChanged);
            // 
            // LightningAppForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(472, 368);
            this.Controls.Add(this._statusStrip);
            this.Controls.Add(this._disconnectButton);
            this.Controls.Add(this._logoPictureBox);
            this.Controls.Add(this._settingsGroupBox);
            this.Controls.Add(this._deviceDetailsGroupBox);
            this.Controls.Add(this._menuStrip);
            this.MainMenuStrip = this._menuStrip;
            this.MinimumSize = new System.Drawing.Size(488, 406);
            this.Name = "LightningAppForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "lightning";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainAppForm_FormClosing);
            this.Load += new System.EventHandler(this.MainAppForm_Load);
            this.Shown += new System.EventHandler(this.MainAppForm_Shown);
            this._menuStrip.ResumeLayout(false);
            this._menuStrip.PerformLayout();
            this._deviceDetailsGroupBox.ResumeLayout(false);
            this._deviceDetailsGroupBox.PerformLayout();
            this._settingsGroupBox.ResumeLayout(false);
            this._settingsGroupBox.PerformLayout();
            this._bank1GroupBox.ResumeLayout(false);
            this._bank1GroupBox.PerformLayout();
            this._bank0GroupBox.ResumeLayout(false);
            this._bank0GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._irIntensityTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._logoPictureBox)).EndInit();
            this._statusStrip.ResumeLayout(false);
            this._statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip _menuStrip;
        private System.Windows.Forms.ToolStripMenuItem _fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _aboutAppToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _deviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _selectDevicesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _upgradeDeviceFirmwareToolStripMenuItem;
        private System.Windows.Forms.GroupBox _deviceDetailsGroupBox;
        private System.Windows.Forms.ToolStripMenuItem _readSettingsFromDeviceToolStripMenuItem;
        private System.Windows.Forms.Label _serNumLabel;
        private System.Windows.Forms.Label _modelLabel;
        private System.Windows.Forms.Label _versionLabel;
        private System.Windows.Forms.GroupBox _settingsGroupBox;
        private System.Windows.Forms.Label _locationCodeLabel;
        private System.Windows.Forms.Label _tagTypeLabel;
        private System.Windows.Forms.ComboBox _tagTypeComboBox;
        private System.Windows.Forms.Label _irIntensityLabel;
        private System.Windows.Forms.TrackBar _irIntensityTrackBar;
        private System.Windows.Forms.Label _irIntensityDisplayLabel;
        private System.Windows.Forms.ToolStripMenuItem _changePasswordToolStripMenuItem;
        private System.Windows.Forms.Label _statusLabel;
        private System.Windows.Forms.Button _applyButton;
        private System.Windows.Forms.PictureBox _logoPictureBox;
        private System.Windows.Forms.ToolStripMenuItem _applySettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _loginToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.TextBox _locationCodeTextBox;
        private System.Windows.Forms.ToolStripMenuItem _setSerialnumberToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _resetToDefaultSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _autoReadSettingsFromDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _autoReadAlwaysToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _autoReadNeverToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _autoReadPromptToolStripMenuItem;
        private System.Windows.Forms.GroupBox _bank0GroupBox;
        private System.Windows.Forms.Label _bank0SegExpLabel;
        private System.Windows.Forms.CheckBox _bank0CheckBox;
        private System.Windows.Forms.TextBox _bank0SegDetTextBox;
        private System.Windows.Forms.TextBox _bank0SegExpTextBox;
        private System.Windows.Forms.Label _bank0SegDetLabel;
        private System.Windows.Forms.GroupBox _bank1GroupBox;
        private System.Windows.Forms.TextBox _bank1SegDetTextBox;
        private System.Windows.Forms.TextBox _bank1SegExpTextBox;
        private System.Windows.Forms.Label _bank1SegDetLabel;
        private System.Windows.Forms.Label _bank1SegExpLabel;
        private System.Windows.Forms.CheckBox _bank1CheckBox;
        private System.Windows.Forms.TextBox _statusDisplayLabel;
        private System.Windows.Forms.TextBox _modelDisplayLabel;
        private System.Windows.Forms.TextBox _versionDisplayLabel;
        private System.Windows.Forms.TextBox _serNumDisplayLabel;
        private System.Windows.Forms.ToolStripMenuItem _calibrateSegCountsToolStripMenuItem;
        private System.Windows.Forms.Button _disconnectButton;
        private System.Windows.Forms.Label _bank1mAlabel;
        private System.Windows.Forms.Label _bank0mAlabel;
        private System.Windows.Forms.StatusStrip _statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel _statusBarLabel;
        private System.Windows.Forms.ToolStripMenuItem _applySettingsAndIncrementToolStripMenuItem;
        private System.Windows.Forms.Button _applyIncButton;
    }
}
