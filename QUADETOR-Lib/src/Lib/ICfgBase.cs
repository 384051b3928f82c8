/*
 * Contract for resetting to numbered defaults and converting to and from byte arrays.
 */
namespace QUADETOR.Lib
{
    public interface ICfgBase
    {
        void SetDefault(int id = 0);

        (string name, int id)[] GetDefaultNames();
        void FromByteArray(byte[] data);
        byte[] ToByteArray();
    }
}
