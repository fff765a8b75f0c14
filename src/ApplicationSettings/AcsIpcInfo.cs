namespace AcsConfig.ApplicationSettings
{
    using System.Security.AccessControl;
    using System.Security.Principal;

    /// <summary>
    /// Class containing static property values for the various IPC information used in applications related to the camera station
    /// </summary>
    public static class AcsIpcInfo
    {
        /// <summary>
        /// Gets the event name for shut down events in the client.
        /// </summary>
        public static string GlobalClientShutdownEventName => @"Global\d1dfc473-0243-40b5-be79-fdf652b3c9e1";
        
        /// <summary>
        /// Gets the event name for shut down events in the ServiceControl
        /// </summary>
        public static string GlobalServiceControlShutdownEventName => @"Global\74CEE5A4-8BAB-486b-8F32-02B0B52FC787";
    }
}
