/*
 * Holds one status record as text and time values plus two state codes, with a tree list node and
 * other objects that callers attach; GetPole packs seven of the values into an array in fixed
 * order.
 */
using System;

using DevExpress.XtraTreeList.Nodes;

namespace DashBoard3 {
  public class Status {
    public string cAction { get; set; }
    public string cType { get; set; }
    public string cState { get; set; }
    public DateTime cStart { get; set; }
    public DateTime cStop { get; set; }
    public string cDeviceType { get; set; }
    public string cDescription { get; set; }
    public string cProgress { get; set; }
    
    public enum EState { None, OK, Err, Stop, Info, Work }

    public EState eType = EState.None;
    public EState eState = EState.None;

    public bool stop = false;

    public TreeListNode tln;

    public DManager dm;

    public Locator loc;
    
    /// <summary>
    /// cProgress, stop, tln, dm and loc keep their defaults here.
    /// </summary>
    public Status(string cAction, string cType, EState eType, string cState, EState eState, DateTime cStart,
                  DateTime cStop, string cDeviceType, string cDescription) {
      this.cAction = cAction;
      this.cType = cType;
      this.cState = cState;
      this.cStart = cStart;
      this.cStop = cStop;
      this.cDeviceType = cDeviceType;
      this.cDescription = cDescription;
      this.eType= eType;
      this.eState= eState;
    }

    /// <summary>
    /// eType, eState and cProgress are not included.
    /// </summary>
    public object[] GetPole() { return new object[] { cAction, cType, cState, cStart, cStop, cDeviceType, cDescription}; }
  }
}
