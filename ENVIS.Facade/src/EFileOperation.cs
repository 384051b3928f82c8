namespace ENVIS.Facade
{
    /// <summary>
    /// Operace s existujícímí soubory
    /// </summary>
    public enum EFileOperation : byte
    {
        /// <summary>
        /// Jen se ptá. Ostatní jsou skutečné možnosti
        /// </summary>
        None = 0,
        /// <summary>
        /// S novým názvem
        /// </summary>
        Rename,
        /// <summary>
        /// S přepsáním existujícího.
        /// </summary>
        Overwrite,
        /// <summary>
        /// Zrušení operace.
        /// </summary>
        Cancel
    };
}
