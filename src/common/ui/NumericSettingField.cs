/*
 * Binds a NumericUpDown to one integer entry in DeviceSettings, keeps the value within a minimum
 * and maximum, and shows it left-padded with zeros to a fixed width (-1 turns padding off).
 * syncWithSettings must run before the user edits the field, because the text-change and leave
 * handlers read and write the bound settings. Up/Down keys are routed into the key-press handler
 * as '+' and '-' steps. Every text change that the user or a step makes is clamped and written
 * back to the settings, and leaving the field redisplays the stored value.
 */
using System;
using System.Windows.Forms;
using solrilin.locators.common.hardware;

namespace solrilin.locators.common.ui
{
    internal class NumericSettingField
    {
        #region Private Member Vars
        private string _label;
        private string _setting;
        private int _minValue;
        private int _maxValue;
        private int _padding;
        private NumericUpDown _field;
        private int _defaultValue;

        private DeviceSettings _devSettings;
        /// <summary>
        /// True only while syncWithSettings sets the text itself, so that this write does not fire
        /// back into the settings.
        /// </summary>
        private bool _ignoringUpdates;
        #endregion

        #region Constructor
        /// <summary>
        /// Wires the event handlers at once, but nothing is read or stored until syncWithSettings
        /// supplies the settings object.
        /// </summary>
        public NumericSettingField(string label, string setting, int minValue, int maxValue, int defaultValue, int padding, NumericUpDown field)
        {
            _label = label;
            _setting = setting;
            _minValue = minValue;
            _maxValue = maxValue;
            _padding = padding;
            _field = field;
            _defaultValue = defaultValue;
            _ignoringUpdates = false;

            _field.TextChanged += new EventHandler(textChanged);
            _field.KeyDown += new KeyEventHandler(keyDown);
            _field.KeyPress += new KeyPressEventHandler(keyPress);
            _field.Leave += new EventHandler(blur);
        }
        #endregion

        #region Public Properties
        public string Setting
        {
            get { return _setting; }
        }

        public int MinValue
        {
            get { return _minValue; }
        }

        public int MaxValue
        {
            get { return _maxValue; }
        }

        public int DefaultValue
        {
            get { return _defaultValue; }
        }

        public int Padding
        {
            get { return _padding; }
        }

        public NumericUpDown Field
        {
            get { return _field; }
        }

        #endregion

        #region Public Methods
        public void syncWithSettings(DeviceSettings devSettings)
        {
            _devSettings = devSettings;
            // Clamps the stored value to the range first, then displays its string form with
            // updates muted.
            _ignoringUpdates = true;

            if (_devSettings.getInt(_setting) > _maxValue)
            {
                _devSettings.setValue(_setting, Convert.ToString(_maxValue));
            }
            else if (_devSettings.getInt(_setting) < _minValue)
            {
                _devSettings.setValue(_setting, Convert.ToString(_minValue));
            }

            string val = _devSettings.getString(_setting);
            // With padding 3, a stored "7" is shown as "007".
            if (_padding != -1)
                val = val.PadLeft(_padding, '0');

            _field.Text = val;

            _ignoringUpdates = false;
        }
        #endregion

        #region Private Methods

        #region Event Handlers for NumericUpDown
        /// <summary>
        /// Converts arrow keys into '+' and '-' presses and marks them handled, so the control's
        /// own step is replaced by the bounded, padded step below.
        /// </summary>
        private void keyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                keyPress(sender, new KeyPressEventArgs('+'));
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Down)
            {
                keyPress(sender, new KeyPressEventArgs('-'));
                e.Handled = true;
            }
        }

        private void keyPress(object sender, KeyPressEventArgs e)
        {
            // Digits and backspace (char 8) pass through; every other character is swallowed, and
            // only '+' and '-' act. For example, with padding 3, "009" plus '+' becomes "010",
            // while '+' at the maximum does nothing.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != 8)
            {
                e.Handled = true;

                try
                {
                    int value = Convert.ToInt32(_field.Text);
                    if (e.KeyChar == '+')
                    {
                        if (value < _maxValue)
                        {
                            value++;
                            string str = Convert.ToString(value);

                            if (_padding != -1)
                                str = str.PadLeft(_padding, '0');

                            _field.Text = str;
                        }
                    }
                    else if (e.KeyChar == '-')
                    {
                        if (value > _minValue)
                        {
                            value--;
                            string str = Convert.ToString(value);

                            if (_padding != -1)
                                str = str.PadLeft(_padding, '0');

                            _field.Text = str;
                        }
                    }
                }
                catch
                {
                    // Text that is not a valid number resets the field to the padded default
                    // value.
                    string str = Convert.ToString(_defaultValue);

                    if (_padding != -1)
                        str = str.PadLeft(_padding, '0');

                    _field.Text = str;
                }
            }
        }

        /// <summary>
        /// Setting Text in the step handler lands here too, so each step is also stored in the
        /// settings.
        /// </summary>
        private void textChanged(object sender, EventArgs e)
        {
            if (!_ignoringUpdates)
            {
                // Unparsable text leaves -1, so with a minimum above -1 the stored value becomes
                // the minimum.
                int value = -1;
                try
                {
                    value = Int32.Parse(_field.Text);
                }
                catch { }
                if (value < _minValue)
                {
                    _devSettings.setValue(_setting, _minValue);
                }
                else if (value > _maxValue)
                {
                    _devSettings.setValue(_setting, _maxValue);
                }
                else
                {
                    _devSettings.setValue(_setting, value);
                }
            }
        }

        /// <summary>
        /// Leaving the field redisplays the clamped stored value. With a maximum of 255, a typed
        /// 500 is stored as 255 and shown as "255" on leave.
        /// </summary>
        private void blur(object sender, EventArgs e)
        {
            string val = _devSettings.getString(_setting);
            if (_padding != -1)
                val = val.PadLeft(_padding, '0');

            _field.Text = val;
        }
        #endregion

        #endregion
    }
}
