/*
 * Creates the report center view and binds it to a ReportCenterVM built from the Unity container
 * and Prism region manager passed to the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Reception.ViewModel;

// ReSharper disable once CheckNamespace
namespace Reception.Bussiness
{
    public partial class ReportCenter : UserControl
    {

       

        public ReportCenter(IUnityContainer container, IRegionManager regionManager)
        {
            InitializeComponent();
            DataContext = new ReportCenterVM(container, regionManager);
        }
    }
}
