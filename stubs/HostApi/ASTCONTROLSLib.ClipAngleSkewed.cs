// Stand-in for the host's controls library (ASTCONTROLSLib), which the joint-design modules import
// and call nothing in. Another assembly sees a namespace only through a public type it holds, so
// the namespace holds this empty one (partial, so that each module that imports it may declare it).
namespace ASTCONTROLSLib
{
    public static partial class ImportedNamespace { }
}
