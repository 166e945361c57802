/*
 * Wraps remote warehouse and hotel service calls, made through the generic Ware and Hotel helpers,
 * and turns their results into view items. Dictionary rows (column name to value) go through
 * Rows.To or Rows.ToCollection, and extra columns are read by name with Rows.Text or Number. Typed
 * service records go through Rows.Copy or Rows.CopyAll instead. The outbound and loss/overflow
 * detail queries match their lines against a code-to-goods lookup built from SearchWGoods, and
 * they rebuild that lookup on every call. Where a service result is projected directly, a null
 * result is first replaced by an empty array.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Model.DataSource.WWarehouse;
using Model.HotelService;
using Model.ServiceConnect;
using Model.WWarehouseService;

namespace Model
{
    /// <summary>
    /// 仓库服务（WWarehouseService）：仓库管理模块（005）的入库、出库、报损报溢单及明细；
    /// 酒店服务（HotelService）：后台维护模块（001）的部门、角色、权限
    /// </summary>
    public static partial class WareHouseConnect
    {
        /// <summary>
        /// Reads a column's text and turns it into a nullable value type. Blank or whitespace text
        /// gives null. Other text goes through Convert.ChangeType with the invariant culture, so
        /// "12.5" becomes 12.5 as a double on any machine locale. Text that cannot be converted
        /// throws instead of giving null.
        /// </summary>
        private static T? Number<T>(Dictionary<object, object> row, string column) where T : struct
        {
            var text = Rows.Text(row, column);
            return string.IsNullOrWhiteSpace(text) ? (T?)null : (T)Convert.ChangeType(text, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 入库单列表（入库单、供应商名称、仓库名称）
        /// </summary>
        public static ObservableCollection<PutInSerialNo> QueryWGoodsIn(TWGoodsIn goodsIn)
        {
            // Using an empty array when the service returns null keeps Select from throwing, and
            // the caller gets an empty collection.
            var rows = Ware<IWGoodsInService, Dictionary<object, object>[]>(c => c.QueryWGoodsIn(goodsIn)) ?? new Dictionary<object, object>[0];
            return new ObservableCollection<PutInSerialNo>(rows.Select(r =>
            {
                var item = Rows.To<PutInSerialNo>(r);
                // in_time arrives as text and is parsed here; a blank value leaves InDateTime
                // null.
                item.InDateTime = Number<DateTime>(r, "in_time");
                item.SupplierName = Rows.Text(r, "supplier_title");
                item.WarehouseName = Rows.Text(r, "warehouse_title");
                return item;
            }));
        }

        /// <summary>
        /// 入库单的商品明细（goods_title、goods_num、in_price）
        /// </summary>
        public static ObservableCollection<PutInSerialNo> SearchWGoodsIn(TWGoodsIn goodsIn)
        {
            return Rows.ToCollection<PutInSerialNo>(Ware<IWGoodsInService, Dictionary<object, object>[]>(c => c.SearchWGoodsIn(goodsIn)));
        }

        /// <summary>
        /// 出库单列表（单号、出库时间、金额、仓库名称…）
        /// </summary>
        public static ObservableCollection<CheckOutClient> SearchWGoodsOut(TWGoodsOut goodsOut)
        {
            var rows = Ware<IWGoodsOutService, Dictionary<object, object>[]>(c => c.SearchWGoodsOut(goodsOut)) ?? new Dictionary<object, object>[0];
            return new ObservableCollection<CheckOutClient>(rows.Select(r =>
            {
                var item = Rows.To<CheckOutClient>(r);
                item.OutCode = Rows.Text(r, "out_code");
                // The outbound time is kept as raw text, unlike the inbound time, which is parsed.
                item.OutDateTime = Rows.Text(r, "out_time");
                // A blank or missing amount becomes 0 rather than null.
                item.OutMoney = Number<double>(r, "out_price") ?? 0;
                item.Operator = Rows.Text(r, "operator");
                item.Remark = Rows.Text(r, "remark");
                item.StoreName = Rows.Text(r, "warehouse_title");
                return item;
            }));
        }

        /// <summary>
        /// 出库单的商品明细：数量、单价、商品名称，开单人取自出库单
        /// </summary>
        public static ObservableCollection<CheckStoreDetailClient> QueryWGoodsOut(TWGoodsOut goodsOut)
        {
            // Only the first header row is used, and only for its creater column; header is null
            // when the query returns no rows.
            var header = (Ware<IWGoodsOutService, Dictionary<object, object>[]>(c => c.QueryWGoodsOut(goodsOut)) ?? new Dictionary<object, object>[0]).FirstOrDefault();
            // The detail lines come from a separate service, keyed by the voucher's _out_code.
            var details = Ware<IWGoodsOutDetailService, TWGoodsOutDetail[]>(c => c.SearchWGoodsOutDetail(new TWGoodsOutDetail { _out_code = goodsOut._out_code })) ?? new TWGoodsOutDetail[0];
            var goods = GoodsByCode();
            return new ObservableCollection<CheckStoreDetailClient>(details.Select(d =>
            {
                WGoods g;
                return new CheckStoreDetailClient
                {
                    _id = d._id,
                    _out_code = d._out_code,
                    _goods_code = d._goods_code,
                    _num = d._out_num,
                    _in_price = d._out_price,
                    _isChanged = d._isChanged,
                    TotalMoney = (float?)(d._out_num * d._out_price),
                    GoodsName = d._goods_code != null && goods.TryGetValue(d._goods_code, out g) ? g._goods_title : null,
                    Creater = Rows.Text(header, "creater")
                };
            }));
        }

        /// <summary>
        /// 报损报溢单列表（单号 voucher_code）
        /// </summary>
        public static ObservableCollection<LossOverSerialNo> QueryWLossOverflow(TWLossOverflow lossOverflow)
        {
            var rows = Ware<IWLossOverflowService, Dictionary<object, object>[]>(c => c.QueryWLossOverflow(lossOverflow)) ?? new Dictionary<object, object>[0];
            // Only the voucher number is mapped onto each list item.
            return new ObservableCollection<LossOverSerialNo>(rows.Select(r => new LossOverSerialNo { LossOverCode = Rows.Text(r, "voucher_code") }));
        }

        /// <summary>
        /// 供应商往来账明细
        /// </summary>
        public static ObservableCollection<TWUnitAccount> SelectTWUnitAccountDetail(TWUnitAccount unitAccount)
        {
            return Rows.ToCollection<TWUnitAccount>(Ware<IWUnitAccountService, Dictionary<object, object>[]>(c => c.SelectTWUnitAccountDetail(unitAccount)));
        }

        /// <summary>
        /// 应付欠款：每个供应商的采购、退货、付款、退款金额
        /// </summary>
        public static ObservableCollection<WSupplier> SelectTWAccountsPayable(TWUnitAccount unitAccount)
        {
            return Rows.ToCollection<WSupplier>(Ware<IWUnitAccountService, Dictionary<object, object>[]>(c => c.SelectTWAccountsPayable(unitAccount)));
        }

        public static THDept[] QueryHDept(THDept dept)
        {
            var rows = Hotel<IDeptService, Dictionary<object, object>[]>(c => c.QueryHDept(dept)) ?? new Dictionary<object, object>[0];
            // Unlike its neighbours, this method returns a plain array, not an observable
            // collection.
            return rows.Select(Rows.To<THDept>).ToArray();
        }

        public static ObservableCollection<HDepts> SearchHDept(THDept dept)
        {
            return Rows.CopyAll<HDepts>(Hotel<IDeptService, THDept[]>(c => c.SearchHDept(dept)));
        }

        public static ObservableCollection<HRole> SearchHRole(THRole role)
        {
            return Rows.CopyAll<HRole>(Hotel<IRoleService, THRole[]>(c => c.SearchHRole(role)));
        }

        /// <summary>
        /// 角色的权限行（权限树：上级编码、名称；角色已有的行即已勾选）
        /// </summary>
        public static ObservableCollection<HRolePerm> SearchHRolePerm(THRolePerm rolePerm)
        {
            var rows = Hotel<IRolePermService, THRolePerm[]>(c => c.SearchHRolePerm(rolePerm)) ?? new THRolePerm[0];
            return new ObservableCollection<HRolePerm>(rows.Select(r =>
            {
                var item = Rows.Copy<HRolePerm>(r);
                item.ParentCode = r._parent_code;
                item.PermName = r._perm_name;
                // A permission row counts as already granted to the role when it carries an _id;
                // rows without one appear unchecked.
                item.IsSelected = r._id != null;
                return item;
            }));
        }

        public static ObservableCollection<HPermission> SearchHPermission(THPermission permission)
        {
            return Rows.CopyAll<HPermission>(Hotel<IPermissionService, THPermission[]>(c => c.SearchHPermission(permission)));
        }

        /// <summary>
        /// 保存入库单、明细及供应商往来账
        /// </summary>
        public static bool SaveWGoodsIn(TWGoodsIn goodsIn, IEnumerable<TWGoodsInDetail> details, TWUnitAccount unitAccount)
        {
            // The details are materialised once so the service receives an array; a null sequence
            // is passed on as null.
            var rows = details == null ? null : details.ToArray();
            return Ware<IWGoodsInService, bool>(c => c.SaveWGoodsIn(goodsIn, rows, unitAccount));
        }

        /// <summary>
        /// 本店商品按编码（明细行的名称、参考价取自此）
        /// </summary>
        private static Dictionary<string, WGoods> GoodsByCode()
        {
            // Goods without a code are dropped. When two goods share a code, the first one
            // returned wins; for example, two items coded A map A to the first.
            return SearchWGoods(new TWGoods(), "0").Where(g => g._goods_code != null).GroupBy(g => g._goods_code).ToDictionary(g => g.Key, g => g.First());
        }

        /// <summary>
        /// 报损报溢单的明细（按单号 _voucher_code）：商品名称、单价（参考价）取自商品，如报损报溢窗口选商品时所填
        /// </summary>
        public static ObservableCollection<LossOverDetailClient> QueryWGoodsOut(TWLossOverflow lossOverflow)
        {
            // This method shares its name with the outbound detail query; the parameter type
            // decides which one runs.
            var detail = new TWLossOverflowDetail { _voucher_code = lossOverflow._voucher_code };
            var rows = Rows.CopyAll<LossOverDetailClient>(Ware<IWLossOverflowDetailService, TWLossOverflowDetail[]>(c => c.SearchWLossOverflowDetail(detail)));
            var goods = GoodsByCode();
            // Rows with a null or unknown goods code keep whatever name, price and total the
            // service copy gave them.
            foreach (var row in rows.Where(r => r._goods_code != null && goods.ContainsKey(r._goods_code)))
            {
                row.GoodsName = goods[row._goods_code]._goods_title;
                // The stored unit price is replaced with the goods' reference price, and the total
                // is recomputed from it. For example, 4 units at a reference price of 1.5 gives 6.
                row._in_price = goods[row._goods_code]._ref_price;
                row.TotalMoney = (float?)(row._num * row._in_price);
            }
            return rows;
        }

        /// <summary>
        /// 操作员列表（行转为 HUser：后台维护 001、入住 002 的操作员下拉）
        /// </summary>
        public static ObservableCollection<HUser> QueryHUser(THUser user)
        {
            return Rows.ToCollection<HUser>(Hotel<IUserService, Dictionary<object, object>[]>(c => c.QueryHUser(user)));
        }
    }
}
