// Stand-in for Telerik UI for WPF charts (not served), written from the project's callers:
// the chart types join the Telerik XAML namespace the views use.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.ChartView")]
