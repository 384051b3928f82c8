// Namespaces that files of this part name in their using lines but that hold no type of their own.
// Those that other assemblies name too hold an internal marker class, since an empty namespace is
// not seen from another assembly.
namespace QUADETOR.Utils { internal class NamespaceMarker { } }
namespace QUADETOR.Utils.Metadata { }
namespace QUADETOR.Messages { }
namespace QUADETOR.IO { internal class NamespaceMarker { } }
namespace QUADETOR.Extensions { internal class NamespaceMarker { } }
namespace QUADETOR.Eos { }
namespace QUADETOR.Diagnostic { }
namespace QUADETOR.Devices { }
namespace QUADETOR.DataAccess { internal class NamespaceMarker { } }
namespace QUADETOR.Constants { }
namespace QUADETOR.Calibrators { }
namespace QUADETOR.COMM { }
namespace QUADETOR.Communication.connectionPool { }
namespace QUADETOR.Communication.channels { }
namespace QUADETOR.Structures.ZEPJ { }
namespace QUADETOR.Structures.NodeDelegates { }
namespace QUADETOR.Structures.Hardware { }
namespace QUADETOR.Structures.DT { }
namespace QUADETOR.Lib.Components { internal class NamespaceMarker { } }
namespace QUADETOR.Lib.DT.Structures { internal class NamespaceMarker { } }
namespace QUADETOR.Lib.SMP { internal class NamespaceMarker { } }
namespace Lib.Functions { }
namespace Lib.Functions.FromDevice { }
namespace Lib.Dt.Enums { }
namespace Lib.Communication { }
// Namespaces only the parts above name in their using lines.
namespace QUADETOR.Types.Stat { internal class NamespaceMarker { } }
namespace QUADETOR.Types.DataNodes { internal class NamespaceMarker { } }
namespace QUADETOR.Structures.PQP { internal class NamespaceMarker { } }
namespace QUADETOR.Structures.MaxMin { internal class NamespaceMarker { } }
namespace QUADETOR.Structures.DEVICES { internal class NamespaceMarker { } }
namespace QUADETOR.Structures.SMP.LORAWAN { internal class NamespaceMarker { } }
namespace QUADETOR.Stat { internal class NamespaceMarker { } }
namespace QUADETOR.Slave.DAL { internal class NamespaceMarker { } }
namespace QUADETOR.Misc { internal class NamespaceMarker { } }
namespace QUADETOR.Library { internal class NamespaceMarker { } }
namespace QUADETOR.Lib.Retis { internal class NamespaceMarker { } }
namespace QUADETOR.Lib.Networking { internal class NamespaceMarker { } }
namespace QUADETOR.Lib.CalibrationService { internal class NamespaceMarker { } }
namespace QUADETOR.KOP1 { internal class NamespaceMarker { } }
namespace QUADETOR.Exceptions { internal class NamespaceMarker { } }
namespace QUADETOR.DATABLOCS { internal class NamespaceMarker { } }
namespace QUADETOR.CommunicationManagement { internal class NamespaceMarker { } }
namespace QUADETOR.Communication.DenverPort { internal class NamespaceMarker { } }
namespace QUADETOR.Utilities { internal class NamespaceMarker { } }
namespace QUADETOR_Lib { internal class NamespaceMarker { } }
namespace schneider_conf { internal class NamespaceMarker { } }
namespace QUADETOR.Security { internal class NamespaceMarker { } }
// A class only named in a `using static` line (QUADETOR.GUILib TT/ActDataChooserForm.cs); nothing in it is called.
namespace QUADETOR.Lib { public static class UniDataCharts { } }
