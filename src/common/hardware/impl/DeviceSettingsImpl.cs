using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace solrilin.locators.common.hardware.impl
{
    /**
     * Internal implementation of a DeviceSettings.
    */
    public abstract class DeviceSettingsImpl : DeviceSettings
    {
        private string _filename;

        /* Private generic table. */
        private Dictionary<string, string> _genericLookup;

        /* True if settings have changed without being saved. */
        private bool _dirty;

        /* True if settings have changed without being sent to the device. */
        private bool _outOfSync;

        /** A Map of setting names and their default values. */
        static private Dictionary<string, object> _settings = new Dictionary<string, object>();

        /** The list of settings keys. */
        public static Dictionary<string, object> Settings
        {
            get { return _settings; }
        }

        /** Constructor. */
        public DeviceSettingsImpl()
        {
            // This must exist before setDefaultValues runs, because the constructor calls it and
            // subclasses override it.
            _genericLookup = new Dictionary<string, string>();

            // This is a virtual call from the constructor, so an override runs before the derived
            // constructor body.
            setDefaultValues();
        }

        /** Return the current filename. */
        public string getFilename()
        {
            return _filename;
        }

        /** Set the file name. */
        public void setFilename(string filename)
        {
            _filename = filename;
        }

        /** True if the config has unsaved changes. */
        public bool getDirty()
        {
            return _dirty;
        }

        public void setDirty(bool dirty)
        {
            _dirty = dirty;
        }

        /** True if the config is out of sync with the device. */
        public bool getOutOfSync()
        {
            return _outOfSync;
        }

        public void setOutOfSync(bool outOfSync)
        {
            _outOfSync = outOfSync;
        }
        //
        // Setting methods.
        //

        /** Set a key value. Based on Map lookup. */
        public virtual void setValue(string name, string value)
        {
            // An unknown name reads as null, so the first set of any name marks the settings dirty
            // and out of sync. setDefaultValues clears both flags afterwards.
            if (getString(name) != value)
            {
                setDirty(true);
                setOutOfSync(true);
            }

            if (_genericLookup.ContainsKey(name))
            {
                _genericLookup[name] = value;
            }
            else
            {
                _genericLookup.Add(name, value);
            }
        }

        /** Setting an Object value is not supported. */
        public virtual void setValue(string name, object value)
        {
            throw new ArgumentException("Unknown config value");
        }

        /** Set an int value. Invokes setValue(name, string) after converting with Convert.ToString. */
        public virtual void setValue(string name, int value)
        {
            setValue(name, Convert.ToString(value));
        }

        /** Set a long value. Invokes setValue(name, string) after converting with Convert.ToString. */
        public virtual void setValue(string name, long value)
        {
            setValue(name, Convert.ToString(value));
        }

        /** Set a boolean value. Invokes setValue(name, string) after converting with Convert.ToString. */
        public virtual void setValue(string name, bool value)
        {
            // This is stored as "True" or "False", which bool.Parse reads back.
            setValue(name, Convert.ToString(value));
        }

        /** Set a double value. Invokes setValue(name, string) after converting with Convert.ToString. */
        public virtual void setValue(string name, double value)
        {
            // This is formatted with the current culture, and getDouble parses with the current
            // culture too.
            setValue(name, Convert.ToString(value));
        }


        //
        // Getter methods.
        //

        /** Retrieve a String value from the device. */
        public virtual string getString(string name)
        {
            if (_genericLookup.ContainsKey(name))
            {
                return _genericLookup[name];
            }
            else
            {
                return null;
            }
        }

        /** Retrieve an Object value from the device. */
        public virtual object getObject(string name)
        {
            return null;
        }

        /** Retrieve an enum value from the device. */
        public virtual object getEnum(Type enumType, string name)
        {
            // Enum.Parse throws if the stored text names no member of enumType.
            string stringValue = getString(name);

            if (stringValue == null)
            {
                return null;
            }
            else
            {
                return Enum.Parse(enumType, stringValue);
            }
        }

        /** Retrieve an int value from the device. */
        public virtual int getInt(string name)
        {
            string stringValue = getString(name);

            // -1 stands for a missing name, so a stored -1 looks the same. Non-numeric text throws
            // from Parse.
            if (stringValue == null)
            {
                return -1;
            }
            else
            {
                return int.Parse(stringValue);
            }
        }

        /** Retrieve a long value from the device. */
        public virtual long getLong(string name)
        {
            string stringValue = getString(name);

            if (stringValue == null)
            {
                return -1;
            }
            else
            {
                return long.Parse(stringValue);
            }
        }


        /** Retrieve a boolean value from the device. */
        public virtual bool getBool(string name)
        {
            string stringValue = getString(name);

            if (stringValue == null)
            {
                return false;
            }
            else
            {
                return bool.Parse(stringValue);
            }
        }

        /** Retrieve a double value from the device. */
        public virtual double getDouble(string name)
        {
            string stringValue = getString(name);

            if (stringValue == null)
            {
                return -1.0;
            }
            else
            {
                return double.Parse(stringValue);
            }
        }

        /// <summary>
        /// The name is kept even if the save then fails.
        /// </summary>
        public virtual bool SaveConfig(string filename)
        {
            setFilename(filename);
            return SaveConfig();
        }

        public virtual bool SaveConfig()
        {
            XmlTextWriter writer = null;

            // With no file name nothing is written, and dirty keeps its value.
            if (_filename == null || _filename.Length == 0)
            {
                return false;
            }

            try
            {
                writer = new XmlTextWriter(File.CreateText(_filename));
                writer.Formatting = Formatting.Indented;
                SaveConfig(writer);
            }
            catch
            {
                // Any failure creating or writing the file is reported here and returns false.
                // Dirty keeps its value.
                MessageBox.Show(@"Saving device settings file failed.", @"File Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }

            _dirty = false;
            return true;
        }

        public virtual void SaveConfig(XmlTextWriter writer)
        {
            // The root element is the assembly's simple name, the part of FullName before the
            // first comma. ReadConfig requires the same name.
            string root = Assembly.GetExecutingAssembly().FullName;
            root = root.Substring(0, root.IndexOf(','));

            writer.WriteStartDocument();
            writer.WriteStartElement(root);
            writer.WriteAttributeString("product", Application.ProductName);
            writer.WriteAttributeString("version", Application.ProductVersion);
            // ReadConfig rejects a file whose minversion is above the running product version.
            writer.WriteAttributeString("minversion", @"1.2");

            //this is unnecessary, but good idea for clarity
            writer.WriteStartElement(@"DeviceSettings");

            //device-specific settings writtenout here
            writeDeviceSpecificSettings(writer);

            //everything is up to date
            _dirty = false;
        }

        protected virtual void writeDeviceSpecificSettings(XmlWriter writer)
        {
            foreach (string setting in Settings.Keys)
            {
                writeSetting(writer, setting);
            }
        }

        /// <summary>
        /// This writes the current value for each name in Settings. Names set only through setValue
        /// are not saved.
        /// </summary>
        protected virtual void writeSetting(XmlWriter writer, string setting)
        {
            writer.WriteElementString(setting, getString(setting));
        }

        public virtual bool ReadConfig()
        {
            XmlTextReader xmlReader = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            XmlReader reader = null;
            // Defaults come first, so names missing from the file keep their default values.
            setDefaultValues();

            if (_filename == null || _filename.Length == 0)
            {
                return false;
            }

            if (!File.Exists(_filename))
            {
                MessageBox.Show(@"Unable to locate file " + _filename, @"Configuration File Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Clearing the name makes a later SaveConfig() without a name return false.
                _filename = null;
                return false;
            }

            try
            {
                settings.IgnoreComments = true;
                settings.IgnoreWhitespace = true;
                xmlReader = new XmlTextReader(_filename);
                // With no resolver, external entities and DTDs referenced by the file are not
                // fetched.
                xmlReader.XmlResolver = null;
                reader = XmlReader.Create(xmlReader, settings);
                ReadConfig(reader);
            }
            catch (ArgumentException argumentError)
            {
                MessageBox.Show(argumentError.Message, @"Configuration File Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _filename = null;
                return false;
            }
            catch
            {
                MessageBox.Show(string.Format(@"Error reading configuration file at line {0} column {1}", xmlReader.LineNumber, xmlReader.LinePosition), 
                    @"Configuration File Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _filename = null;
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            _dirty = false;
            return true;
        }

        public virtual bool ReadConfig(string filename)
        {
            setFilename(filename);
            return ReadConfig();
        }

        /// <summary>
        /// Throws ArgumentException for a wrong root element, product or minversion, and ReadConfig
        /// shows that message.
        /// </summary>
        public virtual void ReadConfig(XmlReader reader)
        {
            setDefaultValues();

            string root = Assembly.GetExecutingAssembly().FullName;
            root = root.Substring(0, root.IndexOf(','));

            reader.MoveToContent();

            if (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.Name != root)
                {
                    throw new ArgumentException(@"Incompatible file format");
                }
            }
            else
            {
                if (!reader.ReadToDescendant(root))
                {
                    throw new ArgumentException(@"Incompatible file format");
                }
            }

            //check that we loaded a config file for a compatible product
            string compat = reader.GetAttribute(@"product");

            // This is checked only when the attribute is present. A file without it is accepted.
            if (compat != null && string.Compare(compat, Application.ProductName) != 0)
            {
                throw new ArgumentException(@"Incompatible device type");
            }

            //check that we're not reading a config file that's too old to deal with
            string compatVersion = reader.GetAttribute(@"minversion");

            // The versions are compared as version numbers. No attribute means no check.
            if (compatVersion != null && new Version(compatVersion) > new Version(Application.ProductVersion))
            {
                throw new ArgumentException(@"Incompatible file version");
            }

            //this is unnecessary, but good idea for clarity
            reader.ReadToDescendant(@"DeviceSettings");
            // Steps inside DeviceSettings so the loop sees its children. The loop stops at the
            // closing tag.
            reader.ReadStartElement();

            while (reader.IsStartElement())
            {
                bool found = readSetting(reader);

                // readSetting consumes a recognised element. Unknown elements are skipped whole,
                // children included.
                if (reader.IsEmptyElement || !found)
                {
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// Only names in Settings are accepted, and element names must match them exactly, case
        /// included.
        /// </summary>
        protected virtual bool readSetting(XmlReader reader)
        {
            foreach (string setting in DeviceSettingsImpl.Settings.Keys)
            {
                if (reader.Name == setting)
                {
                    setValue(reader.Name, reader.ReadElementContentAsString());
                    return true;
                }
            }
            return false;
        }

        protected virtual void setDefaultValues()
        {
            foreach (KeyValuePair<string, object> pair in DeviceSettingsImpl.Settings)
            {
                setValue(pair.Key, Convert.ToString(pair.Value));
            }
            // These are cleared after the loop because each setValue above may have set them.
            _dirty = false;
            _outOfSync = false;
        }
    }
}
