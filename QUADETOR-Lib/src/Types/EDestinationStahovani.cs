namespace QUADETOR.Types
{
    /// <summary>
    /// Where downloaded records go.
    /// </summary>
    public enum EDestinationStahovani
    {
        File,
        DataBase,
        CallBack,
        LocalDB,
        NoDatabase,
        DataStoreFile,
        PROlan,
        ActionPerDataArchive,
        DEVICE,
        DO_PC,
        NE_SET,

        // Other names the callers use for the destinations above.
        Database = DataBase,
        Databaze = DataBase,
        ToDb = DataBase,
        ToSqlDB = DataBase,
        SQLdatabase = DataBase,
        MSSQL = DataBase,
        DOWN_SQL = DataBase,
        FILE = File,
        Files = File,
        ToFile = File,
        Soubor = File,
        TO_DIRECTORY = File,
    }
}
