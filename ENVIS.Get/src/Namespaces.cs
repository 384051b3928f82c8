// Namespaces that files of this part name in their using lines but that hold no type of their own.
namespace ENVIS.Communication { }
namespace QUADETOR.Communication.PPP_GSM { }
namespace QUADETOR.Structures.Meteo { }
namespace QUADETOR.Structures.Event { }
namespace QUADETOR.Lib.SSM { }
namespace ENVIS.Business.Interfaces { }
