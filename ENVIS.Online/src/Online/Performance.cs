/*
 * Gathers performance counter definitions in memory, then registers them with the operating system
 * as one counter category, or deletes that category. A caller constructs it with the category name
 * and help text, calls AddNewCounter once per counter, and then calls CreateCountersCollection.
 * Counters added after the category exists are never registered, because creation only runs when
 * the category is absent. Errors are written to ServiceLog rather than thrown: creation reports
 * them as false, and removal and adding report nothing.
 */
using System;
using System.Diagnostics;
using System.Security;
using System.ComponentModel;

namespace ENVIS.Online
{
    public class Performance
    {
        #region Static and Member Variables
        #region log4net Logger
        /// <summary>
        /// The logger is named after the declaring type, found by reflection when the type is
        /// initialised, so its entries appear under Performance.
        /// </summary>
        public static readonly log4net.ILog ServiceLog = log4net.LogManager.GetLogger(
                System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion log4net Logger
        #endregion Static and Member Variables
        private static object Locker = new object();
        private string _NameOfCategory = string.Empty;
        private string _CategoryHelpText = string.Empty;
        /// <summary>
        /// Holds the definitions until CreateCountersCollection passes the whole collection to
        /// Create. Nothing here removes entries from it.
        /// </summary>
        private CounterCreationDataCollection _CounterCollection = new CounterCreationDataCollection();
        #region Methods & ProtectedMethods
        /// <summary>
        /// Initialisatzioner einer Instanz der Klasse Performance
        /// </summary>
        public Performance(string NameOfCategory, string helptext)
        {
            _NameOfCategory = NameOfCategory;
            _CategoryHelpText = helptext;
        }
        /// <summary>
        /// Fügt einen neuen ZählerTyp hinzu
        /// </summary>
        /// <param name="name">Kurzname</param>
        /// <param name="text">HilfeText</param>
        /// <param name="ctype">Type des Zählers</param>
        public void AddNewCounter(string name, string text, PerformanceCounterType ctype)
        {
            // An ArgumentException while building or adding the definition is logged and that
            // counter is skipped, and the caller gets no sign of it.
            try
            {
                CounterCreationData counterData = new CounterCreationData();
                counterData.CounterName = name;
                counterData.CounterHelp = text;
                counterData.CounterType = ctype;
                _CounterCollection.Add(counterData);
            } 
            catch (ArgumentException e) 
            { 
                ServiceLog.Error(e); 
            }

        }
        /// <summary>
        /// Erstellt die Collection von PerformanceCounters entsprechend der Klassenvariabelen 
        /// Schreibt alle Informationen in die Registry !
        /// </summary>
        public bool CreateCountersCollection()
        {
            try
            {
                // When the category already exists, nothing is created and true is still returned,
                // so changed definitions only take effect after RemoveCountersCollection has
                // deleted the old category.
                if (!PerformanceCounterCategory.Exists(_NameOfCategory))
                {
                    //Erstellt die Performance-Objektkategorie und richtet den integrierten Leistungsindikator ein oder aktualisiert 
                    //die Leistungsindikatoren, falls die Kategorie bereits vorhanden ist.
                    PerformanceCounterCategory.Create(_NameOfCategory, 
                                                      _CategoryHelpText,
                                                      PerformanceCounterCategoryType.Unknown,
                                                      _CounterCollection);
                }
                // True means the category either existed already or was just created from the
                // collected definitions.
                return true;
            } 
            catch (UnauthorizedAccessException e) 
            { 
                ServiceLog.Error(e); 
            } 
            catch (Win32Exception e) 
            { 
                ServiceLog.Error(e); 
            } 
            catch (ArgumentException e) 
            { 
                ServiceLog.Error(e); 
            }
            catch (InvalidOperationException e) 
            { 
                ServiceLog.Error(e); 
            } 
            catch (SecurityException e) 
            { 
                 ServiceLog.Error(e); 
            }
            // Reached only after one of the caught exceptions has been logged.
            return false;
        }
        /// <summary>
        /// Bereinigt die Registry von einer PerformanceCounter instance
        /// </summary>
        public void RemoveCountersCollection()
        {
            // SecurityException is not among the caught types here, so it propagates to the
            // caller.
            try
            {
                // The existence check makes removal a no-op when the category was never created.
                if (PerformanceCounterCategory.Exists(_NameOfCategory))
                {
                    PerformanceCounterCategory.Delete(_NameOfCategory);
                }
            }
            catch (UnauthorizedAccessException e) 
            { 
                ServiceLog.Error(e); 
            } 
            catch (Win32Exception e) 
            { 
                ServiceLog.Error(e); 
            } 
            catch (ArgumentException e) 
            { 
                ServiceLog.Error(e); 
            }
            catch (InvalidOperationException e) 
            { 
                ServiceLog.Error(e); 
            }
        }
        #endregion Methods & ProtectedMethods 
    }
}
