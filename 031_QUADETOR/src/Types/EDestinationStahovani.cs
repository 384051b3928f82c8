namespace QUADETOR.Types
{
    /// <summary>
    /// Where downloaded records go.
    /// </summary>
    public enum EDestinationStahovani
    {
        File,
        DataBase,
        Database,
        CallBack,
    }
}
