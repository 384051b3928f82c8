using System;
using System.Collections.Generic;
using System.IO;
using QUADETOR.Structures.SMP;
using QUADETOR.Lib;
using System.ComponentModel;
using QUADETOR.Types;
using QUADETOR.Structures;
using DevExpress.Xpo;
using ENVIS.Model;
using QUADETOR.Communication;

namespace ENVIS.Facade
{
    /// <summary>
    /// Rozhraní datového zdroje
    /// </summary>
    public interface IDataSource
    {
        /// <summary>
        /// Vytvoření nového (pod)sezení pro operace. Sezení musí zůstat v živu i když se u něj volá IDisposable.Dispose. Uvolní se až zavření datového zdroje.
        /// </summary>
        /// <returns></returns>
        IDisposable NewSession();
        /// <summary>
        /// TRUE jestliže není uložena změna
        /// </summary>
        bool UnsavedChanges { get; }
        /// <summary>
        /// Název souboru aktuálního datového zdroje
        /// </summary>
        string FileName { get; }
        /// <summary>
        /// Sezení je platné po celou dobu dokud neproběhne Close.
        /// </summary>
        IDisposable DefaultSession { get; }
        /// <summary>
        /// Chybová hláška při inicializaci.
        /// </summary>
        string ErrorMsg { get; }
        /// <summary>
        /// Varování při inicializaci
        /// </summary>
        string WarningMsg { get; }
        /// <summary>
        /// Inicializace datového zdroje
        /// </summary>
        /// <returns>TRUE jestliže je vše v pořádku</returns>
        bool Init(BackgroundWorker bw);
        /// <summary>
        /// Inicializace datového zdroje
        /// </summary>
        /// <returns>TRUE jestliže je vše v pořádku</returns>
        bool Init(BackgroundWorker bw, Guid envisUser, string eUser, string ePsw);
        /// <summary>
        /// Uzavření datového zdroje
        /// </summary>
        void Close();
        /// <summary>
        /// Vrátí data zadaného začátku a délky z archívu, módu a jména daného objektu.
        /// Před touto metodou je potřeba zavolat.<br/>
        /// QuadetorLib.AddMIN = range.Start.ToBinary();<br/>
        /// QuadetorLib.AddMAX = range.End.ToBinary();<br/>
        /// Pokud je require = true data jsou načtena v rozsahu.<br/>
        /// </summary>
        /// <param name="record">Záznam.</param>
        /// <param name="archive">Archív.</param>
        /// <param name="Preview">Způsob adresování.</param>
        /// <param name="range">Rozsah dat</param>
        /// <param name="MaxRows">Maximální počet načítaných záznamů</param>
        /// <param name="session">Správce přístupu do databáze</param>
        /// <param name="Last">TRUE jestliže se hledají okolní záznamy před a za</param>
        /// <param name="AdjustRange">TRUE jestliže se ignoruje parametr range a hledají se ve vzorkovacím archivu vzorky dle IJ</param>
        /// <returns></returns>
        XPBaseCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, int MaxRows, object session, bool Preview, bool Last = false, bool AdjustRange = false);
        /// <summary>
        /// Vrací data: asociuje něco se záznamem modu.
        /// </summary>
        /// <param name="record">Identifikace modu.</param>
        /// <param name="archive">Identifikace aechivu.</param>
        /// <param name="range">Žádaný rozsah dat.</param>
        /// <param name="session">Správce sezení na stranu datového zdroje</param>
        /// <returns>Kolekce dávek dat.</returns>
        RowCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, object session, int MaxRows, bool Preview, bool Last = false, bool AdjustRange = false);
        /// <summary>
        /// Vrací kořenové objekty
        /// </summary>
        /// <returns>Kolekce objektů v kořenu.</returns>
        SmpObjectDB[] GetObjects();
        /// <summary>
        /// Vrací podkloze objektu
        /// </summary>
        /// <param name="parent">Kořen.</param>
        /// <returns>Kolekce objektů v kořenu.</returns>
        SmpObjectDB[] GetObjects(SmpObjectDB parent);
        /// <summary>
        /// Vrací identifikace měřicího místa
        /// </summary>
        /// <param name="objekt">Objekt kde umístit místo.</param>
        /// <returns>Kolekce identifikací.</returns>
        SmpIdentifyDB[] GetIdents(SmpObjectDB objekt);
        /// <summary>
        /// Vrací záznamy objektu
        /// </summary>
        /// <param name="objekt">Objekt kde se vybírají záznamy.</param>
        /// <returns>Kolekce záznamů</returns>
        SmpMeasNameDB[] GetRecords(SmpObjectDB objekt);
        /// <summary>
        /// Vrací záznamy měřicího místa
        /// </summary>
        /// <param name="ident">Identifikace místa.</param>
        /// <returns>Kolekce</returns>
        SmpMeasNameDB[] GetRecords(SmpIdentifyDB ident);
        /// <summary>
        /// Vrací záznamy objektu na daném rozsahu a archivu
        /// </summary>
        /// <param name="objekt">Objekt.</param>
        /// <param name="arch">Archív.</param>
        /// <param name="range">Ročsah.</param>
        /// <returns>Pole záznamů</returns>
        SmpMeasNameDB[] GetRecords(SmpObjectDB objekt, ArchDescriptionDB arch, DateRange range);
        /// <summary>
        /// Vrací počet dat v rozsahu a archivu daného objektu.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="archive"></param>
        /// <returns></returns>
        int GetRowsCount(IInstrumentList obj, ArchDescriptionDB archive);
        /// <summary>
        /// Vrátí rozsah dat daného objektu v archívu
        /// </summary>
        /// <param name="obj">Zkoumaný objekt</param>
        /// <param name="archive">Archiv k rozsahu dat</param>
        /// <param name="session">Sezení pro získávání dat</param>
        /// <returns>Rozsah dat dle archívu pro daný objekt</returns>
        DateRange GetDateRange(IInstrumentList obj, ArchDescriptionDB archive, object session);
        /// <summary>
        /// Vrací počet objektů.
        /// </summary>
        /// <returns>Počet objektů.</returns>
        int GetObjectsCount();
        /// <summary>
        /// Vrací počet měřících míst.
        /// </summary>
        /// <returns>Počet měřících míst.</returns>
        int GetIdentsCount();
        /// <summary>
        /// Vrací počet záznamů modů.
        /// </summary>
        /// <returns>Počet záznamů.</returns>
        int GetRecordsCount();
        /// <summary>
        /// Vrací informace o archívu ve vztahu k objektu
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="arch"></param>
        /// <returns></returns>
        ArchiveInfo GetArchiveInfoByDeviceClass(IInstrumentList obj, ArchDescriptionDB arch);
        /// <summary>
        /// Vrátí souhrn dat záznamu objektu podle požadavků.
        /// </summary>
        /// <param name="record">Záznam.</param>
        /// <param name="archive">Archív.</param>
        /// <param name="Descending">Směr hledání.</param>
        /// <param name="time">Okamžik pro vyhledání.</param>
        /// <param name="Preview">Způsob adresování.</param>
        /// <param name="session">Sezení pro získávání dat.</param>
        /// <returns>Souhrn hledání.</returns>
        QuadetorStructure FindRow(SmpMeasNameDB record, ArchDescriptionDB archive, bool Descending, DateTime time, bool Preview, object session);
        /// <summary>
        /// Zda existuje několik NOW nebo ST archivů protože je potřeba uživatele požádat o přesunutí dříve nahraných archívů.
        /// </summary>
        /// <param name="obj">Objekt jehož data je třeba zjistit.</param>
        /// <param name="archive">Archív.</param>
        /// <param name="range">Rozsah v němž se hledají data</param>
        /// <returns>TRUE jestliže je jednodušše odstranit archív v daném rozsahu dat.</returns>
        bool ExistSomeArchives(IInstrumentList obj, ArchDescriptionDB archive, DateRange range);
        /// <summary>
        /// Vrací kolekci Konfigurací stacku pro record
        /// </summary>
        /// <param name="record">Konfigurační záznam.</param>
        /// <returns>Pole Konfigurací.</returns>
        SmpArcConfigDB[] GetAllArcConfigs(SmpMeasNameDB record);

        /// <summary>
        /// Odstranění archívu asynchroně
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="arch"></param>
        /// <param name="devClass">Identifikace třídy zařízení</param>
        /// <param name="callbackInstance">IAsyncTaskFinishedCallback implementovaný v nadřazeném formuláři</param>
        /// <returns></returns>
        IQuadetorAsyncResult RemoveArchive(IInstrumentList obj, ArchDescriptionDB arch, CIdentification devClass, IAsyncTaskFinishedCallback callbackInstance);
        /// <summary>
        /// Odstranění archívu asynchroně
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="callbackInstance">IAsyncTaskFinishedCallback implementovaný v nadřazeném formuláři</param>
        /// <returns></returns>
        IQuadetorAsyncResult RemoveObjectByDate(IInstrumentList obj, DateRange range, IAsyncTaskFinishedCallback callbackInstance);
        bool Import(string fileName, SmpNotebook notebook, bool UG);
        /// <summary>
        /// Vrátí konfigurace stacku
        /// </summary>
        /// <param name="record">Konfigurační záznam.</param>
        /// <param name="archive">Archív.</param>
        /// <param name="range">Rozsah v němž se konfigurace nachází.</param>
        /// <param name="session">Sezení pro získávání dat.</param>
        /// <returns>Pole konfigurací</returns>
        QuadetorStructure[] GetConfigs(SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, object session);

        /// <summary>
        /// Dodatečné uložení zařízení kdyby bylo v poli neznámé.
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        bool AddInstrumentProfile(InstrumentProfile ip, out string argument);
        /// <summary>
        /// Vrátí pole no(o)rem
        /// </summary>
        /// <returns></returns>
        InstrumentProfile[] GetInstrumentProfiles();
        /// <summary>
        /// Returns the stored graph settings known to this data source, matching what SaveGraph
        /// stores and RemoveGraph deletes. Treat the returned array as a snapshot: after SaveGraph
        /// or RemoveGraph the list should be read again rather than edited in place, since the
        /// contract does not say whether the array is shared with the source. An empty array means
        /// no graph settings are stored; callers should not expect null for that case unless a
        /// given implementation documents it. The order of entries is not defined by this
        /// interface, so sort by whatever key the caller needs instead of relying on insertion
        /// order. Because graph settings live in the data source, they follow its lifetime: after
        /// Close the returned objects should no longer be passed back to SaveGraph or RemoveGraph.
        /// Each GrafInfo here is the same type that SaveGraph accepts, so a round trip of read,
        /// change and save is the expected way to update one entry, and a removed entry must not be
        /// saved again unless it is meant to be recreated.
        /// </summary>
        GrafInfo[] GetGraphs();
        /// <summary>
        /// Uloží nastavení grafu.
        /// </summary>
        /// <param name="grInfo"></param>
        /// <returns></returns>
        bool SaveGraph(GrafInfo grInfo);
        /// <summary>
        /// Smaže nastavení grafu.
        /// </summary>
        /// <param name="grInfo"></param>
        /// <returns></returns>
        void RemoveGraph(GrafInfo grInfo);

        /// <summary>Může se provést uložení pod jiným jménem.</summary>
        bool CanSave { get; }
        /// <summary>Může se provést obnovení ze zálohy.</summary>
        bool CanRestore { get; }
        /// <summary>Může se vytvořit záloha.</summary>
        bool CanBackUp { get; }
        /// <summary>Uložení pod jiným jménem souboru.</summary>
        /// <param name="file">Nový soubor.</param>
        /// <param name="bw">BackgroundWorker pro plně asynchronní běh.</param>
        /// <returns></returns>
        bool SaveToFile(string file, BackgroundWorker bw);
        /// <summary>Obnovení ze zálohy.</summary>
        /// <param name="file">Soubor se zálohou.</param>
        /// <param name="newName">Název nového souboru.</param>
        /// <param name="callbackInstance">IAsyncTaskFinishedCallback implementovaný v nadřazeném formuláři</param>
        /// <returns></returns>
        IQuadetorAsyncResult Restore(string file, string newName, IAsyncTaskFinishedCallback callbackInstance);
        /// <summary>Provedení zálohy.</summary>
        /// <param name="file">Soubor zálohy.</param>
        /// <param name="callbackInstance">IAsyncTaskFinishedCallback implementovaný v nadřazeném formuláři</param>
        /// <returns></returns>
        IQuadetorAsyncResult BackUp(string file, IAsyncTaskFinishedCallback callbackInstance);
        /// <summary>Informace o zdroji ve formě textu.</summary>
        /// <param name="BackUpWarning">Zda se má provést upozornění na zálohu.</param>
        /// <returns>Text.</returns>
        string GetInfo(int BackUpWarning);
        /// <summary>Uzavírající zpráva.</summary>
        /// <returns>Text.</returns>
        string TxtClose { get; }
        /// <summary>Obsah zdroje.</summary>
        /// <returns>Text.</returns>
        string TxtContent { get; }
        /// <summary>
        /// Správce úložiště dokumentů (settings)
        /// </summary>
        UniDataStore DataStore { get; }
        /// <summary>
        /// Nastaví příznak neuložené změny pro data souboru nastavení
        /// </summary>
        void SetUnsavedChange();
        /// <summary>
        /// Vrátí mod dle ID
        /// </summary>
        /// <param name="ID">Identifikátor</param>
        /// <param name="session">Sezení pro získávání dat.</param>
        /// <returns></returns>
        SmpMeasNameDB GetRecordByID(int ID, object session);
        /// <summary>
        /// Vrátí identifikaci měřícího bodu
        /// </summary>
        /// <param name="objekt"></param>
        /// <param name="ident"></param>
        /// <param name="record"></param>
        /// <param name="session">Sezení pro získávání dat.</param>
        /// <returns></returns>
        SmpMeasNameDB GetRecordByPath(string[] objekt, SmpIdentify ident, string record, object session);

        /// <summary>
        /// Uloží zadaný stav v modu Setting
        /// </summary>
        /// <param name="status"></param>
        void SaveSetting<T>(T status, object session) where T : SettingBase;
        /// <summary>
        /// Naplní zadaný status z modu Setting
        /// </summary>
        /// <param name="Name">Název objektu, které se dají.</param>
        T LoadSetting<T>(string Name, object session = null) where T : SettingBase;
        /// <summary>
        /// Naplní zadaný status z modu Setting
        /// </summary>
        /// <param name="Name">Název objektu, které se dají.</param>
        List<T> LoadSettingsNewer<T>(string Name, DateTime Newer, object session = null) where T : SettingBase;
        /// <summary>
        /// Naplní zadaný status z modu Setting
        /// </summary>
        /// <param name="Name">Název objektu, které se dají.</param>
        /// <param name="Modified">Čas modifikace souboru na straně datového zdroje</param>
        /// <param name="Lock">True jestliže se zamyká soubor.</param>
        Stream LoadSetting<T>(string Name, out DateTime Modified, bool Lock = false, object session = null) where T : SettingBase;
        /// <summary>
        /// Vrátí proud pro zápis položky nastavení.
        /// </summary>
        /// <param name="Name">Název místěnky na straně datového zdroje pod kterou se položka uloží.</param>
        /// <param name="GetModified">Volitelné převzetí času modifikace</param>
        Stream SaveSetting<T>(string Name, Action<DateTime> GetModified = null, object session = null) where T : SettingBase;
        /// <summary>
        /// Odstraní z modu Setting zadaný objekt
        /// </summary>
        /// <param name="Name">Název položky na straně datového zdroje kterou je třeba odstranit.</param>
        int RemoveSetting<T>(string Name, object session = null) where T : SettingBase;
        /// <summary>
        /// Určí modifikační čas filu
        /// </summary>
        /// <param name="Name">Název položky.</param>
        /// <param name="Lock">Zda se mají data zamknout</param>
        DateTime GetModifiedTimeSetting<T>(string Name, bool Lock = false, object session = null) where T : SettingBase;
        /// <summary>
        /// Vrací dobu poslední modifikace dokumentu v rámci daného paralelního session
        /// </summary>
        /// <param name="where">Identifikace projektu (souboru ve kterém se dokument nachází)</param>
        /// <param name="Lock">Příznak locku</param>
        /// <param name="session">Párování do existující session</param>
        /// <returns></returns>
        DateTime GetLastModifiedTimeSetting(Where[] where, bool Lock, object session);
    }
}
