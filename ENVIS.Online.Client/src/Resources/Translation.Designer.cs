namespace Client.Resources
{
    /// <summary>
    ///   The client's own texts (Translation.resx): the two its forms name, and those of its main window.
    /// </summary>
    public class Translation
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Translation() { }

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Client.Resources.Translation", typeof(Translation).Assembly);
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>Looks up a localized string similar to Cannot read device configuration.</summary>
        public static string CannotReadDeviceConfiguration
        {
            get { return ResourceManager.GetString("CannotReadDeviceConfiguration", Culture); }
        }

        /// <summary>Looks up a localized string similar to Operation failed.</summary>
        public static string OperationFail
        {
            get { return ResourceManager.GetString("OperationFail", Culture); }
        }

        /// <summary>Looks up a localized string similar to The service {0} can't be reached. Is it running?.</summary>
        public static string ServiceCannotBeReached
        {
            get { return ResourceManager.GetString("ServiceCannotBeReached", Culture); }
        }

        /// <summary>Looks up a localized string similar to Connected to {0}.</summary>
        public static string ServiceFound
        {
            get { return ResourceManager.GetString("ServiceFound", Culture); }
        }

        /// <summary>Looks up a localized string similar to Add device.</summary>
        public static string AddDevice
        {
            get { return ResourceManager.GetString("AddDevice", Culture); }
        }

        /// <summary>Looks up a localized string similar to Edit device.</summary>
        public static string EditDevice
        {
            get { return ResourceManager.GetString("EditDevice", Culture); }
        }

        /// <summary>Looks up a localized string similar to Remove device.</summary>
        public static string RemoveDevice
        {
            get { return ResourceManager.GetString("RemoveDevice", Culture); }
        }

        /// <summary>Looks up a localized string similar to Device URL.</summary>
        public static string DeviceUrl
        {
            get { return ResourceManager.GetString("DeviceUrl", Culture); }
        }

        /// <summary>Looks up a localized string similar to Device configuration.</summary>
        public static string DeviceConfiguration
        {
            get { return ResourceManager.GetString("DeviceConfiguration", Culture); }
        }

        /// <summary>Looks up a localized string similar to Schedule.</summary>
        public static string Schedule
        {
            get { return ResourceManager.GetString("Schedule", Culture); }
        }

        /// <summary>Looks up a localized string similar to Operations.</summary>
        public static string Operations
        {
            get { return ResourceManager.GetString("Operations", Culture); }
        }

        /// <summary>Looks up a localized string similar to No device selected.</summary>
        public static string NoDeviceSelected
        {
            get { return ResourceManager.GetString("NoDeviceSelected", Culture); }
        }
    }
}
