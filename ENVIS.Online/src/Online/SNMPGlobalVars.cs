/*
 * Keeps the SNMP agent's fixed identification strings, community name, enterprise and trap OIDs
 * and start time in one lazily created shared instance.
 */
using System;

namespace ENVIS.Online
{
    public class SNMPGlobalVars
    {
        // SNMP Agent Information used for Identification
        public readonly string description = "System service for automatic data acquisition";
        public string contact = "https://www.vendor.example";
        public readonly string name = "ENVIS.Online 2.5";
        // Synchronisation Object
        private static object Lock = new object();
        public readonly int SupportedSNMPVersion = 0; // Version 1
        #region Start Time since startup
        // Time since Startup
        public DateTime StartTime = DateTime.Now;
        #endregion Start Time since StartUp
        #region Singleton
        /// <summary>
        /// The lock stops concurrent first callers from each creating an instance. Every call
        /// returns the same object, so StartTime records the first access rather than process
        /// start.
        /// </summary>
        public static SNMPGlobalVars instance
        {
            get
            {
                lock (Lock)
                {
                    if (_instance == null)
                        _instance = new SNMPGlobalVars();
                    return _instance;
                }
            }
        }
        private static SNMPGlobalVars _instance = null;
        #endregion 
        #region Community Name
        //Community Name used for Authentication
        public readonly string community = "private";
        #endregion Community Name
        #region OID Definitions
        public readonly byte[] EnterprisseOID = { 0x2b, 0x6, 0x1, 0x3, 0x37 };
        /// <summary>
        /// Repeats EnterprisseOID's bytes with one extra byte appended.
        /// </summary>
        public readonly byte[] TrapMsgOID = { 0x2b, 0x6, 0x1, 0x3, 0x37, 0x5 };
        #endregion OID Definitions
    };
}
