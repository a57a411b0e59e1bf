/*
 * Shows live team-mode IR diagnostic reports from nearby Room Locators, one list row per slot. On
 * Shown the timer starts and a first GetIrData request goes out with _getIrDataCallback as the
 * callback. Each callback parses an "=RIR," line, decodes its diagnostic word and puts the row at
 * its slot index. Every 500 ms the timer checks the processor state and sends the next request
 * only after the previous one has completed. Mouse moves over the list show the hovered column's
 * Tag text as a tooltip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using solrilin.locators.common.hardware;
using solrilin.locators.neon.hardware;

namespace solrilin.locators.neon.ui
{
    public class NeonIrDataDialog : System.Windows.Forms.Form
    {

        /// <summary>
        /// Layout of the diagnostic word: bits 13-15 hold the slot ID, bits 8-12 the hop count, and
        /// bits 0-7 the slots-seen bitmask. For example, 0x2305 gives slot ID 1, hop count 3 and
        /// mask 0x05.
        /// </summary>
        public const int SlotIDMask = 0xE000;
        public const int SlotIDShift = 13;
        public const int HopCountMask =  0x1F00;
        public const int HopCountShift = 8;
        public const int SlotsSeenMask = 0xFF;

        private System.ComponentModel.IContainer components;
        private Button _doneButton;
        private Label _statusLabel;
        private ListView _irDetailsListView;
        private ColumnHeader _locationColHeader;
        private ColumnHeader _tagTypeColHeader;
        private ColumnHeader _slotColHeader;
        private ColumnHeader _hopCountColHeader;
        private ColumnHeader _slotsSeenColHeader;
        private ColumnHeader _referenceColHeader;
        private Label _descriptionLabel;
        private Timer _timer = new Timer();
        /// <summary>
        /// Stops the timer from sending a new request while one is still outstanding. It is false
        /// at first because Shown has already sent the first request, so the timer waits for that
        /// callback.
        /// </summary>
        private bool _cmdComplete = false;
        /// <summary>
        /// When true, the next callback clears the list and seeds the eight placeholder rows before
        /// it adds its own row.
        /// </summary>
        private bool _newDataSet = true;
        private ToolTip _toolTip;
        /// <summary>
        /// Starts at -1 so that the first hover over any column sets the tooltip.
        /// </summary>
        private int _lastColumn = -1;

        private NeonProcessor _neonProc = new NeonProcessor();

        public NeonIrDataDialog()
        {
            InitializeComponent();

            _timer.Interval = 500;
            _timer.Tick += _timer_Tick;
        }

        // ============== Neon public properties ===========================

        public NeonProcessor Neon
        {
            get { return _neonProc; }
            set { _neonProc = value; }
        }


        // ============== Neon Event Handlers ===============================

        private void IrDataDialog_Shown(object sender, EventArgs e)
        {
            _timer.Enabled = true;
            _neonProc.GetIrData(_getIrDataCallback);
            _doneButton.Focus();

            // MouseMove reads each column's Tag as its tooltip text and calls ToString on it, so
            // every column needs a Tag.
            _referenceColHeader.Tag = "Expected Team Role based on the time slot\r\n" +
                "in which the message was received";
            _locationColHeader.Tag = "Configured Location Code";
            _tagTypeColHeader.Tag = "Configured Tag Type";
            _slotColHeader.Tag = "Configured Team Role (L=Leader)";
            _hopCountColHeader.Tag = "Number of communication hops between\r\n" +
                "the device and the team leader";
            _slotsSeenColHeader.Tag = "Other Team Members the device can see";
        }

        private void IrDataDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            _timer.Enabled = false;
        }

        private void _doneButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }


        // ============== Private helper functions ==========================

        private string _slotsSeen(int value)
        {
            // Bit i of the mask stands for slot i: bit 0 is written as "L" and the others as their
            // index, joined by commas. 0x83 gives "L,1,7", and 0 gives an empty string.
            StringBuilder buf = new StringBuilder();
            int bit = 0x1;
            for (int i = 0; i < 8; ++i)
            {
                if((bit & value) != 0)
                {
                    if(buf.Length > 0)
                    {
                        buf.Append(',');
                    }
                    if(i == 0)
                    {
                        buf.Append('L');
                    }
                    else
                    {
                        buf.Append(i.ToString());
                    }
                }
                bit <<= 1;
            }

            return buf.ToString();
        }

        /// <summary>
        /// Writes the low 9 bits as three octal digits, most significant first, by adding each
        /// 3-bit group to '0'. 421 (0x1A5) gives the groups 6, 4, 5, so "645". Bits above the ninth
        /// are dropped.
        /// </summary>
        private string _convertTo9BitOctal(int value)
        {
            char[] tmp = { '0', '0', '0' };

            tmp[2] += (char)(value & 0x7);
            value >>= 3;
            tmp[1] += (char)(value & 0x7);
            value >>= 3;
            tmp[0] += (char)(value & 0x7);

            return new string(tmp);
        }

        private void _getIrDataCallback(string response)
        {
            if(_newDataSet)
            {
                // clear lines
                _newDataSet = false;

                _irDetailsListView.Items.Clear();
                // Row index equals slot number (L is slot 0), so the RemoveAt/Insert below can
                // replace a slot's row in place.
                _irDetailsListView.Items.AddRange(new ListViewItem[] {
                    new ListViewItem("L"),
                    new ListViewItem("1"),
                    new ListViewItem("2"),
                    new ListViewItem("3"),
                    new ListViewItem("4"),
                    new ListViewItem("5"),
                    new ListViewItem("6"),
                    new ListViewItem("7")});
                _statusLabel.Text = "Scanning...";
            }

            // A null response means nothing was heard, so only the status changes and the
            // placeholder rows remain.
            if (response != null)
            {
                // expect something like =RIR,slot number,format,tag type,diagnostic info
                // where format 1 is Series 1 (octal) and anything else Series 2
                if (response.StartsWith("=RIR,"))
                {
                    string[] fields = response.Split(new char[] { ',' });
                    if (fields.Length >= 5)
                    {
                        try
                        {
                            // Non-numeric fields throw FormatException, which is caught below, so
                            // that line is skipped and scanning carries on.
                            int slot = Convert.ToInt32(fields[1]);
                            int fmt = Convert.ToInt32(fields[2]);
                            int tagType = Convert.ToInt32(fields[3]);

                            int diagInfo = Convert.ToInt32(fields[4]);
                            int neededSlotID = (diagInfo & SlotIDMask) >> SlotIDShift;
                            int hopCount = (diagInfo & HopCountMask) >> HopCountShift;
                            int slotsSeen = diagInfo & SlotsSeenMask;

                            // create new list view entry
                            ListViewItem item = new ListViewItem(slot == 0 ? "L" : slot.ToString());
                            // Format 1 shows the tag type as three octal digits. Other formats
                            // show it in decimal padded to four digits, so 42 becomes "0042".
                            if (fmt == 1)
                            {
                                item.SubItems.Add(_convertTo9BitOctal(tagType));
                            }
                            else
                            {
                                item.SubItems.Add(tagType.ToString().PadLeft(4, '0'));
                            }
                            item.SubItems.Add(fmt == 1 ? "Series 1" : "Series 2");
                            item.SubItems.Add(neededSlotID == 0 ? "L" : neededSlotID.ToString());
                            item.SubItems.Add(hopCount.ToString());
                            item.SubItems.Add(_slotsSeen(slotsSeen));

                            // we already created the slots in the order we want them to appear, but the
                            // tag responses may be mixed so we have to insert them into the right order
                            _irDetailsListView.Items.RemoveAt(slot);
                            _irDetailsListView.Items.Insert(slot, item);

                        }
                        catch (FormatException e)
                        {
                            System.Console.WriteLine("{0} caught and ignored. {1}: {2}",
                                e.GetType().Name, e.StackTrace, e.Message);
                        }
                    }
                }
                else if (response.StartsWith("E,"))
                {
                    _statusLabel.Text = "Communication error";
                }
            }
            else
            {
                _statusLabel.Text = "Scanning...(no Room Locators seen)";
            }

            // Every callback, including errors and empty results, marks the command complete so
            // the next tick sends a new request.
            _cmdComplete = true;
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            // We're switching to working with the neon directly through the neon processor
            // Make sure the connection is valid
            //
            if (_neonProc.State != DeviceState.Started)
            {
                // communications error
                _irDetailsListView.Items.Clear();
                _statusLabel.Text = "Communication error";
                _cmdComplete = true;
                return;
            }

            // send command to device
            if (_cmdComplete)
            {
                _cmdComplete = false;
                // Makes the first callback of this cycle reset the rows, so slots not heard this
                // round fall back to placeholders.
                _newDataSet = true;

                // Send a cmd to the device.
                _neonProc.GetIrData(_getIrDataCallback);
            }
        }

        private void _irDetailsListView_MouseMove(object sender, MouseEventArgs e)
        {
            int col;
            int col_x = 0;
            // Adds up the column widths from the left to find the column under the cursor. With
            // widths 70 and 95, X=100 passes 70 and stops at 165, which is column 1. Past the last
            // column, col equals Count and the tooltip is left as it is.
            for (col = 0; col < _irDetailsListView.Columns.Count; ++col)
            {
                col_x += _irDetailsListView.Columns[col].Width;
                if (e.X < col_x)
                {
                    break;
                }
            }

            if (col < _irDetailsListView.Columns.Count)
            {
                if (col != _lastColumn)
                {
                    _lastColumn = col;

                    // Hiding first lets the new column's text appear at once, rather than the old
                    // tooltip staying on screen.
                    _toolTip.Hide(_irDetailsListView);
                    _toolTip.SetToolTip(_irDetailsListView, _irDetailsListView.Columns[col].Tag.ToString());
                }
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
            this.components = new System.ComponentModel.Container();
            this._doneButton = new System.Windows.Forms.Button();
            this._statusLabel = new System.Windows.Forms.Label();
            this._irDetailsListView = new System.Windows.Forms.ListView();
            this._referenceColHeader = new System.Windows.Forms.ColumnHeader();
            this._locationColHeader = new System.Windows.Forms.ColumnHeader();
            this._tagTypeColHeader = new System.Windows.Forms.ColumnHeader();
            this._slotColHeader = new System.Windows.Forms.ColumnHeader();
            this._hopCountColHeader = new System.Windows.Forms.ColumnHeader();
            this._slotsSeenColHeader = new System.Windows.Forms.ColumnHeader();
            this._descriptionLabel = new System.Windows.Forms.Label();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // _doneButton
            // 
            this._doneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._doneButton.Location = new System.Drawing.Point(430, 222);
            this._doneButton.Name = "_doneButton";
            this._doneButton.Size = new System.Drawing.Size(80, 30);
            this._doneButton.TabIndex = 3;
            this._doneButton.Text = "Done";
            this._doneButton.UseVisualStyleBackColor = true;
            this._doneButton.Click += new System.EventHandler(this._doneButton_Click);
            // 
            // _statusLabel
            // 
            this._statusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._statusLabel.AutoSize = true;
            this._statusLabel.Location = new System.Drawing.Point(13, 231);
            this._statusLabel.Name = "_statusLabel";
            this._statusLabel.Size = new System.Drawing.Size(61, 13);
            this._statusLabel.TabIndex = 2;
            this._statusLabel.Text = "Scanning...";
            // 
            // _irDetailsListView
            // 
            this._irDetailsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._irDetailsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._referenceColHeader,
            this._locationColHeader,
            this._tagTypeColHeader,
            this._slotColHeader,
            this._hopCountColHeader,
            this._slotsSeenColHeader});
            this._irDetailsListView.FullRowSelect = true;
            this._irDetailsListView.GridLines = true;
            this._irDetailsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._irDetailsListView.Location = new System.Drawing.Point(12, 49);
            this._irDetailsListView.Name = "_irDetailsListView";
            this._irDetailsListView.Size = new System.Drawing.Size(498, 167);
            this._irDetailsListView.TabIndex = 1;
            this._irDetailsListView.UseCompatibleStateImageBehavior = false;
            this._irDetailsListView.View = System.Windows.Forms.View.Details;
            this._irDetailsListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this._irDetailsListView_MouseMove);
            // 
            // _referenceColHeader
            // 
            this._referenceColHeader.Text = "Reference";
            this._referenceColHeader.Width = 70;
            // 
            // _locationColHeader
            // 
            this._locationColHeader.Text = "Location Code";
            this._locationColHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._locationColHeader.Width = 95;
            // 
            // _tagTypeColHeader
            // 
            this._tagTypeColHeader.Text = "Tag Type";
            this._tagTypeColHeader.Width = 79;
            // 
            // _slotColHeader
            // 
            this._slotColHeader.Text = "Role";
            this._slotColHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._slotColHeader.Width = 44;
            // 
            // _hopCountColHeader
            // 
            this._hopCountColHeader.Text = "Hop Count";
            this._hopCountColHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._hopCountColHeader.Width = 76;
            // 
            // _slotsSeenColHeader
            // 
            this._slotsSeenColHeader.Text = "Visible Team Members";
            this._slotsSeenColHeader.Width = 127;
            // 
            // _descriptionLabel
            // 
            this._descriptionLabel.AutoEllipsis = true;
            this._descriptionLabel.Location = new System.Drawing.Point(13, 10);
            this._descriptionLabel.Name = "_descriptionLabel";
            this._descriptionLabel.Size = new System.Drawing.Size(458, 36);
            this._descriptionLabel.TabIndex = 0;
            this._descriptionLabel.Text = "In this diagnostic mode, the connected Room Locator stops transmitting IR messages" +
    "\r\nand only looks for IR communication status reports from other Room Locators in t" +
    "he area.";
            // 
            // _toolTip
            // 
            this._toolTip.AutoPopDelay = 3000;
            this._toolTip.InitialDelay = 1000;
            this._toolTip.ReshowDelay = 500;
            // 
            // NeonIrDataDialog
            // 
            this.AcceptButton = this._doneButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(523, 255);
            this.Controls.Add(this._descriptionLabel);
            this.Controls.Add(this._irDetailsListView);
            this.Controls.Add(this._doneButton);
            this.Controls.Add(this._statusLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(470, 180);
            this.Name = "IrDataDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Team Mode Diagnostic Reporting";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IrDataDialog_FormClosing);
            this.Shown += new System.EventHandler(this.IrDataDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
