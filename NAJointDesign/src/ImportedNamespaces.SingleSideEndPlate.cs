// Host namespaces SingleSideEndPlateDesign.cs only imports (nothing in them is called). An empty
// namespace of the host stand-in is not carried into its assembly's metadata, so they are declared
// here, where the usings need them.
namespace DSCROOTSCOMLib { }
namespace DNRUtils { }
namespace ASTCONTROLSLib { }
