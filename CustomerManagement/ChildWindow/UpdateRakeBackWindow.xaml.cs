/*
 * Dialog for editing the amount and remark of one intermediary rebate charge. The constructor
 * copies the order number, money and remark from the record into the text boxes. OK refuses
 * settled records and invalid amounts, writes the edits into the record, sends it to the hotel
 * service, and closes only when the reply starts with Constants.SUCCESS.
 */
using System.Windows;
using Common;
using Common.Event;
using Model.ServiceConnect;
using Model.UserModels;
using Telerik.Windows.Controls;

namespace CustomerManagement.ChildWindow
{
    /// <summary>
    /// 修改中介返佣（未审核的返佣挂账：金额、备注）
    /// </summary>
    public partial class UpdateRakeBackWindow : RadWindow
    {
        private readonly MedRakeBackModel _model;

        public UpdateRakeBackWindow(MedRakeBackModel model)
        {
            InitializeComponent();
            _model = model;
            TxtOrder.Text = "单号：" + model._uMedRakeBack._order_no;
            // Convert.ToString formats the amount with the current culture, matching the
            // float.TryParse used when saving.
            TxtMoney.Text = System.Convert.ToString(model._uMedRakeBack._money);
            TxtRemark.Text = model._uMedRakeBack._remark;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            float money;
            // Records with _is_settle equal to 1 are already audited and cannot be edited, so this
            // check comes before anything is parsed or changed.
            if (_model._uMedRakeBack._is_settle == 1)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "已审核的返佣不能修改" });
                return;
            }
            // Zero is accepted. Negative or non-numeric input is rejected before the record is
            // touched.
            if (!float.TryParse(TxtMoney.Text, out money) || money < 0)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "请输入正确的返佣金额" });
                return;
            }
            // The passed-in record is changed in place before the service call, so the caller's
            // row holds the new values whatever the save result is.
            _model._uMedRakeBack._money = money;
            _model._uMedRakeBack._remark = TxtRemark.Text;
            string ret = HotelConnect.UpdateorAddHUnitAccount(_model._uMedRakeBack);
            // A null reply is treated as failure, the same as any reply that does not begin with
            // the success marker.
            if (ret != null && ret.StartsWith(Constants.SUCCESS))
            {
                Close();
            }
            else
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = "修改失败" });
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
