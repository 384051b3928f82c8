/*
 * Lists database names and SQL server names offered to gadgets, as two independent lists.
 */
using System.Collections.Generic;

namespace QUADETOR.Remoting.Structures
{
   
    /// <summary>
    /// Priznalivost pripojeni k serveru, databazy na serveru - nastaveni Gadgets
    /// </summary>
    public class DBSetting
    {
        public List<string> DBName { get; set; }
        public List<string> SQLServerName { get; set; }
    }

 
}
