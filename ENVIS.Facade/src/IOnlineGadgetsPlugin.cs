using QUADETOR.Remoting.Message;
using QUADETOR.Communication;
using System.Windows.Forms;

namespace ENVIS.Facade
{
    /// <summary>
	/// Plugin pro gadgety
	/// </summary>
	public interface IOnlineGadgetsPlugin
	{
        /// <summary>
        /// Zpracování zprávy
        /// </summary>
        /// <param name="Mes">Zpráva <see cref="Msg"/>.</param>
        /// <param name="reply">Zda se má na zprávu odpovídat.</param>
        /// <param name="rtrn">Zda se má zpráva vracet snadošně plugin poslal</param>
        /// <returns><see cref="Msg"/> Vrací odpověď na zprávu <paramref name="Mes">Mes</paramref> jestliže je <paramref name="reply">reply</paramref> rovna TRUE.</returns>
        Msg ProcessMessage(Msg Mes, bool reply = true, bool rtrn = false);
        /// <summary>
		/// Nastavuje ačplikační vlákno
		/// </summary>
		/// <param name="mainThread">Instance vlákna.</param>
		void SetMainThread(object mainThread);
        /// <summary>
        /// Načtení konfigurace
        /// </summary>
        void Load();
        /// <summary>
        /// Uložení konfigurace
        /// </summary>
        void Save();
        /// <summary>
        /// Zapnutí
        /// </summary>
        /// <returns></returns>
        bool Start();
        /// <summary>
        /// Vypnutí
        /// </summary>
        /// <returns></returns>
        bool Stop();
        /// <summary>
        /// Smaže data spojená s daným zařízením.
        /// </summary>
        /// <param name="DevID">ID zařízení.</param>
        void RemoveByID(int DevID);
        /// <summary>
        /// Zda je gadgetsů pro dané zařízení pro zprávy povolena.
        /// </summary>
        /// <param name="DevID">ID zařízení.</param>
        /// <returns></returns>
        bool isEnabled(int DevID);
        /// <summary>
        /// Zda jsou gadgets pro dané zařízení dostupné.
        /// </summary>
        /// <param name="DevID">ID zařízení.</param>
        /// <returns></returns>
        bool Exists(int DevID);
        /// <summary>
        /// Přířazuje nové parametry k nastavením poslanými dříve.
        /// <para>Může se například stát, že se změní host:port zařízení díky presunutí do NAT modu.</para>
        /// </summary>
        /// <param name="oldDev">Původní adresa</param>
        /// <param name="newDev">Nová adresa</param>
        bool AsignToNewDevice(DeviceUrl oldDev, DeviceUrl newDev);

        /// <summary>
        /// Metoda rozhoduje jestli je načitaní a použití gadgetů v aplikaci povoleno.
        /// </summary>
        /// <returns></returns>
        bool isGadgetsSupported();

        /// <summary>
        /// Metoda vrací informaci zda se plugin má spustit jako služba.
        /// </summary>
        /// <returns></returns>
        bool isForService();
	}
}
