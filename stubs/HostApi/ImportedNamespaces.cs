// Stand-ins for host namespaces that the joint-design modules only import (their usings name them,
// nothing in them is called). Each is declared empty so that the usings compile.
namespace ASTCONTROLSLib { }
namespace DNRUtils { }
