using QUADETOR.Types;

namespace ENVIS.Facade
{
    /// <summary>
    /// Režim grafů
    /// </summary>
    public enum GraphStackyType : byte
    {
        /// <summary>
        /// No stacking; each graph keeps its own axes. The values are stored as a byte, so any new
        /// mode must stay between 0 and 254, with 255 kept for Default.
        /// </summary>
        No = 0,
        /// <summary>
        /// Vody. Grafy se sloučí do stacku pro časovou osu, jednotlivé vodorovné osy budou odstraněny
        /// </summary>
        Axis = 1,
        /// <summary>
        /// Vodý. Sloučí se vodorovné osy pro jeden stejný parametr pro všechny setry
        /// </summary>
        Quantities = 2,
        /// <summary>
        /// Záznamy. Spojí se jen grafy vodorovné osy stejných záznamů odlišných osy času
        /// </summary>
        Records = 3,
        /// <summary>
        /// Vody a záznamy: Pro jeden záznam se vodorovná osa spojí do jednoho gridu. Osy času setrů spojí.
        /// </summary>
        AxisRecords = 4,
        /// <summary>
        /// Podle fáze (značky), fáze a záznamy
        /// </summary>
        Phases = 5,
        /// <summary>
        /// Fáze a záznamy
        /// </summary>
        PhasesRecords = 6,
        /// <summary>
        /// Výchozí
        /// </summary>
        Default = 255
    };
}
