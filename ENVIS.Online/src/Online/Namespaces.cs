// Namespaces that files of this part name in their using lines but that hold no type of their own
// (an empty namespace of another assembly is not visible here, so they are declared in this one).
namespace ENVIS.Online.Backup { }
namespace ENVIS.Online.Export { }
namespace ENVIS.Online.ProcessMessages { }
namespace ENVIS.Online.Timers { }
namespace ENVIS.Model.Base { }
namespace ENVIS.Model.DB { }
namespace ENVIS.Business.ProcessBll { }
namespace QUADETOR.File.Compress { }
namespace QUADETOR.Lib.Mail { }
namespace QUADETOR.Services { }
namespace QUADETOR.Communication.Serial { }
namespace QUADETOR.Structures.SMS { }
namespace QUADETOR.Structures.SMMmemory { }
namespace QUADETOR.Remoting.Remoting { }
namespace QUADETOR.Remoting.Object { }
namespace QUADETOR.Remoting.BinPackBrutes { }
namespace QUADETOR.Types.Mem { }
