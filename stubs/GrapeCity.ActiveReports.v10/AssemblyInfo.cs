// Stand-in for ActiveReports 10 (not served): lets the stand-in WPF viewer run documents.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("GrapeCity.ActiveReports.Viewer.Wpf.v10")]
