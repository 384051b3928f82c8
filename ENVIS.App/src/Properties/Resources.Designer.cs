namespace ENVIS.App.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ENVIS.App.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>Application icon (blank placeholder).</summary>
        internal static System.Drawing.Icon appIcon {
            get {
                object obj = ResourceManager.GetObject("appIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>Dock layout "3 columns".</summary>
        internal static byte[] layout3col {
            get {
                object obj = ResourceManager.GetObject("layout3col", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>Dock layout "tabbed".</summary>
        internal static byte[] layoutTabbed {
            get {
                object obj = ResourceManager.GetObject("layoutTabbed", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>Dock layout "split tabbed".</summary>
        internal static byte[] layoutSplittedTabbed {
            get {
                object obj = ResourceManager.GetObject("layoutSplittedTabbed", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
