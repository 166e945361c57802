/*
 * Holds the price-change dialog's input. It keeps the price, the pricing plan (1 manual, 0 follow
 * the plan) with IsManual as its radio-button form, and whether the last Save accepted the price.
 */
using Common.Command;
using Common.ViewModelBase;
using System.Windows.Input;

namespace CheckIn
{
    /// <summary>
    /// 改价窗口：输入的价格、房价方案（1 手工房价，0 仍按房价方案）、是否保存
    /// </summary>
    public class PriceVM : BaseViewModel
    {
        private decimal _price;
        private int _roomPricePlan = 1;

        public PriceVM(decimal price)
        {
            _price = price;
        }

        public decimal Price { get { return _price; } set { _price = value; RaisePropertyChanged("Price"); } }

        /// <summary>
        /// Also raises IsManual, so radio buttons bound to either property stay in step.
        /// </summary>
        public int RoomPricePlan { get { return _roomPricePlan; } set { _roomPricePlan = value; RaisePropertyChanged("RoomPricePlan"); RaisePropertyChanged("IsManual"); } }

        /// <summary>单选：手工房价（否则按房价方案）</summary>
        public bool IsManual { get { return RoomPricePlan == 1; } set { RoomPricePlan = value ? 1 : 0; } }

        public bool Issave { get; private set; }

        /// <summary>保存：价格不能为负；窗口据 Issave 关闭</summary>
        public bool Save()
        {
            // Zero is accepted; only a negative price fails.
            Issave = Price >= 0;
            return Issave;
        }

        public ICommand SaveCommand { get { return new RelayCommand(p => Save()); } }
    }
}
