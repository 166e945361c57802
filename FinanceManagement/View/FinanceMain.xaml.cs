/*
 * Code-behind for the financial overview screen. The constructor creates the view model, makes it
 * the binding context and registers for string messages on the default MVVM Light messenger. When
 * the message "LoadData" arrives, the handler copies figures from the view model's HBusinessData
 * into named data points, rounded to two decimals. It then fills two point collections with their
 * labels and sets the occupancy split.
 */
namespace FinanceManagement.View
{
    /// <summary>
    /// 财务概览界面逻辑
    /// </summary>
    public partial class FinanceMain
    {
        private ViewModel.FinanceMainVm _finMainVM;

        public FinanceMain()
        {
            InitializeComponent();
            _finMainVM = new ViewModel.FinanceMainVm();
            this.DataContext = _finMainVM;
            // Registration comes after DataContext is set, so by the time LoadData can run, the
            // view model already exists. Every other string sent on the default messenger also
            // reaches the handler and is ignored.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<string>(this, LoadData);
        }

        private void LoadData(string obj)
        {
            if (obj == "LoadData" && _finMainVM!=null)
            {
                commodity.Value = System.Math.Round(_finMainVM.HBusinessData.CommodityRecharge,2);
                roomPrice.Value = System.Math.Round(_finMainVM.HBusinessData.RoomRecharge,2);
                receivableBack.Value = System.Math.Round(_finMainVM.HBusinessData.ReceivableBack,2);
                // The outstanding receivable is transfers minus collections, for example 500 − 320
                // = 180. By default, Math.Round with two digits rounds halves to the nearest even
                // digit.
                residue.Value = System.Math.Round(_finMainVM.HBusinessData.TransferReceivable - _finMainVM.HBusinessData.ReceivableBack,2);
                var commodityStr = "商品" + commodity.Value + "元";
                var roomPriceStr = "房费" + roomPrice.Value + "元";
                var receivableBackStr = "应收收回" + receivableBack.Value + "元";
                var residueStr = "应收剩余" + residue.Value + "元";
                // When both values are zero, the collection is emptied rather than left holding
                // two zero points. The Contains checks then re-add the points on the next non-zero
                // load and stop repeated messages from adding the same point twice.
                if (commodity.Value == 0 && roomPrice.Value == 0)
                    BusinessProfile.DataPoints.Clear();
                else
                {
                    if (!BusinessProfile.DataPoints.Contains(commodity))
                        BusinessProfile.DataPoints.Add(commodity);
                    if (!BusinessProfile.DataPoints.Contains(roomPrice))
                        BusinessProfile.DataPoints.Add(roomPrice);
                    commodity.Label = commodityStr;
                    roomPrice.Label = roomPriceStr;
                }
                if (receivableBack.Value == 0 && residue.Value == 0)
                    ReceivableAcc.DataPoints.Clear();
                else
                {
                    if (!ReceivableAcc.DataPoints.Contains(receivableBack))
                        ReceivableAcc.DataPoints.Add(receivableBack);
                    if (!ReceivableAcc.DataPoints.Contains(residue))
                        ReceivableAcc.DataPoints.Add(residue);
                    receivableBack.Label = receivableBackStr;
                    residue.Label = residueStr;
                }
                aRentRate.Value = System.Math.Round(_finMainVM.HBusinessData.ARentRate * 100, 2);//使用房出租率
                // The rate is scaled to a percentage and the remainder fills up to 100. For
                // example, 0.8567 gives 85.67, leaving about 14.33.
                UnARentRate.Value = 100 - aRentRate.Value;
            }
        }
    }
}
