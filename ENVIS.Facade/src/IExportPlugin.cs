using System;
using System.Windows.Forms;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using ENVIS.Model;

namespace ENVIS.Facade
{
    /// <summary>
    /// Plug-in rozhraní pro export
    /// </summary>
    public interface IExportPlugin
    {
        /// <summary>
        /// Podporuje více záznamů?
        /// </summary>
        /// <returns></returns>
        bool SupportMultyRecords { get; }
        /// <summary>
        /// Podporuje parametry?
        /// </summary>
        /// <returns></returns>
        bool SupportProps { get; }
        /// <summary>
        /// Podporované archívy
        /// </summary>
        SmpArchiveTypes[] SupportedArchives { get; }
        /// <summary>
        /// Výchozí hlavní konfigurace
        /// </summary>
        /// <returns></returns>
        bool ShowMainConfig { get; }
        /// <summary>
        /// Typ souboru
        /// </summary>
        /// <returns></returns>
        string GetFilter();
        /// <summary>
        /// Vytvoří panel s nastavením exportu
        /// </summary>
        /// <returns>Panel nastavení</returns>
        SettingPanel CreatePanel();
        /// <summary>
        /// Typ nastavení exportu
        /// </summary>
        /// <returns>Typ nastavení</returns>
        Type GetSettingType();
        /// <summary>
        /// Provedení exportu
        /// </summary>
        /// <param name="fileName">Cílový soubor</param>
        /// <param name="config">Konfigurace exportu</param>
        /// <param name="archList">Exportované archívy</param>
        /// <param name="Props">Exportované parametry</param>
        /// <param name="dr">Rozsah dat</param>
        /// <param name="arc">Konfigurace archívu</param>
        /// <param name="record">Exportované záznamy</param>
        /// <param name="ds">Datový zdroj</param>
        /// <param name="opManager">Správce operací</param>
        /// <param name="session">Sezení pro získávání dat</param>
        /// <param name="transactionStarted">Příznak zahájené transakce</param>
        /// <param name="parentForm">Nadřazený formulář</param>
        /// <param name="Auto">Operace s existujícím souborem</param>
        /// <param name="firstArchOnly">Jen první archív</param>
        /// <returns>Rozsah exportovaných dat</returns>
        DateRange Export(string fileName, ExportConfig config, SmpArchiveTypes[] archList, string[] Props, DateRange dr, SmpArcConfig arc, SmpMeasNameDB[] record, IDataSource ds, IOperationManager opManager, IDisposable session, ref bool transactionStarted, Form parentForm, ref EFileOperation Auto, bool firstArchOnly);
    }
}
