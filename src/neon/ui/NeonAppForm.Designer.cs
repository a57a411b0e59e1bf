using System;
using System.Windows.Forms;
using System.Drawing;

namespace solrilin.locators.neon.ui
{
    public partial class NeonAppForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel _regionDisplayPanel;
        private MenuStrip _menuStrip;
        private ToolStripMenuItem _fileToolStripMenuItem;
        private ToolStripMenuItem _exitToolStripMenuItem;
        private ToolStripMenuItem _aboutToolStripMenuItem;
        private ToolStripMenuItem _aboutAppToolStripMenuItem;
        private ToolStripMenuItem _saveToolStripMenuItem;
        private ToolStripMenuItem _saveAsToolStripMenuItem;
        private ToolStripMenuItem _newToolStripMenuItem;
        private ToolStripMenuItem _openToolStripMenuItem;
        private ToolStripMenuItem _deviceToolStripMenuItem;
        private ToolStripMenuItem _selectDevicesToolStripMenuItem;
        private ToolStripMenuItem _upgradeDeviceFirmwareToolStripMenuItem;
        private GroupBox _deviceDetailsGroupBox;
        private ToolStripMenuItem _readSettingsFromDeviceToolStripMenuItem;
        private Label _serNumLabel;
        private Label _modelLabel;
        private Label _versionLabel;
        private GroupBox _settingsGroupBox;
        private Label _roleLabel;
        private Label _locationCodeLabel;
        private Label _tagTypeLabel;
        private ComboBox _tagTypeComboBox;
        private Label _regionHintLabel;
        private Label _irIntensityLabel;
        private TrackBar _irIntensityTrackBar;
        private Label _irIntensityDisplayLabel;
        private ToolStripMenuItem _changePasswordToolStripMenuItem;
        private Label _statusLabel;
        private Button _applyButton;
        private GroupBox _irOutputPatternGroupBox;
        private PictureBox _logoPictureBox;
        private ToolStripMenuItem _applySettingsToolStripMenuItem;
        private ToolStripMenuItem _loginToolStripMenuItem;
        private GroupBox _teamModeGroupBox;
        private Button _colorPickButton;
        private ComboBox _roleComboBox;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator1;
        private RadioButton _standaloneRadioButton;
        private RadioButton _teamModeRadioButton;
        private TextBox _locationCodeTextBox;
        private ToolStripMenuItem _setSerialnumberToolStripMenuItem;
        private ToolStripMenuItem _resetToDefaultSettingsToolStripMenuItem;
        private ToolStripMenuItem _readIRDataToolStripMenuItem;
        private ToolStripMenuItem _turnOnOffPowerLEDToolStripMenuItem;
        private ToolStripMenuItem _autoReadSettingsFromDeviceToolStripMenuItem;
        private ToolStripMenuItem _autoReadAlwaysToolStripMenuItem;
        private ToolStripMenuItem _autoReadNeverToolStripMenuItem;
        private ToolStripMenuItem _autoReadPromptToolStripMenuItem;
        private TextBox _versionDisplayLabel;
        private TextBox _modelDisplayLabel;
        private TextBox _statusDisplayLabel;
        private TextBox _serNumDisplayLabel;
        private Button _disconnectButton;
        private StatusStrip _statusStrip;
        private ToolStripStatusLabel _statusBarLabel;
        private Button _applyIncButton;
        private ToolStripMenuItem _applySettingsAndIncrementToolStripMenuItem;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._regionDisplayPanel = new System.Windows.Forms.Panel();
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
            this._readIRDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._loginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._changePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._turnOnOffPowerLEDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._setSerialnumberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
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
            this._locationCodeTextBox = new System.Windows.Forms.TextBox();
            this._teamModeGroupBox = new System.Windows.Forms.GroupBox();
            this._roleComboBox = new System.Windows.Forms.ComboBox();
            this._teamModeRadioButton = new System.Windows.Forms.RadioButton();
            this._standaloneRadioButton = new System.Windows.Forms.RadioButton();
            this._roleLabel = new System.Windows.Forms.Label();
            this._irOutputPatternGroupBox = new System.Windows.Forms.GroupBox();
            this._colorPickButton = new System.Windows.Forms.Button();
            this._regionHintLabel = new System.Windows.Forms.Label();
            this._irIntensityLabel = new System.Windows.Forms.Label();
            this._irIntensityDisplayLabel = new System.Windows.Forms.Label();
            this._irIntensityTrackBar = new System.Windows.Forms.TrackBar();
            this._applyIncButton = new System.Windows.Forms.Button();
            this._applyButton = new System.Windows.Forms.Button();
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
            this._teamModeGroupBox.SuspendLayout();
            this._irOutputPatternGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._irIntensityTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._logoPictureBox)).BeginInit();
            this._statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _regionDisplayPanel
            // 
            this._regionDisplayPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            this._regionDisplayPanel.Location = new System.Drawing.Point( 6, 51 );
            this._regionDisplayPanel.Name = "_regionDisplayPanel";
            this._regionDisplayPanel.Size = new System.Drawing.Size( 220, 219 );
            this._regionDisplayPanel.TabIndex = 4;
            this._regionDisplayPanel.Paint += new System.Windows.Forms.PaintEventHandler( this._regionDisplayPanel_Paint );
            this._regionDisplayPanel.MouseDown += new System.Windows.Forms.MouseEventHandler( this._regionDisplayPanel_MouseDown );
            this._regionDisplayPanel.MouseMove += new System.Windows.Forms.MouseEventHandler( this._regionDisplayPanel_MouseMove );
            this._regionDisplayPanel.Resize += new System.EventHandler( this._regionDisplayPanel_Resize );
            // 
            // _menuStrip
            // 
            this._menuStrip.Items.AddRange(
            new System.Windows.Forms.ToolStripItem[] {
            this._fileToolStripMenuItem,
            this._deviceToolStripMenuItem,
            this._aboutToolStripMenuItem} );
            this._menuStrip.Location = new System.Drawing.Point( 0, 0 );
            this._menuStrip.Name = "_menuStrip";
            this._menuStrip.Size = new System.Drawing.Size( 476, 24 );
            this._menuStrip.TabIndex = 0;
            this._menuStrip.Text = "menuStrip1";
            // 
            // _fileToolStripMenuItem
            // 
            this._fileToolStripMenuItem.DropDownItems.AddRange(
            new System.Windows.Forms.ToolStripItem[] {
            this._newToolStripMenuItem,
            this._openToolStripMenuItem,
            this._saveToolStripMenuItem,
            this._saveAsToolStripMenuItem,
            this.toolStripSeparator2,
            this._exitToolStripMenuItem} );
            this._fileToolStripMenuItem.Name = "_fileToolStripMenuItem";
            this._fileToolStripMenuItem.Size = new System.Drawing.Size( 37, 20 );
            this._fileToolStripMenuItem.Text = "&File";
            // 
            // _newToolStripMenuItem
            // 
            this._newToolStripMenuItem.Name = "_newToolStripMenuItem";
            this._newToolStripMenuItem.Size = new System.Drawing.Size( 123, 22 );
            this._newToolStripMenuItem.Text = "&New";
            this._newToolStripMenuItem.Click += new System.EventHandler( this._newToolStripMenuItem_Click );
            // 
            // _openToolStripMenuItem
            // 
            this._openToolStripMenuItem.Name = "_openToolStripMenuItem";
            this._openToolStripMenuItem.Size = new System.Drawing.Size( 123, 22 );
            this._openToolStripMenuItem.Text = "&Open...";
            this._openToolStripMenuItem.Click += new System.EventHandler( this._openToolStripMenuItem_Click );
            // 
            // _saveToolStripMenuItem
            // 
            this._saveToolStripMenuItem.Name = "_saveToolStripMenuItem";
            this._saveToolStripMenuItem.Size = new System.Drawing.Size( 123, 22 );
            this._saveToolStripMenuItem.Text = "&Save";
            this._saveToolStripMenuItem.Click += new System.EventHandler( this._saveToolStripMenuItem_Click );
            // 
            // _saveAsToolStripMenuItem
            // 
            this._saveAsToolStripMenuItem.Name = "_saveAsToolStripMenuItem";
            this._saveAsToolStripMenuItem.Size = new System.Drawing.Size( 123, 22 );
            this._saveAsToolStripMenuItem.Text = "Save &As...";
            this._saveAsToolStripMenuItem.Click += new System.EventHandler( this._saveAsToolStripMenuItem_Click );
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size( 120, 6 );
            // 
            // _exitToolStripMenuItem
            // 
            this._exitToolStripMenuItem.Name = "_exitToolStripMenuItem";
            this._exitToolStripMenuItem.Size = new System.Drawing.Size( 123, 22 );
            this._exitToolStripMenuItem.Text = "E&xit";
            this._exitToolStripMenuItem.Click += new System.EventHandler( this._exitToolStripMenuItem_Click );
            // 
            // _deviceToolStripMenuItem
            // 
            this._deviceToolStripMenuItem.DropDownItems.AddRange(
            new System.Windows.Forms.ToolStripItem[] {
            this._selectDevicesToolStripMenuItem,
            this._readSettingsFromDeviceToolStripMenuItem,
            this._applySettingsToolStripMenuItem,
            this._applySettingsAndIncrementToolStripMenuItem,
            this._autoReadSettingsFromDeviceToolStripMenuItem,
            this._readIRDataToolStripMenuItem,
            this.toolStripSeparator1,
            this._loginToolStripMenuItem,
            this._changePasswordToolStripMenuItem,
            this._turnOnOffPowerLEDToolStripMenuItem,
            this._setSerialnumberToolStripMenuItem,
            this._resetToDefaultSettingsToolStripMenuItem,
            this._upgradeDeviceFirmwareToolStripMenuItem} );
            this._deviceToolStripMenuItem.Name = "_deviceToolStripMenuItem";
            this._deviceToolStripMenuItem.Size = new System.Drawing.Size( 54, 20 );
            this._deviceToolStripMenuItem.Text = "&Device";
            // 
            // _selectDevicesToolStripMenuItem
            // 
            this._selectDevicesToolStripMenuItem.Name = "_selectDevicesToolStripMenuItem";
            this._selectDevicesToolStripMenuItem.Size = new System.Drawing.Size( 309, 22 );
            this._selectDevicesToolStripMenuItem.Text = "&Select device...";
            this._selectDevicesToolStripMenuItem.Click += new System.EventHandler( this._selectDeviceToolStripMenuItem_Click );
            // 
            // _readSettingsFromDeviceToolStripMenuItem
            // 
            this._readSettingsFromDeviceToolStripMenuItem.Name = "_readSettingsFromDeviceToolStripMenuItem";
            this._readSettingsFromDeviceToolStripMenuItem.Size = new System.Drawing.Size( 309, 22 );
            this._readSettingsFromDeviceToolStripMenuItem.Text = "&Read settings from device";
            this._readSettingsFromDeviceToolStripMenuItem.Click += new System.EventHandler( this._readSettingsFromDeviceToolStripMenuItem_Click );
            // 
            // _applySettingsToolStripMenuItem
            // 
            this._applySettingsToolStripMenuItem.Name = "_applySettingsToolStripMenuItem";
            this._applySettingsToolStripMenuItem.Size = new System.Drawing.Size( 309, 22 );
            this._applySettingsToolStripMenuItem.Text = "&Apply settings to device";
            this._applySettingsToolStripMenuItem.Click += new System.EventHandler( this._applySettingsToolStripMenuItem_Click );
            // 
            // _applySettingsAndIncrementToolStripMenuItem
            // 
            this._applySettingsAndIncrementToolStripMenuItem.Name = "_applySettingsAndIncrementToolStripMenuItem";
            this._applySettingsAndIncrementToolStripMenuItem.Size = new System.Drawing.Size( 309, 22 );
            this._applySettingsAndIncrementToolStripMenuItem.Text = "A&pply settings and increment Location Code";
            this._applySettingsAndIncrementToolStripMenuItem.Click += new System.EventHandler( this._applySettingsToolStripMenuItem_Click );
            // 
            // _autoReadSettingsFromDeviceToolStripMenuItem
            // 
            this._autoReadSettingsFromDeviceToolStripMenuItem.DropDownItems.AddRange(
            new System.Windows.Forms.ToolStripItem[] {
            this._autoReadAlwaysToolStripMenuItem,
            this._autoReadNeverToolStripMenuItem,
            this._autoReadPromptToolStripMenuItem} );
            this._autoReadSettingsFromDeviceToolStripMenuItem.Name = "_autoReadSettingsFromDeviceToolStripMenuItem";
            this._autoReadSettingsFromDeviceToolStripMenuItem.Size = new System.Drawing.Size( 309, 22 );
            this._autoReadSettingsFromDeviceToolStripMenuItem.Text = "Auto&matically read settings from device";
            // 
            // _autoReadAlwaysToolStripMenuItem
            // 
            this._autoReadAlwaysToolStripMenuItem.Name = "_autoReadAlwaysToolStripMenuItem";
            this._autoReadAlwaysToolStripMenuItem.Size = new System.Drawing.Size( 114, 22 );
            this._autoReadAlwaysToolStripMenuItem.Text = "&Always";
            this._autoReadAlwaysToolStripMenuItem.Click += new System.EventHandler( this._autoReadSelectionToolStripMenuItem_Click );
            // 
            // _autoReadNeverToolStripMenuItem
            // 
            this._autoReadNeverToolStripMenuItem.Name = "_autoReadNeverToolStripMenuItem";
            this._autoReadNeverToolStripMenuItem.Size = new System.Drawing.Size( 114, 22 );
            this._autoReadNeverToolStripMenuItem.Text = "&Never";
            this._autoReadNeverToolStripMenuItem.Click += new System.EventHandler( this._autoReadSelectionToolStripMenuItem_Click );
            // 
            // _autoReadPromptToolStripMenuItem
            // 
            this._autoReadPromptToolStripMenuItem.Name = "_autoReadPromptToolStripMenuItem";
            this._autoReadPromptToolStripMenuItem.Size = new System.Drawing.Size( 114, 22 );
            this._autoReadPromptToolStripMenuItem.Text = "&Prompt";
            this._autoReadPromptToolStripMenuItem.Click += new System.EventHandler( this._autoReadSelectionToolStripMenuItem_Click );
            // 
            // _readIRDataToolStripMenuItem
            // 
            this._readIRDataToolStripMenuItem.Name = "_readIRDataToolStripMenuItem";
            this._readIRDataToolStripMenuItem.Size = new System.Drawing.Size( 309, 22 );
            this._readIRDataToolStripMenuItem.Text = "T&eam Mode diagnostics...";
            this._readIRDataToolStripMenuItem.Click += new System.EventHandler( this._readIRDataToolStripMenuItem_Click );
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size( 306, 6 );
            // 
            // _loginToolStripMenuItem
            // 
            this._loginToolStripMenuItem.Name = "_loginToolStripMenuItem";
            this._loginToolStripMenuItem.Size = new System.Drawing.Size( 309, 22 );
            this._loginToolStripMenuItem.Text = "&Login...";
            this._loginToolStripMenuItem.Click += new System.EventHandler( this._loginToolStripMenuItem_Click );
            // 
            // _changePasswordToolStripMenuItem
            // 
            this._changePasswordToolStripMenuItem.Name = "_changePasswordToolStripMenuItem";
            this._changePasswordToolStripMenuItem.Size = new System.Drawing.Size( 309, 22 );
            this._changePasswordToolStripMenuItem.Text = "&Change password...";
            this._changePasswordToolStripMenuItem.Click += new System.EventHandler( this._changePasswordToolStripMenuItem_Click );
            // 
            // _turnOnOffPowerLEDToolStripMenuItem
            // 
            this._turnOnOffPowerLEDToolStripMenuItem.Name = "_turnOnOffPowerLEDToolStripMenuItem";
            this._turnOnOffPowerLEDToolStripMenuItem.Size = new System.Drawing.Size( 309, 22 );
            this._turnOnOffPowerLEDToolStripMenuItem.Text = "&Turn off power LED";
            this._turnOnOffPowerLEDToolStripMenuItem.Click += new System.EventHandler( this._turnOnOffPowerLEDToolStripMenuItem_Click );
            // 
            // _setSerialnumberToolStripMenuItem
            // 
            this._setSerialnumberToolStripMenuItem.Name = "_setSerialnumberToolStripMenuItem";
            this._setSerialnumberToolStripMenuItem.Size = new System.Drawing.Size( 309, 22 );
            this._setSerialnumberToolStripMenuItem.Text = "Set serial &number...";
            this._setSerialnumberToolStripMenuItem.Visible = false;
            this._setSerialnumberToolStripMenuItem.Click += new System.EventHandler( this._setSerialnumberToolStripMenuItem_Click );
            // 
            // _resetToDefaultSettingsToolStripMenuItem
            // 
            this._resetToDefaultSettingsToolStripMenuItem.Name = "_resetToDefaultSettingsToolStripMenuItem";
            this._resetToDefaultSettingsToolStripMenuItem.Size = new System.Drawing.Size( 309, 22 );
            this._resetToDefaultSettingsToolStripMenuItem.Text = "Reset to &default settings";
            this._resetToDefaultSettingsToolStripMenuItem.Visible = false;
            this._resetToDefaultSettingsToolStripMenuItem.Click += new System.EventHandler( this._resetToDefaultSettingsToolStripMenuItem_Click );
            // 
            // _upgradeDeviceFirmwareToolStripMenuItem
            // 
            this._upgradeDeviceFirmwareToolStripMenuItem.Name = "_upgradeDeviceFirmwareToolStripMenuItem";
            this._upgradeDeviceFirmwareToolStripMenuItem.Size = new System.Drawing.Size( 309, 22 );
            this._upgradeDeviceFirmwareToolStripMenuItem.Text = "&Upgrade device firmware...";
            this._upgradeDeviceFirmwareToolStripMenuItem.Click += new System.EventHandler( this._upgradeDeviceFirmwareToolStripMenuItem_Click );
            // 
            // _aboutToolStripMenuItem
            // 
            this._aboutToolStripMenuItem.DropDownItems.AddRange(
            new System.Windows.Forms.ToolStripItem[] {
            this._aboutAppToolStripMenuItem} );
            this._aboutToolStripMenuItem.Name = "_aboutToolStripMenuItem";
            this._aboutToolStripMenuItem.Size = new System.Drawing.Size( 52, 20 );
            this._aboutToolStripMenuItem.Text = "&About";
            // 
            // _aboutAppToolStripMenuItem
            // 
            this._aboutAppToolStripMenuItem.Name = "_aboutAppToolStripMenuItem";
            this._aboutAppToolStripMenuItem.Size = new System.Drawing.Size( 116, 22 );
            this._aboutAppToolStripMenuItem.Text = "&About...";
            this._aboutAppToolStripMenuItem.Click += new System.EventHandler( this._aboutAppToolStripMenuItem_Click );
            // 
            // _deviceDetailsGroupBox
            // 
            this._deviceDetailsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._deviceDetailsGroupBox.Controls.Add( this._serNumDisplayLabel );
            this._deviceDetailsGroupBox.Controls.Add( this._versionDisplayLabel );
            this._deviceDetailsGroupBox.Controls.Add( this._modelDisplayLabel );
            this._deviceDetailsGroupBox.Controls.Add( this._statusDisplayLabel );
            this._deviceDetailsGroupBox.Controls.Add( this._statusLabel );
            this._deviceDetailsGroupBox.Controls.Add( this._versionLabel );
            this._deviceDetailsGroupBox.Controls.Add( this._serNumLabel );
            this._deviceDetailsGroupBox.Controls.Add( this._modelLabel );
            this._deviceDetailsGroupBox.Location = new System.Drawing.Point( 12, 38 );
            this._deviceDetailsGroupBox.Name = "_deviceDetailsGroupBox";
            this._deviceDetailsGroupBox.Size = new System.Drawing.Size( 240, 77 );
            this._deviceDetailsGroupBox.TabIndex = 1;
            this._deviceDetailsGroupBox.TabStop = false;
            this._deviceDetailsGroupBox.Text = "Device Details";
            // 
            // _serNumDisplayLabel
            // 
            this._serNumDisplayLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._serNumDisplayLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._serNumDisplayLabel.Location = new System.Drawing.Point( 98, 56 );
            this._serNumDisplayLabel.Name = "_serNumDisplayLabel";
            this._serNumDisplayLabel.ReadOnly = true;
            this._serNumDisplayLabel.Size = new System.Drawing.Size( 132, 13 );
            this._serNumDisplayLabel.TabIndex = 4;
            this._serNumDisplayLabel.TabStop = false;
            this._serNumDisplayLabel.Text = "<serial number>";
            // 
            // _versionDisplayLabel
            // 
            this._versionDisplayLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._versionDisplayLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._versionDisplayLabel.Location = new System.Drawing.Point( 98, 42 );
            this._versionDisplayLabel.Name = "_versionDisplayLabel";
            this._versionDisplayLabel.ReadOnly = true;
            this._versionDisplayLabel.Size = new System.Drawing.Size( 132, 13 );
            this._versionDisplayLabel.TabIndex = 3;
            this._versionDisplayLabel.TabStop = false;
            this._versionDisplayLabel.Text = "<firmware version>";
            // 
            // _modelDisplayLabel
            // 
            this._modelDisplayLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._modelDisplayLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._modelDisplayLabel.Location = new System.Drawing.Point( 98, 28 );
            this._modelDisplayLabel.Name = "_modelDisplayLabel";
            this._modelDisplayLabel.ReadOnly = true;
            this._modelDisplayLabel.Size = new System.Drawing.Size( 132, 13 );
            this._modelDisplayLabel.TabIndex = 2;
            this._modelDisplayLabel.TabStop = false;
            this._modelDisplayLabel.Text = "<model>";
            // 
            // _statusDisplayLabel
            // 
            this._statusDisplayLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._statusDisplayLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._statusDisplayLabel.Location = new System.Drawing.Point( 98, 14 );
            this._statusDisplayLabel.Name = "_statusDisplayLabel";
            this._statusDisplayLabel.ReadOnly = true;
            this._statusDisplayLabel.Size = new System.Drawing.Size( 132, 13 );
            this._statusDisplayLabel.TabIndex = 1;
            this._statusDisplayLabel.TabStop = false;
            this._statusDisplayLabel.Text = "<connection status>";
            // 
            // _statusLabel
            // 
            this._statusLabel.Location = new System.Drawing.Point( 6, 14 );
            this._statusLabel.Name = "_statusLabel";
            this._statusLabel.Size = new System.Drawing.Size( 86, 14 );
            this._statusLabel.TabIndex = 0;
            this._statusLabel.Text = "Status:";
            this._statusLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _versionLabel
            // 
            this._versionLabel.Location = new System.Drawing.Point( 6, 42 );
            this._versionLabel.Name = "_versionLabel";
            this._versionLabel.Size = new System.Drawing.Size( 86, 14 );
            this._versionLabel.TabIndex = 0;
            this._versionLabel.Text = "FW Version:";
            this._versionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _serNumLabel
            // 
            this._serNumLabel.Location = new System.Drawing.Point( 6, 56 );
            this._serNumLabel.Name = "_serNumLabel";
            this._serNumLabel.Size = new System.Drawing.Size( 86, 14 );
            this._serNumLabel.TabIndex = 0;
            this._serNumLabel.Text = "Serial Number:";
            this._serNumLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _modelLabel
            // 
            this._modelLabel.Location = new System.Drawing.Point( 6, 28 );
            this._modelLabel.Name = "_modelLabel";
            this._modelLabel.Size = new System.Drawing.Size( 86, 14 );
            this._modelLabel.TabIndex = 0;
            this._modelLabel.Text = "Model:";
            this._modelLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _settingsGroupBox
            // 
            this._settingsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._settingsGroupBox.Controls.Add( this._locationCodeTextBox );
            this._settingsGroupBox.Controls.Add( this._teamModeGroupBox );
            this._settingsGroupBox.Controls.Add( this._irOutputPatternGroupBox );
            this._settingsGroupBox.Controls.Add( this._applyIncButton );
            this._settingsGroupBox.Controls.Add( this._applyButton );
            this._settingsGroupBox.Controls.Add( this._locationCodeLabel );
            this._settingsGroupBox.Controls.Add( this._tagTypeLabel );
            this._settingsGroupBox.Controls.Add( this._tagTypeComboBox );
            this._settingsGroupBox.Location = new System.Drawing.Point( 12, 121 );
            this._settingsGroupBox.Name = "_settingsGroupBox";
            this._settingsGroupBox.Size = new System.Drawing.Size( 453, 314 );
            this._settingsGroupBox.TabIndex = 3;
            this._settingsGroupBox.TabStop = false;
            this._settingsGroupBox.Text = "Settings";
            // 
            // _locationCodeTextBox
            // 
            this._locationCodeTextBox.Location = new System.Drawing.Point( 102, 24 );
            this._locationCodeTextBox.Name = "_locationCodeTextBox";
            this._locationCodeTextBox.Size = new System.Drawing.Size( 102, 20 );
            this._locationCodeTextBox.TabIndex = 1;
            this._locationCodeTextBox.TextChanged += new System.EventHandler( this._locationCodeTextBox_TextChanged );
            this._locationCodeTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler( this._locationCodeTextBox_KeyDown );
            this._locationCodeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this._locationCodeTextBox_KeyPress );
            this._locationCodeTextBox.Leave += new System.EventHandler( this._locationCodeTextBox_Leave );
            // 
            // _teamModeGroupBox
            // 
            this._teamModeGroupBox.Controls.Add( this._roleComboBox );
            this._teamModeGroupBox.Controls.Add( this._teamModeRadioButton );
            this._teamModeGroupBox.Controls.Add( this._standaloneRadioButton );
            this._teamModeGroupBox.Controls.Add( this._roleLabel );
            this._teamModeGroupBox.Location = new System.Drawing.Point( 9, 79 );
            this._teamModeGroupBox.Name = "_teamModeGroupBox";
            this._teamModeGroupBox.Size = new System.Drawing.Size( 196, 102 );
            this._teamModeGroupBox.TabIndex = 4;
            this._teamModeGroupBox.TabStop = false;
            this._teamModeGroupBox.Text = "Mode";
            // 
            // _roleComboBox
            // 
            this._roleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._roleComboBox.Enabled = false;
            this._roleComboBox.FormattingEnabled = true;
            this._roleComboBox.Location = new System.Drawing.Point( 65, 71 );
            this._roleComboBox.Name = "_roleComboBox";
            this._roleComboBox.Size = new System.Drawing.Size( 124, 21 );
            this._roleComboBox.TabIndex = 3;
            this._roleComboBox.SelectedIndexChanged += new System.EventHandler( this._roleComboBox_SelectedIndexChanged );
            // 
            // _teamModeRadioButton
            // 
            this._teamModeRadioButton.AutoSize = true;
            this._teamModeRadioButton.Location = new System.Drawing.Point( 12, 45 );
            this._teamModeRadioButton.Name = "_teamModeRadioButton";
            this._teamModeRadioButton.Size = new System.Drawing.Size( 93, 17 );
            this._teamModeRadioButton.TabIndex = 1;
            this._teamModeRadioButton.Text = "Team Member";
            this._teamModeRadioButton.UseVisualStyleBackColor = true;
            this._teamModeRadioButton.CheckedChanged += new System.EventHandler( this._syncModeRadioButton_CheckedChanged );
            // 
            // _standaloneRadioButton
            // 
            this._standaloneRadioButton.AutoSize = true;
            this._standaloneRadioButton.Checked = true;
            this._standaloneRadioButton.Location = new System.Drawing.Point( 12, 22 );
            this._standaloneRadioButton.Name = "_standaloneRadioButton";
            this._standaloneRadioButton.Size = new System.Drawing.Size( 153, 17 );
            this._standaloneRadioButton.TabIndex = 0;
            this._standaloneRadioButton.TabStop = true;
            this._standaloneRadioButton.Text = "Team Leader / Standalone";
            this._standaloneRadioButton.UseVisualStyleBackColor = true;
            // 
            // _roleLabel
            // 
            this._roleLabel.Location = new System.Drawing.Point( 26, 74 );
            this._roleLabel.Name = "_roleLabel";
            this._roleLabel.Size = new System.Drawing.Size( 39, 18 );
            this._roleLabel.TabIndex = 2;
            this._roleLabel.Text = "Role:";
            this._roleLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _irOutputPatternGroupBox
            // 
            this._irOutputPatternGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._irOutputPatternGroupBox.Controls.Add( this._colorPickButton );
            this._irOutputPatternGroupBox.Controls.Add( this._regionDisplayPanel );
            this._irOutputPatternGroupBox.Controls.Add( this._regionHintLabel );
            this._irOutputPatternGroupBox.Controls.Add( this._irIntensityLabel );
            this._irOutputPatternGroupBox.Controls.Add( this._irIntensityDisplayLabel );
            this._irOutputPatternGroupBox.Controls.Add( this._irIntensityTrackBar );
            this._irOutputPatternGroupBox.Location = new System.Drawing.Point( 211, 14 );
            this._irOutputPatternGroupBox.Name = "_irOutputPatternGroupBox";
            this._irOutputPatternGroupBox.Size = new System.Drawing.Size( 233, 291 );
            this._irOutputPatternGroupBox.TabIndex = 5;
            this._irOutputPatternGroupBox.TabStop = false;
            this._irOutputPatternGroupBox.Text = "IR Output";
            // 
            // _colorPickButton
            // 
            this._colorPickButton.Location = new System.Drawing.Point( 6, 36 );
            this._colorPickButton.Name = "_colorPickButton";
            this._colorPickButton.Size = new System.Drawing.Size( 43, 23 );
            this._colorPickButton.TabIndex = 3;
            this._colorPickButton.Text = "Color";
            this._colorPickButton.UseVisualStyleBackColor = true;
            this._colorPickButton.Visible = false;
            this._colorPickButton.Click += new System.EventHandler( this._colorPickButton_Click );
            // 
            // _regionHintLabel
            // 
            this._regionHintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._regionHintLabel.AutoSize = true;
            this._regionHintLabel.Location = new System.Drawing.Point( 3, 273 );
            this._regionHintLabel.Name = "_regionHintLabel";
            this._regionHintLabel.Size = new System.Drawing.Size( 196, 13 );
            this._regionHintLabel.TabIndex = 5;
            this._regionHintLabel.Text = "Click on the image to turn regions on/off";
            // 
            // _irIntensityLabel
            // 
            this._irIntensityLabel.AutoSize = true;
            this._irIntensityLabel.Location = new System.Drawing.Point( 3, 16 );
            this._irIntensityLabel.Name = "_irIntensityLabel";
            this._irIntensityLabel.Size = new System.Drawing.Size( 49, 13 );
            this._irIntensityLabel.TabIndex = 0;
            this._irIntensityLabel.Text = "Intensity:";
            // 
            // _irIntensityDisplayLabel
            // 
            this._irIntensityDisplayLabel.AutoSize = true;
            this._irIntensityDisplayLabel.Location = new System.Drawing.Point( 58, 16 );
            this._irIntensityDisplayLabel.Name = "_irIntensityDisplayLabel";
            this._irIntensityDisplayLabel.Size = new System.Drawing.Size( 33, 13 );
            this._irIntensityDisplayLabel.TabIndex = 1;
            this._irIntensityDisplayLabel.Text = "100%";
            // 
            // _irIntensityTrackBar
            // 
            this._irIntensityTrackBar.AutoSize = false;
            this._irIntensityTrackBar.LargeChange = 2;
            this._irIntensityTrackBar.Location = new System.Drawing.Point( 86, 12 );
            this._irIntensityTrackBar.Maximum = 9;
            this._irIntensityTrackBar.Name = "_irIntensityTrackBar";
            this._irIntensityTrackBar.Size = new System.Drawing.Size( 140, 33 );
            this._irIntensityTrackBar.TabIndex = 2;
            this._irIntensityTrackBar.Value = 9;
            this._irIntensityTrackBar.ValueChanged += new System.EventHandler( this._irIntensityTrackBar_ValueChanged );
            // 
            // _applyIncButton
            // 
            this._applyIncButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._applyIncButton.Location = new System.Drawing.Point( 107, 253 );
            this._applyIncButton.Name = "_applyIncButton";
            this._applyIncButton.Size = new System.Drawing.Size( 91, 52 );
            this._applyIncButton.TabIndex = 7;
            this._applyIncButton.Text = "Apply Settings and Increment Location Code";
            this._applyIncButton.UseVisualStyleBackColor = true;
            this._applyIncButton.Click += new System.EventHandler( this._applySettingsToolStripMenuItem_Click );
            // 
            // _applyButton
            // 
            this._applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._applyButton.Location = new System.Drawing.Point( 9, 253 );
            this._applyButton.Name = "_applyButton";
            this._applyButton.Size = new System.Drawing.Size( 91, 52 );
            this._applyButton.TabIndex = 6;
            this._applyButton.Text = "Apply Settings";
            this._applyButton.UseVisualStyleBackColor = true;
            this._applyButton.Click += new System.EventHandler( this._applySettingsToolStripMenuItem_Click );
            // 
            // _locationCodeLabel
            // 
            this._locationCodeLabel.Location = new System.Drawing.Point( 6, 28 );
            this._locationCodeLabel.Name = "_locationCodeLabel";
            this._locationCodeLabel.Size = new System.Drawing.Size( 86, 14 );
            this._locationCodeLabel.TabIndex = 0;
            this._locationCodeLabel.Text = "Location Code:";
            this._locationCodeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _tagTypeLabel
            // 
            this._tagTypeLabel.Location = new System.Drawing.Point( 6, 55 );
            this._tagTypeLabel.Name = "_tagTypeLabel";
            this._tagTypeLabel.Size = new System.Drawing.Size( 86, 14 );
            this._tagTypeLabel.TabIndex = 2;
            this._tagTypeLabel.Text = "Tag Type:";
            this._tagTypeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _tagTypeComboBox
            // 
            this._tagTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._tagTypeComboBox.FormattingEnabled = true;
            this._tagTypeComboBox.Location = new System.Drawing.Point( 101, 52 );
            this._tagTypeComboBox.Name = "_tagTypeComboBox";
            this._tagTypeComboBox.Size = new System.Drawing.Size( 104, 21 );
            this._tagTypeComboBox.TabIndex = 3;
            this._tagTypeComboBox.SelectedIndexChanged += new System.EventHandler( this._tagTypeComboBox_SelectedIndexChanged );
            // 
            // _logoPictureBox
            // 
            this._logoPictureBox.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this._logoPictureBox.Location = new System.Drawing.Point( 268, 38 );
            this._logoPictureBox.Name = "_logoPictureBox";
            this._logoPictureBox.Size = new System.Drawing.Size( 196, 42 );
            this._logoPictureBox.TabIndex = 19;
            this._logoPictureBox.TabStop = false;
            // 
            // _disconnectButton
            // 
            this._disconnectButton.Location = new System.Drawing.Point( 369, 94 );
            this._disconnectButton.Name = "_disconnectButton";
            this._disconnectButton.Size = new System.Drawing.Size( 92, 21 );
            this._disconnectButton.TabIndex = 2;
            this._disconnectButton.Text = "Disconnect";
            this._disconnectButton.UseVisualStyleBackColor = true;
            this._disconnectButton.Visible = false;
            this._disconnectButton.Click += new System.EventHandler( this._disconnectButton_Click );
            // 
            // _statusStrip
            // 
            this._statusStrip.Items.AddRange(
            new System.Windows.Forms.ToolStripItem[] {
            this._statusBarLabel} );
            this._statusStrip.Location = new System.Drawing.Point( 0, 438 );
            this._statusStrip.Name = "_statusStrip";
            this._statusStrip.Size = new System.Drawing.Size( 476, 22 );
            this._statusStrip.SizingGrip = false;
            this._statusStrip.TabIndex = 20;
            this._statusStrip.Text = "_statusStrip";
            // 
            // _statusBarLabel
            // 
            this._statusBarLabel.Name = "_statusBarLabel";
            this._statusBarLabel.Size = new System.Drawing.Size( 88, 17 );
            this._statusBarLabel.Text = "_statusBarLabel";
            this._statusBarLabel.TextChanged += new System.EventHandler( this._statusBarLabel_TextChanged );
            // 
            // NeonAppForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 476, 460 );
            this.Controls.Add( this._statusStrip );
            this.Controls.Add( this._disconnectButton );
            this.Controls.Add( this._logoPictureBox );
            this.Controls.Add( this._settingsGroupBox );
            this.Controls.Add( this._deviceDetailsGroupBox );
            this.Controls.Add( this._menuStrip );
            this.MainMenuStrip = this._menuStrip;
            this.MinimumSize = new System.Drawing.Size( 492, 498 );
            this.Name = "NeonAppForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "neon";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.MainAppForm_FormClosing );
            this.Load += new System.EventHandler( this.MainAppForm_Load );
            this.Shown += new System.EventHandler( this.MainAppForm_Shown );
            this._menuStrip.ResumeLayout( false );
            this._menuStrip.PerformLayout();
            this._deviceDetailsGroupBox.ResumeLayout( false );
            this._deviceDetailsGroupBox.PerformLayout();
            this._settingsGroupBox.ResumeLayout( false );
            this._settingsGroupBox.PerformLayout();
            this._teamModeGroupBox.ResumeLayout( false );
            this._teamModeGroupBox.PerformLayout();
            this._irOutputPatternGroupBox.ResumeLayout( false );
            this._irOutputPatternGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._irIntensityTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._logoPictureBox)).EndInit();
            this._statusStrip.ResumeLayout( false );
            this._statusStrip.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion
    }
}
