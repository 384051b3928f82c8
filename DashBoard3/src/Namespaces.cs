// Namespaces that files of this part name in their using lines but that hold no type of their own.
namespace QuadeTorDataContext { }
namespace QuadeTorConsts { }
