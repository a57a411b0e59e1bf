/*
 * Collects a serial number in a modal dialog. The prompt starts blank, SerialNum reads and writes
 * the text box directly, typed whitespace and commas are refused with a beep, and OK or Cancel
 * sets the matching DialogResult.
 */
using System;
using System.Windows.Forms;
using System.Media;

namespace solrilin.locators.common.ui
{
    public partial class ChangeSerialNumDialog : Form
    {
        public ChangeSerialNumDialog()
        {
            InitializeComponent();

            _promptLabel.Text = String.Empty;
        }

        public String SerialNum
        {
            get { return _serialNumTextBox.Text; }
            set { _serialNumTextBox.Text = value; }
        }

        private void _serialNumTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking the key as handled keeps the character out of the text box.
            if ((char.IsWhiteSpace(e.KeyChar)) || (e.KeyChar == ','))
            {
                SystemSounds.Beep.Play();
                e.Handled = true;
            }
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
