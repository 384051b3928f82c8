namespace ENVIS.Facade
{
    /// <summary>
    /// Archive numbers by what is stored in them. Simon is the main archive (number 0): the
    /// periodic records of SMP, SIMON and universal devices that the energy calculators read.
    /// </summary>
    public enum StorageMediumType : byte
    {
        Simon = 0
    }
}
