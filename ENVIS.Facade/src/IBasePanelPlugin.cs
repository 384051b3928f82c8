using DevExpress.Xpo;

namespace ENVIS.Facade
{
    /// <summary>
    /// Rozhraní plug-inu pro vytvoření panelu
    /// </summary>
    public interface IBasePanelPlugin
    {
        /// <summary>
        /// Metoda vytvoří panel.
        /// </summary>
        /// <param name="ds">Datový zdroj</param>
        /// <param name="DM">DockManager aplikace</param>
        void CreatePanel(IDataSource ds, DevExpress.XtraBars.Docking.DockManager DM);
    }
}
