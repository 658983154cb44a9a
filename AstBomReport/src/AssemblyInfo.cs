// The host example prints where the report wrote its processed XML, BomUtils.GetProcessXMLFullPath.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("HostExample")]
