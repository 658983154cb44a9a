// Stand-in for a host namespace SpliceJointDesign.cs only imports (nothing in it is called). An empty
// namespace exists for a using only in the assembly that declares it, so it is declared here and not
// in stubs/HostApi, whose empty namespaces a referencing assembly does not see.
namespace SystemModule { }
