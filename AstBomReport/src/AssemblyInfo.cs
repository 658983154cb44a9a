// The host example does the host's part of AsAccess.CreateBomAs until AsAccess builds, which
// includes removing the stale processed XML at BomUtils.GetProcessXMLFullPath.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("HostExample")]
