namespace solrilin.locators.common.hardware
{
    /// <summary>
    /// This interface defines the methods required to implement any device that can be 
    /// used with a locator system.
    /// </summary>
    public interface IStreamDevice
    {
        /// <summary>
        /// Set and get the device info.
        /// </summary>
        StreamDeviceInfo Info
        {
            // Identifies the device. SelectDeviceDialog matches discovered devices against
            // Info.Address.
            get;
            set;
        }

        DeviceState State
        {
            // Settable through the interface, so State can be changed by callers as well as by the
            // device.
            get;
            set;
        }

        /// <summary>
        /// Contains the error message, if any.
        /// </summary>
        string ErrorMsg
        {
            // Read-only through the interface. It is set only by the implementation.
            get;
        }

        /// <summary>
        /// Signifies the open / closed state of the device stream.
        /// </summary>
        bool IsOpen
        {
            // LightningProcessor queues commands only while this is true.
            get;
        }

        /// <summary>
		/// Open the device stream.
		/// </summary>
		long open();

		/// <summary>
        /// Close the device stream.
        /// </summary>
        long close();

        /// <summary>
        /// flushes module
        /// </summary>
        void flush();

        /// <summary>
        /// writes the specified data to the device input stream
        /// </summary>
        /// <param name="data">the string to write</param>
        long write(string data);

        /// <summary>
        /// reads a specific number of characters from the device stream.
        /// </summary>
        /// <param name="data">outputs the data to a string reference</param>
        /// <param name="length">the number of characters to read</param>
        /// <param name="timeout_ms">the number of milliseconds to wait before aborting the read</param>
        long read(ref string data, int length, int timeout_ms);

        /// <summary>
        /// reads a line of characters from the device stream.
        /// </summary>
        /// <param name="data">outputs the data to a string reference</param>
        /// <param name="timeout_ms">the number of milliseconds to wait before aborting the read</param>
        long readLine(ref string data, int timeout_ms);

        /// <summary>
        /// reads the chars that are available on the device stream
        /// </summary>
        /// <param name="data">outputs the data to a string reference</param>
        long readExisting(ref string data);

        /// <summary>
        /// reads the chars that are available on the device line
        /// </summary>
        /// <param name="data">outputs the data to a string reference</param>
        long readLineExisting(ref string data);

    }
}
