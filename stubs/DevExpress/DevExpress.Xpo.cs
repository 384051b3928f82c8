// Stand-in for DevExpress XPO (not served by any registry): objects kept in memory per session.
namespace DevExpress.Xpo
{
    public class Session { }
}
