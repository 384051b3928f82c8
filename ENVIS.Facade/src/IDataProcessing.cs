using System.Windows.Forms;
using System.Collections.Generic;
using QUADETOR.Types;
using ENVIS.Model;

namespace ENVIS.Facade
{
    /// <summary>
    /// Rozhraní plugin-u pro zpracování dat
    /// </summary>
    public interface IDataProcessing
    {
        /// <summary>
        /// Vytvoření panelu, dialogu s nastavením.
        /// </summary>
        /// <param name="records">Vybrané záznamy</param>
        /// <param name="selRange">Počáteční rozsah datumu a času, jeden rok před začátkem výběru a jeden rok po konci výběru.</param>
        /// <param name="archs">Podporované archívy záznamů.</param>
        /// <param name="ds">Datový zdroj.</param>
        Form CreateSetting(List<SmpMeasNameDB> records, DateRange selRange, List<ArchDescriptionDB> archs, IDataSource ds);
        /// <summary>
        /// Zpracování dat.
        /// </summary>
        /// <param name="setting">Dialog s nastavením.</param>
        /// <param name="opManager">Správa operací pro zobrazování průběhu aj..</param>
        void Do(Form setting, IOperationManager opManager);
    }
}
