/*
 * Backs a dialog for adding a chosen goods item with a custom quantity, price and memo. The
 * constructor resets those custom fields on the item it is given. OkClick then checks warehouse
 * stock against the requested quantity before the caller goes on, and StoreList keeps the stock
 * rows from that check.
 */
using System;
using Common.ViewModelBase;
using Model.UserModels;
using Common.Event;
using Model;
using Model.ServiceConnect;
using System.Collections.ObjectModel;
using Model.WWarehouseService;

namespace Reception.ViewModel
{
    public class CustomGoodsVm : BaseViewModel
    {
        GoodsStoreClient _selectGoods;
        /// <summary>
        /// 构造函数
        /// </summary>
        public CustomGoodsVm(GoodsStoreClient selectgoods)
        {
            // The item is a reference type, so the resets below also change the caller's object.
            SelectGoods = selectgoods;
            SelectGoods.CustomMemo = "";
            SelectGoods.CustomNum = 1;
            // The custom price starts at _mini_price, or at 0 when that is null.
            SelectGoods.CustomPrice = Convert.ToDecimal(selectgoods._mini_price ?? 0);
        }
        /// <summary>
        /// 确认按钮
        /// </summary>
        /// <returns></returns>
        public bool OkClick()
        {
            StoreList.Clear();
            StoreList = new ObservableCollection<GoodsStoreClient>();
            // Stock is queried for this goods code in the item's own warehouse, with _mini_sale
            // sent as 1.
            TWGoodsStore goodsstore = new TWGoodsStore()
            {
                _goods_code = SelectGoods._goods_code,
                _mini_sale = 1,
                _warehouse_code = SelectGoods._warehouse_Code
            };
            try
            {
                StoreList = WareHouseConnect.QueryWGoodsStore(goodsstore);
                if (StoreList != null && StoreList.Count > 0)
                {
                    // Only the first returned row is checked. For example, stock 2, quantity 3 and
                    // _sale_byzero 0 returns false, while any other _sale_byzero value lets the
                    // quantity pass.
                    if (StoreList[0].GoodsStoreNum < SelectGoods.CustomNum && StoreList[0]._sale_byzero == 0)
                    {
                        CustomShowMessage.ShowMessage(null, new EventHandlerArgs() { Message = "库存不足!" });
                        return false;  
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed query is only written to the console, and the method still returns
                // true, as it does for a null or empty result.
                Console.WriteLine(ex.Message);
            }
            return true;
        }



        public GoodsStoreClient SelectGoods 
        {
            get { return _selectGoods ?? (_selectGoods = new GoodsStoreClient()); }
            set 
            {
                _selectGoods = value;
                RaisePropertyChanged("SelectGoods");
            }
        }
        ObservableCollection<GoodsStoreClient> _storeList;

        public ObservableCollection<GoodsStoreClient> StoreList
        {
            get { return _storeList ?? (_storeList = new ObservableCollection<GoodsStoreClient>()); }
            set 
            {
                _storeList = value;
                RaisePropertyChanged("StoreList");
            }
        }
    }
}
