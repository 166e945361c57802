/*
 * Wraps calls to the warehouse service and the hotel service, and turns the results into
 * observable collections for the client. Every call goes through the Ware or Hotel helper, which
 * passes a service name and a lambda to ServiceChannel.Call. Search methods that take a flag fill
 * in an enabled-only filter on the caller's query object before the call. Some calls return typed
 * arrays, and others return dictionary rows that Rows maps onto client models. The transfer-order
 * and role methods then add display data on the client: warehouse titles and check marks.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Model.HotelService;
using Model.ServiceConnect;
using Model.WWarehouseService;

namespace Model
{
    /// <summary>
    /// 仓库服务（WWarehouseService）及权限、银行账户（HotelService）的组合调用。
    /// flag "1"：只取启用的（仓库 _stop = 0，供应商、商品 _stop = 1，银行账户 _state = 1），"0"：全部
    /// </summary>
    public static partial class WareHouseConnect
    {
        /// <summary>
        /// Only this exact flag value adds the enabled-only filter. "0", null or any other value
        /// leaves the query as given.
        /// </summary>
        private const string InUse = "1";

        /// <summary>
        /// Runs the call against the "WWarehouseService" endpoint through ServiceChannel.Call and
        /// returns its result unchanged.
        /// </summary>
        private static TResult Ware<TChannel, TResult>(System.Func<TChannel, TResult> call)
        {
            return ServiceChannel.Call<TChannel, TResult>("WWarehouseService", call);
        }

        /// <summary>
        /// Same as Ware, but for the "HotelService" endpoint. The bank account and role permission
        /// calls go through it.
        /// </summary>
        private static TResult Hotel<TChannel, TResult>(System.Func<TChannel, TResult> call)
        {
            return ServiceChannel.Call<TChannel, TResult>("HotelService", call);
        }

        public static ObservableCollection<TWWarehouse> SearchWWarehouse(TWWarehouse warehouse, string flag)
        {
            // The default is written only when the caller left _stop null, so an explicit _stop
            // value always wins. The write changes the caller's object, which keeps the filter for
            // later reuse. With flag "1" the query object must not be null.
            if (flag == InUse && warehouse._stop == null)
            {
                warehouse._stop = 0;
            }
            return ServiceChannel.ToCollection(Ware<IWWarehouseService, TWWarehouse[]>(c => c.SearchWWarehouse(warehouse)));
        }

        public static ObservableCollection<TWSupplier> SearchWSupplier(TWSupplier supplier, string flag)
        {
            if (flag == InUse && supplier._stop == null)
            {
                supplier._stop = 1;
            }
            return ServiceChannel.ToCollection(Ware<IWSupplierService, TWSupplier[]>(c => c.SearchWSupplier(supplier)));
        }

        public static ObservableCollection<THBankAccount> SearchHBankAccount(THBankAccount bankAccount, string flag)
        {
            if (flag == InUse && bankAccount._state == null)
            {
                bankAccount._state = 1;
            }
            return ServiceChannel.ToCollection(Hotel<IBankAccountService, THBankAccount[]>(c => c.SearchHBankAccount(bankAccount)));
        }

        public static string UpdateAndSaveHBankAccount(THBankAccount bankAccount, TWUnitAccount unitAccount)
        {
            // Returns the service's status string as it is, without checking it.
            return Hotel<IBankAccountService, string>(c => c.UpdateorAddHBankAccount(bankAccount, unitAccount));
        }

        public static ObservableCollection<WGoods> SearchWGoods(TWGoods goods, string flag)
        {
            if (flag == InUse && goods._stop == null)
            {
                goods._stop = 1;
            }
            return Rows.ToCollection<WGoods>(Ware<IWGoodsService, Dictionary<object, object>[]>(c => c.SearchWGoods(goods)));
        }

        /// <summary>
        /// 商品及库存
        /// </summary>
        public static ObservableCollection<WGoods> SelectTWGoodsStore(TWGoods goods, string flag)
        {
            if (flag == InUse && goods._stop == null)
            {
                goods._stop = 1;
            }
            return Rows.ToCollection<WGoods>(Ware<IWGoodsService, Dictionary<object, object>[]>(c => c.SelectTWGoodsStore(goods)));
        }

        public static ObservableCollection<WGoodsCategory> SearchWGoodsCategory(TWGoodsCategory category)
        {
            return Rows.CopyAll<WGoodsCategory>(Ware<IWGoodsCategoryService, TWGoodsCategory[]>(c => c.SearchWGoodsCategory(category)));
        }

        /// <summary>
        /// 商品类别（契约类型，供按名称查找、导入时使用）
        /// </summary>
        public static TWGoodsCategory[] SearchWGoodsCategory1(TWGoodsCategory category)
        {
            // A null service result becomes an empty array, so callers can look up by name without
            // a null check.
            return Ware<IWGoodsCategoryService, TWGoodsCategory[]>(c => c.SearchWGoodsCategory(category)) ?? new TWGoodsCategory[0];
        }

        public static ObservableCollection<WSale> SearchWSale(TWSale sale)
        {
            return Rows.ToCollection<WSale>(Ware<IWSaleService, Dictionary<object, object>[]>(c => c.SearchWSale(sale)));
        }

        public static ObservableCollection<WSale> SearWSaleByAccount(TwSaleAccount saleAccount)
        {
            return Rows.ToCollection<WSale>(Ware<IWSaleService, Dictionary<object, object>[]>(c => c.SearWSaleByAccount(saleAccount)));
        }

        public static ObservableCollection<WSale> SearWSaleByTotal(TWSaleTotal saleTotal)
        {
            return Rows.ToCollection<WSale>(Ware<IWSaleService, Dictionary<object, object>[]>(c => c.SearWSaleTotal(saleTotal)));
        }

        public static ObservableCollection<InventoryWarning> SearchInventoryAlarm(TWGoodsStore goodsStore)
        {
            return Rows.ToCollection<InventoryWarning>(Ware<IWGoodsStoreService, Dictionary<object, object>[]>(c => c.QueryInventoryAlarm(goodsStore)));
        }

        /// <summary>
        /// 调拨明细
        /// </summary>
        public static ObservableCollection<AllotDetailClient> QueryTwStoreAllot(TWStoreAllot storeAllot)
        {
            return Rows.ToCollection<AllotDetailClient>(Ware<IWStoreAllotService, Dictionary<object, object>[]>(c => c.QueryWStoreAllot(storeAllot)));
        }

        /// <summary>
        /// 调拨单，带调出、调入仓库名称
        /// </summary>
        public static ObservableCollection<AllotSerialNo> SearchWStoreAllot(TWStoreAllot storeAllot, IEnumerable<TWWarehouse> warehouses)
        {
            // Builds a warehouse code to title lookup. Entries with a null code are skipped, and
            // duplicate codes keep the first title. For example, two warehouses coded "A" titled X
            // and Y give "A" → X. A null warehouse list gives an empty lookup.
            var names = (warehouses ?? Enumerable.Empty<TWWarehouse>()).Where(w => w._warehouse_code != null).GroupBy(w => w._warehouse_code).ToDictionary(g => g.Key, g => g.First()._warehouse_title);
            // A null service result gives an empty collection rather than an exception.
            var list = Ware<IWStoreAllotService, TWStoreAllot[]>(c => c.SearchWStoreAllot(storeAllot)) ?? new TWStoreAllot[0];
            return new ObservableCollection<AllotSerialNo>(list.Select(a =>
            {
                var item = Rows.Copy<AllotSerialNo>(a);
                // The transfer code is set explicitly after the generic copy.
                item.AllotCode = a._allot_code;
                string title;
                // A null code or a code missing from the lookup gives a null title instead of
                // throwing.
                item.OutWareTitle = a._out_ware_code != null && names.TryGetValue(a._out_ware_code, out title) ? title : null;
                item.InWareTitle = a._in_ware_code != null && names.TryGetValue(a._in_ware_code, out title) ? title : null;
                return item;
            }));
        }

        public static bool SaveUnitAccount(TWUnitAccount unitAccount)
        {
            return Ware<IWUnitAccountService, bool>(c => c.SaveWUnitAccount(unitAccount));
        }

        /// <summary>
        /// 连锁角色维护：所有权限行（上级编码、名称），角色已有的行即已勾选
        /// </summary>
        public static ObservableCollection<HRolePerm> GetHRolePerm(THRolePerm rolePerm)
        {
            // The service returns every permission row; only rows already linked to the role carry
            // an _id.
            var rows = Rows.ToCollection<HRolePerm>(Hotel<IRolePermService, Dictionary<object, object>[]>(c => c.QueryHRolePerm(rolePerm)));
            foreach (var item in rows)
            {
                // A non-null _id marks the row as owned by the role. All other rows start
                // unchecked.
                item.IsSelected = item._id != null;
            }
            return rows;
        }

        public static ObservableCollection<HRole> GetListHRole(THRole role)
        {
            // Delegates to SearchHRole with the same filter.
            return SearchHRole(role);
        }

        /// <summary>
        /// 角色列表，操作员已有的角色勾选
        /// </summary>
        public static ObservableCollection<HRole> SearchHRoleAndUserRole(THRole role, THUserRole userRole)
        {
            var roles = GetListHRole(role);
            // With no user or an empty user id, the user-role service is not called and no role
            // gets checked. A null service result is treated as no owned roles.
            var owned = userRole == null || string.IsNullOrEmpty(userRole._user_id) ? new THUserRole[0] : Hotel<IUserRoleService, THUserRole[]>(c => c.SearchHUserRole(userRole)) ?? new THUserRole[0];
            foreach (var item in roles)
            {
                // Matches owned roles by _role_code. This is a linear scan over the owned roles
                // for each role.
                item.IsCheck = owned.Any(u => u._role_code == item._role_code);
            }
            return roles;
        }
    }
}
