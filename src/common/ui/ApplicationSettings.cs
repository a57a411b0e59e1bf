using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.IO;
using System.Xml;

using solrilin.locators.common.hardware;

namespace solrilin.locators.common.ui
{
    /// <summary>
    /// Keeps the application settings, a dirty flag, and their XML file in Constants.SettingsDir.
    /// </summary>
    public class ApplicationSettings
    {

        // Settings are stored in these files:
        private const string _SETTINGS_FILE_NAME = "\\settings.xml";
        /// <summary>
        /// Saving writes this file first and then renames it over settings.xml. Reading falls back
        /// to it when settings.xml is missing.
        /// </summary>
        private const string _SETTINGS_TEMPFILE_NAME = "\\settings.tmp";

        private StreamDeviceInfo _neonInfo;

        // saved option value
        private ReadDeviceSettings _autoReadDevSettings;

        // local elaboration for neon enhancements
        private DeviceType _deviceType;     // Neon or ALR-250S
        private string _terseLabel;        // "Neon" or "ALR"

        /// <summary>
        /// Set by the property setters. Only Initialize and the Dirty setter clear it, and saving
        /// leaves it as it is.
        /// </summary>
        private bool _dirty;

        public ApplicationSettings(DeviceType deviceType, string terseLabel)
        {
            _deviceType = deviceType;
            _terseLabel = terseLabel;
            Initialize();
        }

        /// <summary>
        /// Restores the defaults. A failed read keeps these defaults plus any values parsed before
        /// the error.
        /// </summary>
        private void Initialize()
        {
            _neonInfo = new StreamDeviceInfo();
            _autoReadDevSettings = ReadDeviceSettings.Prompt;
            _dirty = false;
        }

        public StreamDeviceInfo NeonInfo
        {
            get { return _neonInfo; }
            set { _neonInfo = value; _dirty = true; }
        }

        public ReadDeviceSettings AutoReadDevSettings
        {
            get { return _autoReadDevSettings; }
            set { _autoReadDevSettings = value; _dirty = true; }
        }

        // public property to tell if a setting has been modified
        public bool Dirty { get { return _dirty; } set { _dirty = value ; } }

        // all public file operations return 0 when it worked and -1 when it did not.
        public int ReadExistingConfig()
        {
            String fileName = Constants.SettingsDir + _SETTINGS_FILE_NAME;
            String tempName = Constants.SettingsDir + _SETTINGS_TEMPFILE_NAME;
            XmlTextReader textReader = null;
            XmlReader reader = null;

            XmlReaderSettings settings = new XmlReaderSettings();
            int ret = 0;

            // recover from a broken save by reading the tempfile instead
            Initialize();
            // Save deletes settings.xml before moving the temp file into place, so if that step is
            // interrupted only the temp file is left.
            if (!File.Exists(fileName))
            {
                if (File.Exists(tempName))
                {
                    fileName = tempName;
                }
                else
                {
                    // recover to the defaults
                    return -1;
                }
            }
            // use XmlReader to avoid newlines cluttering the textValue ...
            try
            {
                // Create XmlReader to avoid the clutter generated from
                // the XmlDeclaration and the embedded comments, and any
                // whitespace around each tag. Keep simple for .Read() to
                // quickly traverse each node.

                settings.IgnoreComments = true;
                settings.IgnoreWhitespace = true;

                // the TextReader tracks position data but XmlReader does not.
                textReader = new XmlTextReader(fileName);
                // No external resources such as DTDs or entities are resolved while reading.
                textReader.XmlResolver = null;
                // add the settings to control the XmlReader
                reader = XmlReader.Create(textReader, settings);

                // Parse the file and display each of the nodes.
                reader.ReadToDescendant("AppSettings");
                // Consumes <AppSettings> so the loop walks its children. A file without
                // AppSettings makes this throw, and the method returns -1.
                reader.ReadStartElement();
                while (reader.IsStartElement())
                {
                    // The element name comes from the label, for example "NeonInfo", so an Info
                    // element written under another label is skipped.
                    if (reader.Name == (_terseLabel + "Info"))
                    {
                        _neonInfo = new StreamDeviceInfo();
                        if (reader.IsEmptyElement) { reader.Skip(); }
                        else
                        {
                            reader.ReadStartElement(); _neonInfo.FromXml(reader); reader.ReadEndElement();
                            // The hardware address and version are left empty here rather than
                            // taken from the file.
                            _neonInfo.HWAddress = String.Empty;
                            _neonInfo.Version = String.Empty;
                        }
                    }
                    else if (reader.Name == "AutoReadDevSettings")
                    {
                        if (reader.IsEmptyElement) { reader.Skip(); }
                        // The value was saved as an int and is cast back to the enum without a
                        // range check.
                        else _autoReadDevSettings = (ReadDeviceSettings) reader.ReadElementContentAsInt();
                    }
                    else
                    {
                        reader.Skip();
                    }
                }
            }
            catch
            {
                ret = -1;
            }
            finally
            {
                if (ret < 0)
                {
                    System.Windows.Forms.MessageBox.Show(String.Format("Error reading configuration file at line {0} column {1}", textReader.LineNumber, textReader.LinePosition),
                        "Configuration File Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
                if (reader != null) { reader.Close(); }
            }
            return ret;
        }

        /// <summary>
        /// Writes the settings to the temp file and then moves it over settings.xml, so a failed
        /// write leaves the old file untouched.
        /// </summary>
        public int SaveCurrentConfig()
        {
            string tempName = Constants.SettingsDir + _SETTINGS_TEMPFILE_NAME;
            string fileName = Constants.SettingsDir + _SETTINGS_FILE_NAME;
            XmlTextWriter writer = null;
            int ret = 0;

            // write to a temp file first, then move it into place
            try
            {
                if (!Directory.Exists(Constants.SettingsDir)) { Directory.CreateDirectory(Constants.SettingsDir); }
                writer = new XmlTextWriter(File.CreateText(tempName));
                writer.Formatting = Formatting.Indented;

                // Write the XML data.
                writer.WriteStartDocument();
                // Only Info is closed explicitly. Close writes the end tags for AppSettings and
                // the root element.
                writer.WriteStartElement(_terseLabel + "Utility");
                writer.WriteAttributeString("version", Application.ProductVersion);
                writer.WriteStartElement("AppSettings");
                writer.WriteStartElement(_terseLabel + "Info");
                // A null NeonInfo produces an empty Info element, which reading skips, leaving the
                // defaults.
                if (_neonInfo != null)
                {
                    _neonInfo.ToXml(writer);
                }
                writer.WriteEndElement();       //Info
                // save as Int to get minimal expression
                writer.WriteElementString("AutoReadDevSettings", Convert.ToString((int)_autoReadDevSettings));
            }
            catch
            {
                ret = -1;
            }
            finally
            {
                if (writer != null) { writer.Close(); }
            }

            if (ret == 0)
            {
                // move tempdoc to the real position.
                try
                {
                    // File.Move fails if the target exists, so the old file is deleted first.
                    File.Delete(fileName);
                    File.Move(tempName, fileName);
                }
                catch
                {
                    ret = -1;
                }
            }

            if (ret < 0)
            {
                System.Windows.Forms.MessageBox.Show("Updating configuration file failed.",
                    "File Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            return ret;
        }

        /// <summary>
        /// MemberwiseClone copies every field, and NeonInfo is then cloned separately. Setting it
        /// through the property marks the clone dirty.
        /// </summary>
        public ApplicationSettings Clone()
        {
            ApplicationSettings clone;

            clone = (ApplicationSettings)this.MemberwiseClone();
            clone.NeonInfo = _neonInfo == null ? null : _neonInfo.Clone();

            return clone;
        }

        /// <summary>
        /// If the saved device address is among the connected devices, the settings take that entry
        /// without becoming dirty. Otherwise, if exactly one device is connected, it is adopted and
        /// the settings are marked dirty. In any other case NeonInfo stays as it was.
        /// </summary>
        public void FindNeon()
        {
            bool found = false;
            List<StreamDeviceInfo> devs = StreamDeviceInfo.GetRFCSerialDevices(_deviceType);

            foreach (StreamDeviceInfo sdi in devs)
            {
                if (sdi.Address == _neonInfo.Address)
                {
                    found = true;
                    _neonInfo = sdi;
                    break;
                }
            }

            if(!found && devs.Count == 1)
            {
                // Must be the first time so use the configuration for the only connected Neon
                this.NeonInfo = devs[0];
            }
        }
    }
}
