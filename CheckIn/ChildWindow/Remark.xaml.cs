/*
 * Remark editing dialog: the constructor binds a RemarkMV seeded with the given text, and the
 * caller reads Cancel and Txtremark after the dialog closes. Save sets Cancel to false; the close
 * button, or any other way of closing, leaves Cancel true, its initial value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Common.Control;
using Telerik.Windows.Controls;
using Common.ViewModelBase;
using Model;
namespace CheckIn.ChildWindow
{
    public partial class Remark : RadWindow
    {
        RemarkMV remarkmv;
        public Remark(string txtremark)
        {
            InitializeComponent();
            remarkmv = new RemarkMV();
            this.DataContext = remarkmv;
            remarkmv.Txtremark = txtremark;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            remarkmv.Cancel = true;
            this.Close();
        }

        private void Btn_Save_Click(object sender, RoutedEventArgs e)
        {           
            remarkmv.Cancel = false;
            this.Close();
        }
    }
    public class RemarkMV : BaseViewModel
    {
        private string txtremark;
        public bool Cancel { get { return _cancel; } set { _cancel = value; RaisePropertyChanged("Cancel"); } }
        private bool _cancel = true;
        /// <summary>
        /// 备注信息
        /// </summary>
        public string Txtremark { get { if (txtremark == null) { txtremark = ""; } return txtremark; } set { txtremark = value; RaisePropertyChanged("Txtremark"); } }
    }
   
}
