using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using QUADETOR.Types;
using ENVIS.Model;

namespace ENVIS.Facade
{
    ///<summary>
    /// Delegát události 
    ///</summary>
    public delegate void SimpleDelegate();
    /// <summary>
    /// Plug-in funkce k vytvoření potenciálního seznamu zobrazení.
    /// </summary>
    public interface IValueListFunction
    {
        /// <summary>
        /// Vytvoří čistě vizuální seznam zobrazovaného záznamu v okně vlastností/
        /// Plug-in teoreticky může vracet cokoliv, prakticky má vracet instance třídy TT-Lib.TT.ValueList nebo DevExpress.XtraEditors.LabelControl.
        /// </summary>
        /// <param name="record">Identifikace záznamu.</param>
        /// <param name="range">Daný rozsah dat</param>
        /// <param name="ArchProps">Archív.</param>
        /// <param name="ds">Datový zdroj.</param>
        /// <param name="DM">Správce oken.</param>
        /// <param name="opManager">Správce operací.</param>
        /// <param name="session">Sezení pro získávání dat.</param>
        /// <param name="showMesages">zda zobrazovat uživateli chybové hlášky</param>
        List<System.Windows.Forms.Control> Do(SmpMeasNameDB record, DateRange range, List<ArchProps> ArchProps, IDataSource ds, DockManager DM, IOperationManager opManager, IDisposable session, bool showMesages);
    }
}
