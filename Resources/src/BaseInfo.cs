/*
 * Holds the product's fixed identity values as compile-time constants, readable directly by
 * callers. They cover display and executable names of the main program and its companion tools,
 * web and mail addresses, culture names, a timestamp format and a list of profile culture names.
 * The only non-constant member is the Regions array; there is no logic or other shared state.
 */
namespace Resources
{
    /// <summary>
    /// основные свойства продукта
    /// </summary>
    public static class BaseInfo
    {
        /// <summary>
        /// Being const, this and every other string here is copied into each assembly compiled
        /// against it, so a changed value takes effect there only after that assembly is rebuilt.
        /// </summary>
        public const string ProductName = "ENVIS";

        public const string ProductDaqName = "ENVIS.Daq"; 
        public const string ProductUpgradeName = "UpgradeFirmwareTool";
            
        public const string ProductOnlineName = "ENVIS.Online";                
        public const string ProductOnlineClientName = "ENVIS.Online Client";
        public const string ProductOnlineServiceName = "ENVIS.Online.Service";
                

        /// <summary>
        /// The executable file names are separate literals, not built from the name constants
        /// above, so renaming a product takes both edits; the upgrade tool's file name already
        /// differs from its product name.
        /// </summary>
        public const string ProductExe = "ENVIS.exe"; 
        public const string ProductDaqExe = "ENVIS.Daq.exe";
        public const string ProductOnlineExe = "ENVIS.Online.exe";
        public const string ProductOnlineClientExe = "ENVIS.Online Client.exe";
        public const string ProductUpgradeExe = "UpgradeTool.exe";

        public const string CompanyName = "NORTHWIND";
        public const string CompanyNameFull = "Northwind Instruments Inc";


        public const string Web = "www.northwind.example";
        public const string WebDownload = "www.northwind.example/en/medien-downloads/";
        public const string WebDownloadLocal = "www.northwind.example/medien-downloads/";
        public const string WebSoftware = "www.northwind.example/medien-downloads/";
        public const string WebFWModules = "www.northwind.example/produkte/firmwaremodule/";

        /// <summary>
        /// Standard language-region culture name; the same value also appears as an entry in
        /// Regions.
        /// </summary>
        public const string LocalCulture = "de-DE";


        public const string MailSupport = "Support@northwind.example";
        public const string MailSales = "Support@northwind.example";
        public const string MailDefaultSender = "ENVIS@Online.de";

        public const string MsgLong = "NORTHWIND";
        public const string MsgShort = "NORTHWIND Short";
                        
        public const string EMI = "MMI";
        public const string SeparatorCulture = "cs-CZ";

        /// <summary>
        /// Custom .NET date-time pattern: two-digit day and month and a four-digit year separated
        /// by dots, then hours on a 24-hour clock, minutes and seconds.
        /// </summary>
        public const string TimeFormat = "dd.MM.yyyy HH:mm:ss";                

        public const string DeviceName = "UMD";

        public const string Copyright = "Copyright © Fabrikam";


        public const string ProductEreporterCLIName = "erx";
        public const string ProductEreporterCLIExe = "erx.exe";

        public const string ProductESG = "esg";

        public const string ProductKALIBR = "KALIBR";
        public const string ProductENVISHes = "ENVIS.Hes"; 
        public const string ProductENVISWeb = "ENVIS.Web";


        #region Профили   

        /// <summary>
        /// Entry 0 is null, so the first real culture name sits at index 1 and readers must handle
        /// the null entry. Tags such as en-001, en-029, en-150 and es-419 use UN M.49 numeric
        /// region codes rather than country codes. Static readonly fixes only the array reference,
        /// so an element changed at run time is seen by every reader.
        /// </summary>
        public static readonly string[] Regions = new[] { null, 
                                                          "en-001",
                                                          "en-029",
                                                          "en-150",
                                                          "es-419",
                                                          "en-US",
                                                          "en-GB",
                                                          "cs-CZ",

                                                          "sk-SK",
                                                          "hr-HR",
                                                          "hu-HU",
                                                          "tr-TR",
                                                          "de-DE",  
                                                          "ru-RU",   
                                                          "en-AE",
                                                          "pl-PL",
                                                          "en-MV",
                                                         "iv"
            };
        #endregion
    }
}
