namespace solrilin.locators.common.hardware
{
    public enum DeviceState
    {
        /// <summary>
        /// Unknown is zero, the value of an unset field.
        /// </summary>
        Unknown = 0,
        
        //A process is starting
        Starting,

        Started,

        Active,

        //Bad serial port
        AccessDenied,

        Stopped,

        Disconnected,

        InUse
    
    };



}
