using System;

namespace solrilin.locators.common.hardware
{
    /// <summary>
    /// Settings for one device, keyed by name. Dirty means local changes still need sending. Out of
    /// sync means the device and this object may differ. After a full read or a fully acknowledged
    /// send, LightningProcessor clears both flags. Most device-specific keys are read with getInt.
    /// SEG is an int array that is reached only through getObject. The setValue overloads differ
    /// only in value type, and a caller's argument type picks the overload. The SaveConfig and
    /// ReadConfig overloads without a file name use the name from setFilename.
    /// </summary>
    public interface DeviceSettings {
		
        /// <summary>
        /// Get the filename for the settings.
        /// </summary>
        string getFilename();
        
		/// <summary>
        /// Set the filename for the settings.
        /// </summary>
        void setFilename(string filename);
        
		/// <summary>
        /// Get a boolean that indicates if the device configuration has changed
        /// and would need saving to the device in order to keep the device 
        /// synchronized with the device settings.
        /// </summary>
        bool getDirty();
        
		/// <summary>
        /// Set a boolean that we set when the device settings changes and indicates
        /// that the device configuration has changed and needs to be saved to the
        /// device in order to keep the device synchronized with the device settings.
        /// </summary>
        void setDirty(bool dirty);

        /// <summary>
        /// Returns an indication of whether the device is out of sync with the 
        /// device settings object.
        /// </summary>
        bool getOutOfSync();

        /// <summary>
        /// Call this with a false argument after fetching the settings from a device
        /// so that the system doesn't believe the device is out of sync with the device
        /// settings.
        /// </summary>
        void setOutOfSync(bool outOfSync);
        
        /// <summary>
        /// Sets a property in the settings.
        /// </summary>
        /// <param name="name">the name of the setting to set</param>
        /// <param name="value">the string object to set</param>
        void setValue(string name, string value);
        
        /// <summary>
        /// Sets a property in the settings.
        /// </summary>
        /// <param name="name">the name of the setting to set</param>
        /// <param name="value">the object to set</param>
        void setValue(string name, object value);
        
		/// <summary>
        /// Sets a property in the settings.
        /// </summary>
        /// <param name="name">the name of the setting to set</param>
        /// <param name="value">the int value for the property to set</param>
        void setValue(string name, int value);
        
		/// <summary>
        /// Sets a property in the settings.
        /// </summary>
        /// <param name="name">the name of the setting to set</param>
        /// <param name="value">the long value for the property to set</param>
        void setValue(string name, long value);
        
		/// <summary>
        /// Sets a property in the settings.
        /// </summary>
        /// <param name="name">the name of the setting to set</param>
        /// <param name="value">the bool value for the property to set</param>
        void setValue(string name, bool value);
        
		/// <summary>
        /// Sets a property in the settings.
        /// </summary>
        /// <param name="name">the name of the setting to set</param>
        /// <param name="value">the double value for the property to set</param>
        void setValue(string name, double value);
        
		/// <summary>
        /// Gets a property from the settings.
        /// </summary>
        /// <param name="name">the name of the setting to get</param>
        /// <returns>the string object value associated with the specified item</returns>
        string getString(string name);

        /// <summary>
        /// Gets a property from the settings.
        /// </summary>
        /// <param name="name">the name of the setting to get</param>
        object getObject(string name);

		// Gets an enum property from the settings.
		object getEnum(Type enumType, string name);

		/// <summary>
        /// Gets a property from the settings.
        /// </summary>
        /// <param name="name">the name of the setting to get</param>
        /// <returns>the int value associated with the specified item</returns>
        int getInt(string name);
        
		/// <summary>
        /// Gets a property from the settings.
        /// </summary>
        /// <param name="name">the name of the setting to get</param>
        /// <returns>the long value associated with the specified item</returns>
        long getLong(string name);
        
		/// <summary>
        /// Gets a property from the settings.
        /// </summary>
        /// <param name="name">the name of the setting to get</param>
        /// <returns>the bool value associated with the specified item</returns>
        bool getBool(string name);
        
		/// <summary>
        /// Gets a property from the settings.
        /// </summary>
        /// <param name="name">the name of the setting to get</param>
        /// <returns>the double value associated with the specified item</returns>
        double getDouble(string name);

		/// <summary>
        /// Writes the configuration file.
        /// </summary>
        /// <returns>true if successful</returns>
        bool SaveConfig();
		
		/// <summary>
        /// Writes the configuration to a particular file
        /// </summary>
        /// <returns>true if successful</returns>
        bool SaveConfig(string filename);

        /// <summary>
        /// Reads the configuration file.
        /// </summary>
        /// <returns>true if successful</returns>
        bool ReadConfig();

        /// <summary>
        /// Reads the configuration from a particular file
        /// </summary>
        /// <returns>true if successful</returns>
        bool ReadConfig(string filename);
    }
}
