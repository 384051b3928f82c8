/*
 * Names the two geographic axes a coordinate value can belong to.
 */
namespace QUADETOR.Remoting.Structures
{
    public enum CoordinateType
    {
        latitude,
        longitude,
    }
}
