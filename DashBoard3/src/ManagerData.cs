using QuadeTorDataContext;
using QuadeTorConsts;

namespace DashBoard3 {
  /// <summary>
  /// Manager data are for sharing data across app 
  /// </summary>
  public class ManagerData {
    /// <summary>
    /// Starts empty rather than null, so readers can enumerate it before any device is selected.
    /// </summary>
    public System.Collections.Generic.List<Device> FocusedD = new System.Collections.Generic.List<Device>();
  }
}
