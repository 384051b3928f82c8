// Namespaces that files of this part name in their using lines but that hold no type of their own
// (an empty namespace of another assembly is not visible here, so they are declared in this one).
namespace ENVIS.Model.Interfaces { }
namespace QUADETOR.Controls { }
