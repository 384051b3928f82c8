/*
 * Holds the state shared by every C_IO_Item control: a logger, numeric and boolean settings,
 * decoder objects, string lists grouped by I/O kind, and a small unit-with-multiplier type. All
 * fields are static and public, so they are set once at type initialization and any later write is
 * seen by every instance.
 */
using DevExpress.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZedGraph;
using QUADETOR.Lib;
using TreeList = DevExpress.XtraTreeList.TreeList;
using TreeNode = DevExpress.XtraTreeList.Nodes.TreeListNode;
using QUADETOR.Types.MM;


namespace QUADETOR.GUILib
{
  public partial class C_IO_Item : XtraUserControl
  {
    /// <summary>
    /// One logger for the whole class, keyed to the C_IO_Item type.
    /// </summary>
    protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(C_IO_Item));

    /// <summary>
    /// These static fields are mutable, so changing one from any instance changes it for all.
    /// </summary>
    public static int COMs = 0;
    public static int isDC = 0;
    public static int RCMc = 0;
    public static int RCM2c = 0;
    public static int RCM3c = 0;
    public static int FGO = 0;
    public static bool isFGO = false;
    public static bool isFTREND = false;
    public static bool isDemand = false;
    public static bool isPEON = false;
    public static bool isPQ = false;
    public static bool isHDO = false;
    public static bool isVE = false;
    public static bool isVLNY_I = false;
    public static bool UNB = false;
    public static bool RVC = false;
    public static bool AI10V = false;
    public static bool MessageD = false;
    public static bool isGO2 = false;
    public static bool isVE3P = false;
    public static bool isMM = false;
    public static bool isLB = false;
    public static int Version = 0;
    public static decimal HW_Per = 5;
    public static decimal HW_Inc = 0.2M;
    public static int HW_I = 3;
    public static int HW_U = 3;
    public static int HW_F = 1;
    /// <summary>
    /// All four nominal values start at 100 until assigned.
    /// </summary>
    public static float Unom = 100f;
    public static float Inom = 100f;
    public static float Pnom = 100f;
    public static float Fnom = 100f;
    public static float Demand = 0;

    public static EMIdecoder decoder = new EMIdecoder();
    /// <summary>
    /// Starts null, so readers must check it before use.
    /// </summary>
    public static Conf decoderMM = null;
    public static String[] decoderMMstring = null;

    /// <summary>
    /// Each list starts empty and is shared across instances.
    /// </summary>
    public static List<string> LcO_DO = new List<string>();
    public static List<string> LcO_DI = new List<string>();
    public static List<string> LcO_AO = new List<string>();
    public static List<string> LcO_AIc = new List<string>();
    public static List<string> LcO_AI = new List<string>();
    public static List<string> LcO_LED = new List<string>();
    public static List<string> LcO_EO = new List<string>();
    public static List<string> LcO_EOo = new List<string>();
    public static List<string> LcO_TIM = new List<string>();

    /// <summary>
    /// Pairs a display name with a decimal multiplier. ToString returns only the name, so a control
    /// that lists items by ToString shows the name.
    /// </summary>
    class unitM
    {
      public decimal mul;
      public string Name;

      public unitM(string Name, decimal mul)
      {
        this.Name = Name;
        this.mul = mul;
      }

      public override string ToString()
      {
        return this.Name;
      }

      /// <summary>
      /// Gives 1 for anything that is not a unitM, null included, so multiplying leaves the value
      /// unchanged. For example, unitM("k", 1000) yields 1000, while a plain string yields 1.
      /// </summary>
      public static decimal GetMul(object obj)
      {
        if (!(obj is unitM))
        {
          return 1;
        }
        return ((unitM)obj).mul;
      }
    }
  }
}
