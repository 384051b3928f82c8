// Files of this part write device structures as `SMP.X` beside `using QUADETOR.Structures;`, which imports no nested namespace.
global using SMP = QUADETOR.Structures.SMP;
// Namespaces that files of this part name in their using lines but that hold no type of their own.
namespace QuadetorModels { }
namespace CalcSIMON { }
namespace ArchiveSIMON { }
namespace RwMath { }
namespace MeasLib { }
namespace DA_Classes { }
namespace Crypt703 { }
namespace ALBEVO.Extensions { }
namespace ENVIS.Model.Properties { }
namespace ENVIS.Model.Interfaces { }
namespace ENVIS.Model.TreeListArgs { }  // DashboardForm (DashBoard) imports it; its event-args types are DevExpress.XtraTreeList's
namespace QUADETOR.Xml { }
namespace QUADETOR.Securety { }
namespace QUADETOR.GraphExp { }
namespace QUADETOR.ENVProgramm.DataEngine3.Report { }
namespace QUADETOR.ENVProgramm.DataEngine.RPC { }
namespace QUADETOR.DataAcquisition.ONNET.Model.Archive { }
namespace QUADETOR.Controls.Graph { }
namespace QUADETOR.DPA { }
namespace QUADETOR.DataAccess { }
namespace QUADETOR.DataSets { }
namespace QUADETOR.Common { }
namespace QUADETOR.Files { }
namespace QUADETOR.Reflection { }
namespace QUADETOR.PackBuilder { }
namespace QUADETOR.Lib.Rpt { }
namespace QUADETOR.Lib.Server { }
namespace QUADETOR.Lib.Server.SQL { }
namespace QUADETOR.Utils { }
namespace QUADETOR.Lib.Err { }
namespace QUADETOR.Lib.Communication.Remoting { }
namespace QUADETOR.Structures.Osiris { }
namespace QUADETOR.ModelFramework { }
namespace QUADETOR.Structures.DeviceDB { }
namespace QUADETOR.Structures.DeviceConfig { }
namespace QUADETOR.Structures.SMP_XML.Archive { }
namespace QUADETOR.Structures.SMC { }
namespace QUADETOR.Structures.SMYZ2 { }
namespace QUADETOR.Security { }
namespace QUADETOR.Serialization { }
