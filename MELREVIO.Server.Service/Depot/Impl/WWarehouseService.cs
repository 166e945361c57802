/*
 * Serves warehouse, goods, stock, supplier and supplier-account operations as one WCF service.
 * Most public methods copy the logged-in user's hotel code onto their argument and pass it to the
 * matching business object on BusinessDataAccessFacade.BusinessFacade. The UpdateorAdd methods
 * choose between update and insert by looking up the record's Id. The warehouse, category and unit
 * deletes refuse when dependent rows exist. Stock moves go through two shared paths: GoodsIn
 * records received lines as in-detail batches and adds them to per-warehouse store totals, and
 * FIFOGoods draws quantities from those batches, pricing each part at its batch's InPrice and
 * lowering the store row. Purchases, issues, loss and overflow vouchers, warehouse transfers and
 * sales combine these two paths with unit-account entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Models.Depot;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Service.Hotel.Impl;
using System.ServiceModel;

namespace MELREVIO.Server.Service.Depot.Impl
{
    /// <summary>
    /// IncludeExceptionDetailInFaults sends exception details to WCF clients inside faults, so the
    /// messages rethrown by the catch blocks below reach the caller. ConcurrencyMode.Multiple lets
    /// several calls run on one service instance at the same time, and that includes calls that
    /// rewrite the shared HotelService.accNo value in SaveOutOrSale. UseSynchronizationContext set
    /// to false keeps calls off any captured synchronization context.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple,
         UseSynchronizationContext = false)]
    public class WWarehouseService : BaseService, IWWarehouseService, IWGoodsCategoryService, IWGoodsInDetailService, IWGoodsInService, IWGoodsOutDetailService, IWGoodsOutService, IWGoodsService, IWGoodsStoreService, IWGoodsUnitService, IWLossOverflowDetailService, IWLossOverflowService, IWSaleService, IWStoreAllotService, IWSupplierService, IWUnitAccountService, IWAllotDetailService, IWSupplierScheduleService
    {
        #region 仓库信息

        /// <summary>
        /// 查询仓库信息
        /// </summary>
        /// <param name="wwarehouse"></param>
        /// <returns></returns>
        public List<TWWarehouse> SearchWWarehouse(TWWarehouse wwarehouse)
        {
            // Each catch in this class rethrows a new Exception that carries only the message.
            // Callers therefore get a plain Exception and lose the original exception type and
            // stack trace.
            try
            {
                // The hotel code comes from the logged-in user and overwrites whatever the caller
                // put in the filter, so every query carries that user's hotel no matter what was
                // sent.
                string hotelCode = Common.User.GetUser().HotelCode;
                wwarehouse.HotelCode = hotelCode;
                // The second argument is null here. UpdateorAddWWarehouse passes the record's Id
                // as a string in this position when it checks titles.
                List<TWWarehouse> list = BusinessDataAccessFacade.BusinessFacade.WWarehouseBusiness.SearchWWarehouse(wwarehouse, null);

                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 仓库信息列表查询
        /// </summary>
        /// <param name="wwarehouse"></param>
        /// <returns></returns>
        public List<Dictionary<String, Object>> QueryWWarehouse(TWWarehouse wwarehouse)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wwarehouse.HotelCode = hotelCode;
                // Returns rows as string-keyed dictionaries rather than TWWarehouse objects,
                // because the list query is shaped by WWarehouseBusiness and not by the model.
                return BusinessDataAccessFacade.BusinessFacade.WWarehouseBusiness.QueryWWarehouse(wwarehouse);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存仓库信息
        /// </summary>
        /// <param name="wwarehouse"></param>
        /// <returns></returns>
        public bool SaveWWarehouse(TWWarehouse wwarehouse)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wwarehouse.HotelCode = hotelCode;
                // Saves directly, with no duplicate-title check and no Temp check. Those checks
                // are made in UpdateorAddWWarehouse, not here.
                return BusinessDataAccessFacade.BusinessFacade.WWarehouseBusiness.SaveWWarehouse(wwarehouse);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新仓库信息
        /// </summary>
        /// <param name="wwarehouse"></param>
        /// <returns></returns>
        public bool UpdateWWarehouse(TWWarehouse wwarehouse)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wwarehouse.HotelCode = hotelCode;
                // Updates directly and skips the one-Temp-1-warehouse rule that
                // UpdateorAddWWarehouse applies before it calls this same business method.
                return BusinessDataAccessFacade.BusinessFacade.WWarehouseBusiness.UpdateWWarehouse(wwarehouse);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除仓库信息
        /// </summary>
        /// <param name="wwarehouse"></param>
        /// <returns></returns>
        public String DeleteWWarehouse(TWWarehouse wwarehouse)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wwarehouse.HotelCode = hotelCode;
                // Builds a stock filter for this hotel and warehouse code. Any store row found
                // blocks the delete, including a row whose quantity has fallen to zero.
                TWGoodsStore twg = new TWGoodsStore();
                twg.HotelCode = hotelCode;
                twg.WarehouseCode = wwarehouse.WarehouseCode;
                List<TWGoodsStore> list = BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SearchWGoodsStore(twg);
                if (list.Count > 0)
                {
                    // ERROR2 reports that the warehouse still has store rows, and nothing is
                    // deleted.
                    return Constants.ERROR2;
                }
                // count holds the business layer's success flag, which is mapped to SUCCESS or
                // ERROR0.
                bool count = BusinessDataAccessFacade.BusinessFacade.WWarehouseBusiness.DeleteWWarehouse(wwarehouse);
                if (count)
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 仓库信息  增加  跟新 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddWWarehouse(TWWarehouse obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;

                // A missing Temp is treated as 0, so the later comparisons with 1 and the saved
                // record both see a definite value.
                if (obj.Temp == null)
                {
                    obj.Temp = 0;
                }


                bool result = false;
                // A record with an Id is handled as an edit in this branch. It can still end in an
                // insert if the title checks below send it there. A record without an Id always
                // goes to the insert path.
                if (obj.Id != null)
                {
                    TWWarehouse wWarehouse = new TWWarehouse();
                    wWarehouse.WarehouseTitle = obj.WarehouseTitle;
                    wWarehouse.HotelCode = hotelCode;
                    // Searches by title with the record's Id passed as the second argument. An
                    // empty result lets the edit go ahead as an update.
                    List<TWWarehouse> list = BusinessDataAccessFacade.BusinessFacade.WWarehouseBusiness.SearchWWarehouse(wWarehouse, obj.Id.ToString());
                    if (list != null && list.Count <= 0)
                    {

                        // Reloads the stored record by Id so that its current Temp can be compared
                        // with the incoming one.
                        List<TWWarehouse> temList = BusinessDataAccessFacade.BusinessFacade.WWarehouseBusiness.SearchWWarehouse(new TWWarehouse() { Id = obj.Id }, null);
                        // The check runs only when Temp changes from something other than 1 to 1.
                        // A warehouse that already has Temp 1 can be re-saved without tripping the
                        // rule. Example: the stored Temp is 0, the incoming Temp is 1, and another
                        // warehouse of the hotel already has 1; the method returns HASSETMINI.
                        if (obj.Temp == 1 && temList.FirstOrDefault().Temp != 1)
                        {
                            bool flag = HasSetMiniWarehouse(hotelCode);
                            if (flag)
                            {
                                 
                                // HASSETMINI is returned before anything is written.
                                return Core.Common.Constants.HASSETMINI;
                            }

                        }

                        result = BusinessDataAccessFacade.BusinessFacade.WWarehouseBusiness.UpdateWWarehouse(obj);
                    }
                    else
                    {
                        // Reached when the id-qualified title search returns rows, or returns
                        // null. The title is then checked again without the id, and any match
                        // returns ERROR2.
                        wWarehouse.HotelCode = hotelCode;
                        wWarehouse.WarehouseTitle = obj.WarehouseTitle;
                        List<TWWarehouse> list2 = BusinessDataAccessFacade.BusinessFacade.WWarehouseBusiness.SearchWWarehouse(wWarehouse, null);
                        if (list2.Count > 0)
                        {

                            return Constants.ERROR2;

                        }
                        // obj.Temp is 1 here only if the caller asked for it, because a null Temp
                        // was already turned into 0.
                        if (obj.Temp == 1)
                        {
                            bool flag = HasSetMiniWarehouse(hotelCode);
                            if (flag) {
                                 
                                return Core.Common.Constants.HASSETMINI;
                            }
                        }
                        // If no warehouse has this title, the record goes to SaveWWarehouse as an
                        // insert even though it carries an Id.
                        result = BusinessDataAccessFacade.BusinessFacade.WWarehouseBusiness.SaveWWarehouse(obj);
                    }
                }
                else
                {
                    TWWarehouse wWarehouse = new TWWarehouse();
                    wWarehouse.HotelCode = hotelCode;
                    wWarehouse.WarehouseTitle = obj.WarehouseTitle;
                    // New-warehouse path: an existing warehouse in this hotel with the same title
                    // returns ERROR2 before anything is written.
                    List<TWWarehouse> list = BusinessDataAccessFacade.BusinessFacade.WWarehouseBusiness.SearchWWarehouse(wWarehouse, null);
                    if (list.Count > 0)
                    {
                        //已有此名称
                        return Constants.ERROR2;
                    }
                    // A new warehouse may take Temp 1 only while no warehouse of the hotel has it.
                    if (obj.Temp == 1) {
                        bool flag = HasSetMiniWarehouse(hotelCode);
                        if (flag) {
                             
                            return Core.Common.Constants.HASSETMINI;
                        }
                    }
                    result = BusinessDataAccessFacade.BusinessFacade.WWarehouseBusiness.SaveWWarehouse(obj);

                }

                // SUCCESS or ERROR0 reflects only the final save or update. The early returns
                // above never reach this point.
                if (result)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        /// <summary>
        /// Returns true when at least one warehouse of the given hotel is stored with Temp 1.
        /// UpdateorAddWWarehouse uses it to stop a second such warehouse from being set through
        /// that method.
        /// </summary>
        private bool HasSetMiniWarehouse(string hotelCode)
        {
            List<TWWarehouse> temList = BusinessDataAccessFacade.BusinessFacade.WWarehouseBusiness.SearchWWarehouse(new TWWarehouse { HotelCode = hotelCode, Temp = 1 }, null);
            if (temList.Count > 0)
            {
                return true;
            }
            return false;
        }
        #endregion 仓库信息

        #region 调拨明细

        /// <summary>
        /// 查询TW调拨明细
        /// </summary>
        /// <param name="wAllotDetail"></param>
        /// <returns></returns>
        public List<TWAllotDetail> SearchWAllotDetail(TWAllotDetail wAllotDetail)
        {
            try
            {
                // Same pattern as the warehouse methods: the current user's hotel is written onto
                // the filter before it is handed to WAllotDetailBusiness.
                string hotelCode = Common.User.GetUser().HotelCode;
                wAllotDetail.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.WAllotDetailBusiness.SearchWAllotDetail(wAllotDetail);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除TW调拨明细
        /// </summary>
        /// <param name="wAllotDetail"></param>
        /// <returns></returns>
        public bool DeleteWAllotDetail(TWAllotDetail wAllotDetail)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wAllotDetail.HotelCode = hotelCode;
                // Deletes without any dependency check, unlike DeleteWWarehouse.
                return BusinessDataAccessFacade.BusinessFacade.WAllotDetailBusiness.DeleteWAllotDetail(wAllotDetail);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新TW调拨明细
        /// </summary>
        /// <param name="wAllotDetail"></param>
        /// <returns></returns>
        public bool UpdateWAllotDetail(TWAllotDetail wAllotDetail)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wAllotDetail.HotelCode = hotelCode;
                // Passes the detail straight to the business update; the source and destination
                // stock are not adjusted here.
                return BusinessDataAccessFacade.BusinessFacade.WAllotDetailBusiness.UpdateWAllotDetail(wAllotDetail);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存TW调拨明细
        /// </summary>
        /// <param name="wAllotDetail"></param>
        /// <returns></returns>
        public bool SaveWAllotDetail(TWAllotDetail wAllotDetail)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wAllotDetail.HotelCode = hotelCode;
                // Saves the transfer line on its own. SaveWStoreAllot calls the business save
                // directly together with the stock moves, and does not go through this method.
                return BusinessDataAccessFacade.BusinessFacade.WAllotDetailBusiness.SaveWAllotDetail(wAllotDetail);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// TW调拨明细  增加  跟新 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddWAllotDetail(TWAllotDetail obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;


                bool result = false;
                // With an Id, a lookup by that Id decides between update and insert. Without one,
                // the record is always inserted.
                if (obj.Id != null)
                {
                    TWAllotDetail twa = new TWAllotDetail();
                    twa.Id = obj.Id;
                    List<TWAllotDetail> list = BusinessDataAccessFacade.BusinessFacade.WAllotDetailBusiness.SearchWAllotDetail(twa);
                    // A null or empty lookup result falls through to SaveWAllotDetail, so an Id
                    // that matches nothing produces an insert rather than a failure.
                    if (list != null && list.Count > 0)
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.WAllotDetailBusiness.UpdateWAllotDetail(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.WAllotDetailBusiness.SaveWAllotDetail(obj);
                    }
                }
                else
                {
                    result = BusinessDataAccessFacade.BusinessFacade.WAllotDetailBusiness.SaveWAllotDetail(obj);

                }

                if (result)
                {
                    // Returns the literal "1" for success and "0" for failure, not the Constants
                    // values that the warehouse methods return.
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        #endregion 调拨明细

        #region 物品分类

        /// <summary>
        /// 查询物品分类
        /// </summary>
        /// <param name="wGoodsCategory"></param>
        /// <returns></returns>
        public List<TWGoodsCategory> SearchWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsCategory.HotelCode = hotelCode;
                // The category search is scoped to the user's hotel like the others, and the list
                // is returned as the business layer built it.
                var list = BusinessDataAccessFacade.BusinessFacade.WGoodsCategoryBusiness.SearchWGoodsCategory(wGoodsCategory);

                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存物品分类
        /// </summary>
        /// <param name="wGoodsCategory"></param>
        /// <returns></returns>
        public bool SaveWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsCategory.HotelCode = hotelCode;
                // Saves without a title-uniqueness check. Categories have no equivalent of the
                // warehouse title rule.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsCategoryBusiness.SaveWGoodsCategory(wGoodsCategory);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 跟新物品分类
        /// </summary>
        /// <param name="wGoodsCategory"></param>
        /// <returns></returns>
        public bool UpdateWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsCategory.HotelCode = hotelCode;
                // Updates the category as sent. Goods that point to it through CateCode are not
                // changed.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsCategoryBusiness.UpdateWGoodsCategory(wGoodsCategory);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除物品分类
        /// </summary>
        /// <param name="wGoodsCategory"></param>
        /// <returns></returns>
        public String DeleteWGoodsCategory(TWGoodsCategory wGoodsCategory)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsCategory.HotelCode = hotelCode;

                // Goods of this hotel whose CateCode matches block the delete with ERROR2, so a
                // category must be emptied of goods first.
                TWGoods twg = new TWGoods();
                twg.HotelCode = hotelCode;
                twg.CateCode = wGoodsCategory.CateCode;
                var list = BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.SearchWGoods(twg);
                if (list.Count > 0) { return Constants.ERROR2; }
                // The business delete runs only after the goods check finds nothing, and its flag
                // is mapped to SUCCESS or ERROR0.
                bool count = BusinessDataAccessFacade.BusinessFacade.WGoodsCategoryBusiness.DeleteWGoodsCategory(wGoodsCategory);
                if (count)
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 物品分类  增加  更新 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddWGoodsCategory(TWGoodsCategory obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;


                bool result = false;
                // Same Id-lookup upsert as UpdateorAddWAllotDetail, with no title check for
                // categories.
                if (obj.Id != null)
                {
                    TWGoodsCategory twg = new TWGoodsCategory();
                    twg.Id = obj.Id;
                    List<TWGoodsCategory> list = BusinessDataAccessFacade.BusinessFacade.WGoodsCategoryBusiness.SearchWGoodsCategory(twg);
                    if (list != null && list.Count > 0)
                    {

                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsCategoryBusiness.UpdateWGoodsCategory(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsCategoryBusiness.SaveWGoodsCategory(obj);
                    }
                }
                else
                {
                    result = BusinessDataAccessFacade.BusinessFacade.WGoodsCategoryBusiness.SaveWGoodsCategory(obj);

                }

                if (result)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        #endregion 物品分类

        #region 物品入库明细

        /// <summary>
        /// 查询物品入库明细
        /// </summary>
        /// <param name="wGoodsInDetail"></param>
        /// <returns></returns>
        public List<TWGoodsInDetail> SearchWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsInDetail.HotelCode = hotelCode;
                // Returns typed in-detail records. FIFOGoods and SaveWStoreAllot read batches
                // through the separate SearchWGoodsInDetailByGoodsCode instead.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsInDetailBusiness.SearchWGoodsInDetail(wGoodsInDetail);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 删除物品入库明细
        /// </summary>
        /// <param name="wGoodsInDetail"></param>
        /// <returns></returns>
        public bool DeleteWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsInDetail.HotelCode = hotelCode;
                // Removes the in-detail record only. The store row that GoodsIn raised for it
                // keeps its quantity and value.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsInDetailBusiness.DeleteWGoodsInDetail(wGoodsInDetail);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新物品入库明细
        /// </summary>
        /// <param name="wGoodsInDetail"></param>
        /// <returns></returns>
        public bool UpdateWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsInDetail.HotelCode = hotelCode;
                // Updating GoodsNum or OutNum here changes how much FIFO withdrawals treat as left
                // in the batch, because they compute GoodsNum minus OutNum.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsInDetailBusiness.UpdateWGoodsInDetail(wGoodsInDetail);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存物品入库明细
        /// </summary>
        /// <param name="wGoodsInDetail"></param>
        /// <returns></returns>
        public bool SaveWGoodsInDetail(TWGoodsInDetail wGoodsInDetail)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsInDetail.HotelCode = hotelCode;
                // Saves the detail as sent. Unlike GoodsIn, it does not set OutNum to 0 and does
                // not touch the store row.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsInDetailBusiness.SaveWGoodsInDetail(wGoodsInDetail);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 物品入库明细增加更新 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddWGoodsInDetail(TWGoodsInDetail obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;


                bool result = false;
                // Same Id-lookup upsert. Like the plain save and update above, it works on the
                // detail record only.
                if (obj.Id != null)
                {
                    TWGoodsInDetail twg = new TWGoodsInDetail();
                    twg.Id = obj.Id;
                    List<TWGoodsInDetail> list = BusinessDataAccessFacade.BusinessFacade.WGoodsInDetailBusiness.SearchWGoodsInDetail(twg);
                    if (list != null && list.Count > 0)
                    {

                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsInDetailBusiness.UpdateWGoodsInDetail(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsInDetailBusiness.SaveWGoodsInDetail(obj);
                    }
                }
                else
                {
                    result = BusinessDataAccessFacade.BusinessFacade.WGoodsInDetailBusiness.SaveWGoodsInDetail(obj);

                }

                if (result)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }



        #endregion 物品入库明细

        #region 物品入库

        /// <summary>
        /// 查询物品入库
        /// </summary>
        /// <param name="wGoodsIn"></param>
        /// <returns></returns>
        public IList<Hashtable> SearchWGoodsIn(TWGoodsIn wGoodsIn)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsIn.HotelCode = hotelCode;
                // The voucher search returns Hashtable rows shaped by WGoodsInBusiness, not
                // TWGoodsIn objects.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsInBusiness.SearchWGoodsIn(wGoodsIn);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 物品入库信息
        /// </summary>
        /// <param name="wGoodsIn"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryWGoodsIn(TWGoodsIn wGoodsIn)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsIn.HotelCode = hotelCode;
                // List query counterpart of SearchWGoodsIn, also scoped to the user's hotel.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsInBusiness.QueryWGoodsIn(wGoodsIn);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 物品入库信息
        /// </summary>
        /// <param name="wGoodsInDetail"></param>
        /// <returns></returns>
        public IList<Hashtable> SearchWGoodsIn_begin(TWGoodsInDetail wGoodsInDetail)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsInDetail.HotelCode = hotelCode;
                // Takes an in-detail filter although it belongs to the voucher queries; the hotel
                // code is stamped on that detail filter.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsInBusiness.SearchWGoodsIn_begin(wGoodsInDetail);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除物品入库
        /// </summary>
        /// <param name="wGoodsIn"></param>
        /// <returns></returns>
        public bool DeleteWGoodsIn(TWGoodsIn wGoodsIn)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsIn.HotelCode = hotelCode;
                // Deletes the in-voucher through WGoodsInBusiness only. This method changes no
                // stock or in-detail rows.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsInBusiness.DeleteWGoodsIn(wGoodsIn);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新物品入库
        /// </summary>
        /// <param name="wGoodsIn"></param>
        /// <returns></returns>
        public bool UpdateWGoodsIn(TWGoodsIn wGoodsIn)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsIn.HotelCode = hotelCode;
                // Updates the voucher header only. Its lines and the stock they added stay as they
                // are.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsInBusiness.UpdateWGoodsIn(wGoodsIn);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存采购入库开发版
        /// </summary>
        /// <param name="wGoodsIn"></param>
        /// <param name="wGoodsInDetail"></param>
        /// <param name="wUnitAccount"></param>
        /// <returns></returns>
        public bool SaveWGoodsIn(TWGoodsIn wGoodsIn, List<TWGoodsInDetail> wGoodsInDetail, TWUnitAccount wUnitAccount)
        {

            // result ends up holding the outcome of the last unit-account save, because each later
            // assignment replaces the value from GoodsIn.
            bool result = false;
            try
            {
                //循环保存明细，然后保存单据
                //插入往来账 保存当前入库制单人


                THUser thuser = Common.User.GetUser();
                string hotelCode = thuser.HotelCode;
                string name = thuser.Name;
                // One timestamp is shared by both account entries. GoodsIn reads its own current
                // time for the voucher.
                DateTime dt = DateTime.Now;
                // GoodsIn writes the lines, updates stock and saves the voucher header before any
                // account entry is written.
                result = GoodsIn(wGoodsIn, wGoodsInDetail);

                //保存入库成功插入往来账
                TWUnitAccount twu = new TWUnitAccount();
                // The purchase entry uses business type "2", the voucher's InCode as its reference
                // and InMoney as its amount. The account therefore follows the header amount the
                // caller sent, not a sum of the lines.
                twu.HotelCode = hotelCode;
                twu.Code = wGoodsIn.InCode;
                twu.SupplierCode = wGoodsIn.SupplierCode;
                twu.BusinessType = "2";
                twu.Price = wGoodsIn.InMoney;
                twu.Creater = name;
                twu.CreateTime = dt;
                result = BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.SaveWUnitAccount(twu);
                //采购直接结账则再插一条账目为结账
                if (wUnitAccount.Price != null && (float)wUnitAccount.Price > 0 && wUnitAccount.Price != null && wUnitAccount.BankCode != null)
                {
                    // Written only when the caller gave a positive Price and a BankCode. It
                    // records that amount under business type "4" against the same voucher code
                    // and supplier. Example: InMoney 300 with Price 300 and a bank code gives two
                    // entries, 300 as type 2 and 300 as type 4. A Price of 0 gives only the first.
                    TWUnitAccount closingUnitAccount = new TWUnitAccount();
                    closingUnitAccount.HotelCode = hotelCode;
                    closingUnitAccount.Code = wGoodsIn.InCode;
                    closingUnitAccount.SupplierCode = wGoodsIn.SupplierCode;
                    closingUnitAccount.BusinessType = "4";
                    closingUnitAccount.Price = wUnitAccount.Price;
                    closingUnitAccount.Creater = name;
                    closingUnitAccount.BankCode = wUnitAccount.BankCode;
                    closingUnitAccount.CreateTime = dt;
                    result = BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.SaveWUnitAccount(closingUnitAccount);
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            // The returned flag reflects the last account save that ran.
            return result;
        }
        /// <summary>
        /// 保存采购入库 公共方法
        /// </summary>
        /// <param name="wGoodsIn"></param>
        /// <param name="wGoodsInDetail"></param>
        /// <returns></returns>
        private bool GoodsIn(TWGoodsIn wGoodsIn, List<TWGoodsInDetail> wGoodsInDetail)
        {
            // The user, hotel and one timestamp are read once and applied to every line and to the
            // header.
            bool result = false;
            THUser thuser = Common.User.GetUser();
            string hotelCode = thuser.HotelCode;
            string name = thuser.Name;
            DateTime dt = DateTime.Now;
            // Lines are processed in list order. An empty list still saves the header.
            foreach (TWGoodsInDetail twGoodsInDetail in wGoodsInDetail)
            {

                twGoodsInDetail.HotelCode = hotelCode;
                // OutNum starts at 0 so that the whole GoodsNum of the new batch is open to later
                // FIFO withdrawals, which compute GoodsNum minus OutNum.
                twGoodsInDetail.OutNum = 0;
                BusinessDataAccessFacade.BusinessFacade.WGoodsInDetailBusiness.SaveWGoodsInDetail(twGoodsInDetail);
                TWGoodsStore tws = new TWGoodsStore();
                tws.HotelCode = hotelCode;
                tws.WarehouseCode = wGoodsIn.WarehouseCode;
                tws.GoodsCode = twGoodsInDetail.GoodsCode;
                // Looks for this goods item's store row in the voucher's warehouse. The store
                // warehouse comes from the header, not from the line's own WarehouseCode.
                List<TWGoodsStore> list = BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SearchWGoodsStore(tws);
                if (list.Count > 0)
                {
                    //如果存在则更新库存
                    tws = new TWGoodsStore();
                    // A fresh object that carries only Id, StoreNum and TotalAmount is sent to
                    // UpdateWGoodsStore, so it sets no other columns.
                    tws.Id = list[0].Id;
                    // Quantity and value both accumulate. Example: a row holding 10 units worth
                    // 50, plus a line of 4 units at InPrice 6, becomes 14 units worth 74.
                    tws.StoreNum = list[0].StoreNum + twGoodsInDetail.GoodsNum;
                    tws.TotalAmount = list[0].TotalAmount + Convert.ToDecimal(twGoodsInDetail.InPrice * twGoodsInDetail.GoodsNum);
                    BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.UpdateWGoodsStore(tws);
                }
                else
                {
                    //否则添加
                    tws = new TWGoodsStore();
                    // First receipt of this goods item in the warehouse. The value is quantity
                    // times price, and a missing quantity or price counts as 0 in that product.
                    tws.StoreNum = twGoodsInDetail.GoodsNum;
                    tws.TotalAmount = Convert.ToDecimal((twGoodsInDetail.GoodsNum ?? 0) * (twGoodsInDetail.InPrice ?? 0));
                    tws.WarehouseCode = wGoodsIn.WarehouseCode;
                    tws.HotelCode = hotelCode;
                    tws.GoodsCode = twGoodsInDetail.GoodsCode;
                    BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SaveWGoodsStore(tws);
                }

            }
            //保存入库单据
            wGoodsIn.HotelCode = hotelCode;
            // InTime and Creater are always overwritten with the current time and user, whatever
            // the caller sent.
            wGoodsIn.InTime = dt;
            wGoodsIn.Creater = name;
            if (wGoodsIn.Rebate == null)
            {
                // A missing Rebate defaults to 100. SaveWStoreAllot also sets 100 on its
                // out-voucher.
                wGoodsIn.Rebate = 100;
            }
            BusinessDataAccessFacade.BusinessFacade.WGoodsInBusiness.SaveWGoodsIn(wGoodsIn);

            return result;
        }


        /// <summary>
        /// 物品入库信息增加更新 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddWGoodsIn(TWGoodsIn obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;


                bool result = false;
                // This upsert writes the header only. Unlike SaveWGoodsIn, it touches no details,
                // stock or accounts.
                if (obj.Id != null)
                {
                    TWGoodsIn twg = new TWGoodsIn();
                    twg.Id = obj.Id;
                    IList<Hashtable> list = BusinessDataAccessFacade.BusinessFacade.WGoodsInBusiness.SearchWGoodsIn(twg);
                    if (list != null && list.Count > 0)
                    {

                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsInBusiness.UpdateWGoodsIn(obj);
                    }
                    else
                    {
                        // An Id that matches no voucher leads to an insert of the record as given.
                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsInBusiness.SaveWGoodsIn(obj);
                    }
                }
                else
                {
                    result = BusinessDataAccessFacade.BusinessFacade.WGoodsInBusiness.SaveWGoodsIn(obj);

                }

                if (result)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        #endregion 物品入库


        #region 物品出库明细

        /// <summary>
        /// 查询物品出库明细
        /// </summary>
        /// <param name="wGoodsOutDetail"></param>
        /// <returns></returns>
        public List<TWGoodsOutDetail> SearchWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsOutDetail.HotelCode = hotelCode;
                // Returns typed out-detail records scoped to the user's hotel.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsOutDetailBusiness.SearchWGoodsOutDetail(wGoodsOutDetail);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除物品出库明细
        /// </summary>
        /// <param name="wGoodsOutDetail"></param>
        /// <returns></returns>
        public bool DeleteWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsOutDetail.HotelCode = hotelCode;
                // Removes the out-detail only. The stock and batch OutNum lowered when it was
                // written stay as they are.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsOutDetailBusiness.DeleteWGoodsOutDetail(wGoodsOutDetail);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新物品出库明细
        /// </summary>
        /// <param name="wGoodsOutDetail"></param>
        /// <returns></returns>
        public bool UpdateWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsOutDetail.HotelCode = hotelCode;
                // Updates the detail as sent, with no matching change to stock or batches.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsOutDetailBusiness.UpdateWGoodsOutDetail(wGoodsOutDetail);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存物品出库明细
        /// </summary>
        /// <param name="wGoodsOutDetail"></param>
        /// <returns></returns>
        public bool SaveWGoodsOutDetail(TWGoodsOutDetail wGoodsOutDetail)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsOutDetail.HotelCode = hotelCode;
                // Saves an out-detail without a FIFO withdrawal. OutPrice is whatever the caller
                // set.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsOutDetailBusiness.SaveWGoodsOutDetail(wGoodsOutDetail);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 物品出库明细  增加  跟新 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddWGoodsOutDetail(TWGoodsOutDetail obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;


                bool result = false;
                // Same Id-lookup upsert, limited to the out-detail record.
                if (obj.Id != null)
                {
                    TWGoodsOutDetail twg = new TWGoodsOutDetail();
                    twg.Id = obj.Id;
                    List<TWGoodsOutDetail> list = BusinessDataAccessFacade.BusinessFacade.WGoodsOutDetailBusiness.SearchWGoodsOutDetail(twg);
                    if (list != null && list.Count > 0)
                    {

                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsOutDetailBusiness.UpdateWGoodsOutDetail(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsOutDetailBusiness.SaveWGoodsOutDetail(obj);
                    }
                }
                else
                {
                    result = BusinessDataAccessFacade.BusinessFacade.WGoodsOutDetailBusiness.SaveWGoodsOutDetail(obj);

                }

                if (result)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        #endregion 物品出库明细


        #region 物品出库

        /// <summary>
        /// 查询物品出库
        /// </summary>
        /// <param name="wGoodsOut"></param>
        /// <returns></returns>
        public IList<Hashtable> SearchWGoodsOut(TWGoodsOut wGoodsOut)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsOut.HotelCode = hotelCode;
                // Voucher search returning Hashtable rows built by WGoodsOutBusiness.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsOutBusiness.SearchWGoodsOut(wGoodsOut);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 物品出库信息列表查询
        /// </summary>
        /// <param name="wGoodsOut"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryWGoodsOut(TWGoodsOut wGoodsOut)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsOut.HotelCode = hotelCode;
                // List query counterpart of SearchWGoodsOut.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsOutBusiness.QueryWGoodsOut(wGoodsOut);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除物品出库
        /// </summary>
        /// <param name="wGoodsOut"></param>
        /// <returns></returns>
        public bool DeleteWGoodsOut(TWGoodsOut wGoodsOut)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsOut.HotelCode = hotelCode;
                // Deletes the out-voucher record only. Its details and stock effects are left in
                // place.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsOutBusiness.DeleteWGoodsOut(wGoodsOut);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新物品出库
        /// </summary>
        /// <param name="wGoodsOut"></param>
        /// <returns></returns>
        public bool UpdateWGoodsOut(TWGoodsOut wGoodsOut)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsOut.HotelCode = hotelCode;
                // Updates the header only. OutPrice edited here does not change the recorded batch
                // costs.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsOutBusiness.UpdateWGoodsOut(wGoodsOut);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询所有物品信息
        /// </summary>
        /// <param name="wGoods"></param>
        /// <returns></returns>
        public IList<TWGoods> SearchTWGoods(TWGoods wGoods)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoods.HotelCode = hotelCode;
                // Returns TWGoods objects rather than the Hashtable rows of SearchWGoods.
                // compareStoreNumAndOut uses it to look up a goods title for error messages.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.SearchTwGoods(wGoods);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存物品出库
        /// </summary>
        /// <param name="wGoodsOut"></param>
        /// <param name="wGoodsOutDetail"></param>
        /// <param name="wUnitAccount"></param>
        /// <returns></returns>
        public bool SaveWGoodsOut(TWGoodsOut wGoodsOut, List<TWGoodsOutDetail> wGoodsOutDetail, TWUnitAccount wUnitAccount)
        {
            // There is no try/catch here, so validation and business-layer exceptions reach the
            // caller unchanged.
            string creater = Common.User.GetUser().Name;
            // listerr collects stock messages from compareStoreNumAndOut, and only its first
            // message is thrown.
            List<string> listerr = new List<string>();
            //根据登陆ID默认制单人


            string hotelcode = Common.User.GetUser().HotelCode;
            // Hotel and creator come from the logged-in user; the voucher's remaining fields are
            // taken as sent.
            wGoodsOut.HotelCode = hotelcode;
            wGoodsOut.Creater = creater;

            // The first pass checks every line against current stock before anything is written. A
            // shortage on any line aborts the whole voucher with no writes.
            foreach (TWGoodsOutDetail wgd in wGoodsOutDetail)
            {
                compareStoreNumAndOut(listerr, wgd.GoodsCode, wgd.OutNum, wGoodsOut.OutWarehouseCode);
            }
            if (listerr.Count > 0)
            {
                throw new Exception(listerr[0].ToString());
            }


            // The second pass repeats the check just before each withdrawal, against stock already
            // lowered by earlier lines. Example: two lines of the same item, 6 and 5 units, with
            // 10 in stock each pass the first pass. Here the second line fails, because 4 remain
            // after the first 6 are taken.
            foreach (TWGoodsOutDetail wgd in wGoodsOutDetail)
            {

                compareStoreNumAndOut(listerr, wgd.GoodsCode, wgd.OutNum, wGoodsOut.OutWarehouseCode);


                if (listerr.Count > 0)
                {
                    throw new Exception(listerr[0].ToString());
                }


                // The header and the account entry take their amount from wGoodsOut.OutPrice as
                // the caller sent it, not from the cost returned here.
                float price = 0;
                GoodsOut(wGoodsOut.OutWarehouseCode, wgd, out price);



            }
            //保存出库记录后插入往来账
            if (wUnitAccount != null)
            {
                // wUnitAccount only switches this entry on; none of its fields are read. The entry
                // uses business type "3" with the voucher's OutCode, SupplierCode and OutPrice.
                TWUnitAccount twc = new TWUnitAccount();
                twc.HotelCode = hotelcode;
                twc.Code = wGoodsOut.OutCode;
                twc.SupplierCode = wGoodsOut.SupplierCode;
                twc.BusinessType = "3";
                twc.Price = wGoodsOut.OutPrice;
                twc.Creater = creater;
                twc.CreateTime = DateTime.Now;
                BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.SaveWUnitAccount(twc);
            }

            // The header is saved last, after all details and stock updates, and its result is the
            // method's return value.
            return BusinessDataAccessFacade.BusinessFacade.WGoodsOutBusiness.SaveWGoodsOut(wGoodsOut);


        }
        /// <summary>
        /// 出库
        /// </summary>
        /// <param name="warehouse_code"></param>
        /// <param name="wgd"></param>
        private void GoodsOut(string warehouse_code, TWGoodsOutDetail wgd, out float outTotalMoney)
        {
            // Runs FIFOGoods in mode 1, so each batch consumed saves an out-detail. The sale id
            // output has no use in this mode and stays 0.
            long saleid = 0;
            FIFOGoods(warehouse_code, wgd, null, 1, out outTotalMoney,out saleid);
        }
        /// <summary>
        /// 销售使用
        /// </summary>
        /// <param name="warehouse_code"></param>
        /// <param name="tws">销售Model</param>
        public void GoodsSale(string warehouse_code, TWSale tws, out float outTotalMoney,out long saleid)
        {
            // Mode 2 records sale rows instead of out-details. saleid returns the id of the last
            // sale row saved, or 0 if no batch was consumed.
            FIFOGoods(warehouse_code, null, tws, 2, out outTotalMoney,out saleid);
        }
        /// <summary>
        /// 先进先出计算商品的入库详情
        /// </summary>
        /// <param name="wgd">模型</param>
        /// <param name="warehouse_code">仓库CODE</param>
        private void FIFOGoods(string warehouse_code, TWGoodsOutDetail wgd, TWSale tws, int type, out float outTotalMoney, out long saleid)
        {
            // saleid starts at 0 and each SaveOutOrSale call replaces it, so it ends as the id
            // from the last batch used.
            saleid = 0;
            float outmoney = 0;
            // outnum is the quantity still to withdraw, and it shrinks by each batch's
            // contribution.
            double? outnum = 0;
            string hotelcode = Common.User.GetUser().HotelCode;
            TWGoodsStore twg = new TWGoodsStore();
            twg.HotelCode = hotelcode;
            twg.WarehouseCode = warehouse_code;
            // Type 1 reads the goods code and quantity from the out-detail and type 2 reads them
            // from the sale. The matching object gets the hotel code. Any other type leaves the
            // goods code and quantity unset.
            if (type == 1)
            {
                twg.GoodsCode = wgd.GoodsCode;
                outnum = wgd.OutNum;
                wgd.HotelCode = hotelcode;
            }
            else if (type == 2)
            {

                twg.GoodsCode = tws.GoodsCode;
                tws.HotelCode = hotelcode;
                outnum = tws.Num;

            }
            // The store row is fetched once. Its StoreNum and TotalAmount are lowered in memory
            // and written back after each batch, so the saved row follows the running total.
            TWGoodsStore cur_twg = BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SearchWGoodsStore(twg).FirstOrDefault();
            // Batches are in-detail records for this hotel, warehouse and goods, requested with
            // OutNum 0 on the filter. They are consumed in the order the list is returned.
            List<TWGoodsInDetail> wgoodsindetail = BusinessDataAccessFacade.BusinessFacade.WGoodsInDetailBusiness.SearchWGoodsInDetailByGoodsCode(new TWGoodsInDetail { GoodsCode = twg.GoodsCode, HotelCode = hotelcode, WarehouseCode = warehouse_code, OutNum = 0 });
            for (int i = 0; i < wgoodsindetail.Count; i++)
            {
                // canout is what is left in this batch, GoodsNum minus OutNum. Example: a batch
                // that received 10 with 7 already out has 3 left.
                double? canout = wgoodsindetail[i].GoodsNum - wgoodsindetail[i].OutNum;
                // Stops once the request is met. A null or zero request consumes nothing and
                // leaves outTotalMoney at 0.
                if (!(outnum > 0))
                {
                    break;
                }
                // This batch covers the rest of the request. The whole remaining outnum is taken
                // at this batch's InPrice, and outnum then becomes 0.
                if (canout >= outnum)
                {


                    if (type == 1)
                    {
                        wgd.OutNum = outnum;
                        wgd.OutPrice = wgoodsindetail[i].InPrice;
                    }

                    else if (type == 2)
                    {
                        tws.Num = outnum;
                        tws.Cost = wgoodsindetail[i].InPrice;
                        tws.Price = tws.Price;
                    }

                    // Saves the out-detail or sale with the quantity and cost just set. The same
                    // wgd or tws object is saved again for each later batch with new values, so
                    // after the loop it holds the last batch's quantity and price.
                    SaveOutOrSale(wgd, tws, type, out saleid);
                   
                    // Cost accumulates batch by batch, each part at its own batch's InPrice.
                    outmoney += (float)(wgoodsindetail[i].InPrice.Value * outnum.Value);
                    // The batch's OutNum grows by the amount taken before UpdateInDetailAndStore
                    // saves the batch.
                    wgoodsindetail[i].OutNum = wgoodsindetail[i].OutNum + outnum;
                    // Passing outnum as the amount taken makes the returned remainder 0.
                    outnum = UpdateInDetailAndStore(outnum, cur_twg, wgoodsindetail, i, outnum);

                }
                else
                {

                    // The batch holds less than the rest of the request. Everything left in it is
                    // taken, and the loop continues with the remainder. Trace for a request of 5
                    // over batches with 3 left at price 2 and 10 left at price 4: this branch
                    // takes 3 (cost 6, remainder 2). The branch above then takes 2 (cost 8),
                    // giving outTotalMoney 14 and two saved records.
                    if (type == 1)
                    {
                        wgd.OutNum = canout;
                        wgd.OutPrice = wgoodsindetail[i].InPrice;
                    }
                    else if (type == 2)
                    {
                        tws.Num = canout;
                        tws.Cost = wgoodsindetail[i].InPrice;
                        tws.Price = tws.Price;
                    }
                    SaveOutOrSale(wgd, tws, type, out saleid);

                    outmoney += (float)(wgoodsindetail[i].InPrice.Value * canout.Value);
                    wgoodsindetail[i].OutNum = wgoodsindetail[i].OutNum + canout;
                    // The amount taken is canout, so the remainder returned is outnum minus what
                    // this batch held.
                    outnum = UpdateInDetailAndStore(outnum, cur_twg, wgoodsindetail, i, canout);

                }



            }
            // If the batches hold less than requested, the loop simply ends. The unmet rest is not
            // recorded, and outTotalMoney covers only what was taken.
            outTotalMoney = outmoney;
        }
        /// <summary>
        /// 商品库存小于卖出数量后所补商品卖出操作
        /// </summary>
        /// <param name="tws"></param>
        /// <param name="saleid"></param>
        /// <param name="outnum"></param>
        /// <param name="goodsStore"></param>
        /// <returns></returns>
        private long SalebyZero(TWSale tws, long saleid, double? outnum, TWGoodsStore goodsStore)
        {
            // Lowers the store quantity by outnum without touching TotalAmount, then saves the
            // sale with Cost 0 so the sold units carry no cost. The new sale id is returned.
            goodsStore.StoreNum -= outnum;
            BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.UpdateWGoodsStore(goodsStore);
            tws.Num = outnum;
            tws.Cost = 0;
            tws.Price = tws.Price;
            saleid = BusinessDataAccessFacade.BusinessFacade.WSaleBusiness.SaveWSale(tws);
            return saleid;
        }
        /// <summary>
        /// 更新商品库存数量由于先进先出所以减去多少数量更新多少数量
        /// </summary>
        /// <param name="outnum">出售数量</param>
        /// <param name="goodsStore">库存Model</param>
        /// <param name="wgoodsindetail">入库详情</param>
        /// <param name="i">进销详情key</param>
        /// <param name="canoutnum">库存数量</param>
        /// <returns></returns>
        private double? UpdateInDetailAndStore(double? outnum, TWGoodsStore goodsStore, List<TWGoodsInDetail> wgoodsindetail, int i, double? canoutnum)
        {
            // Saves the batch whose OutNum the caller has already raised.
            BusinessDataAccessFacade.BusinessFacade.WGoodsInDetailBusiness.UpdateWGoodsInDetail(wgoodsindetail[i]);

            // Store quantity drops by the amount taken, and value drops by that amount times the
            // batch price. Example: a row of 13 units worth 50 with 3 taken at 2 becomes 10 units
            // worth 44.
            goodsStore.StoreNum -= canoutnum;
            goodsStore.TotalAmount = goodsStore.TotalAmount -
                                        Convert.ToDecimal(canoutnum * wgoodsindetail[i].InPrice);

            BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.UpdateWGoodsStore(goodsStore);

            // Returns the remaining request. Callers pass either the whole remainder, which gives
            // 0, or the batch's leftover.
            outnum = outnum - canoutnum;
            return outnum;
        }
        /// <summary>
        /// 保存物品出库或者仓库销售
        /// </summary>
        /// <param name="wgd">商品出库详情</param>
        /// <param name="tws">商品销售</param>
        /// <param name="type">1代表出库2代表销售</param>
        private void SaveOutOrSale(TWGoodsOutDetail wgd,TWSale tws,int type,out long saleid)
        {
            saleid = 0;
            // Type 1 saves an out-detail and type 2 saves a sale. Any other value saves nothing
            // and leaves saleid at 0.
            switch (type)
            {
                case 1: BusinessDataAccessFacade.BusinessFacade.WGoodsOutDetailBusiness.SaveWGoodsOutDetail(wgd); break;
                case 2: saleid = BusinessDataAccessFacade.BusinessFacade.WSaleBusiness.SaveWSale(tws);
                    // Each new sale id is prepended, with a trailing comma, to the static
                    // HotelService.accNo that every call of the service shares. Example: "12,"
                    // becomes "15,12," after sale 15.
                    HotelService.accNo = HotelService.accNo.Insert(0, saleid + ",");
                    break;

            }
        }
        /// <summary>
        /// 物品出库信息增加更新 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddWGoodsOut(TWGoodsOut obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;


                bool result = false;
                // Header-only upsert. No stock is withdrawn here, unlike SaveWGoodsOut.
                if (obj.Id != null)
                {
                    TWGoodsOut twg = new TWGoodsOut();
                    twg.Id = obj.Id;
                    IList<Hashtable> list = BusinessDataAccessFacade.BusinessFacade.WGoodsOutBusiness.SearchWGoodsOut(twg);
                    if (list != null && list.Count > 0)
                    {

                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsOutBusiness.UpdateWGoodsOut(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsOutBusiness.SaveWGoodsOut(obj);
                    }
                }
                else
                {
                    result = BusinessDataAccessFacade.BusinessFacade.WGoodsOutBusiness.SaveWGoodsOut(obj);

                }

                if (result)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        #endregion 物品出库



        #region 物品

        /// <summary>
        /// 查询所有物品信息
        /// </summary>
        /// <param name="wGoods"></param>
        /// <returns></returns>
        public IList<Hashtable> SearchWGoods(TWGoods wGoods)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoods.HotelCode = hotelCode;
                // Returns Hashtable rows. UpdateorAddWGoods and DeleteWGoodsUnit also call this
                // business search with their own filters.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.SearchWGoods(wGoods);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除物品
        /// </summary>
        /// <param name="wGoods"></param>
        /// <returns></returns>
        public bool DeleteWGoods(TWGoods wGoods)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoods.HotelCode = hotelCode;
                // No dependency check is made here, in contrast to the warehouse, category and
                // unit deletes.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.DeleteWGoods(wGoods);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新物品
        /// </summary>
        /// <param name="wGoods"></param>
        /// <returns></returns>
        public bool UpdateWGoods(TWGoods wGoods)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoods.HotelCode = hotelCode;
                // Updates the goods record only. Its store rows and batches are unchanged.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.UpdateWGoods(wGoods);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存物品管理
        /// </summary>
        /// <param name="wGoods"></param>
        /// <returns></returns>
        public bool SaveWGoods(TWGoods wGoods)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoods.HotelCode = hotelCode;
                // Saves the goods without the title check that SaveWGoods_in applies.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.SaveWGoods(wGoods);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 物品增加跟新 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddWGoods(TWGoods obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;


                bool result = false;
                // Same Id-lookup upsert, with no title check and no stock handling.
                if (obj.Id != null)
                {
                    TWGoods twg = new TWGoods();
                    twg.Id = obj.Id;
                    IList<Hashtable> list = BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.SearchWGoods(twg);
                    if (list != null && list.Count > 0)
                    {

                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.UpdateWGoods(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.SaveWGoods(obj);
                    }
                }
                else
                {
                    result = BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.SaveWGoods(obj);

                }

                if (result)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        //有库存数量的物品按采购入库处理
        //库存数量为0则直接添加或者更新库存
        public string SaveWGoods_in(TWGoods wGoods, TWGoodsIn wGoodsIn, List<TWGoodsInDetail> wGoodsInDetail, TWUnitAccount wUnitAccount)
        {
            bool result = false;
            try
            {
                // Reads the user once. The hotel code goes onto the goods, the voucher and each
                // store row.
                THUser thuser = Common.User.GetUser();
                string hotelCode = thuser.HotelCode;
                string name = thuser.Name;
                DateTime dt = DateTime.Now;
                wGoods.HotelCode = hotelCode;
                //修改判断之前 需要判断物品已存在否
                TWGoods tw = new TWGoods();
                tw.HotelCode = hotelCode;
                tw.GoodsTitle = wGoods.GoodsTitle;
                IList<Hashtable> list = null;
                // The title lookup runs only for new goods, those with no Id. For an edit, list
                // stays null and the duplicate check is skipped.
                if (wGoods.Id == null) { list = BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.QueryWGoods(tw, wGoods.Id.ToString()); }
                if (list != null && list.Count > 0)
                {
                    foreach (Hashtable ht in list)
                    {
                        // A same-title goods whose stop column is not "-1" makes the call return
                        // "2" before anything is written. Matches whose stop is "-1" are ignored.
                        if (ht["stop"].ToString() != "-1")
                        {
                            return "2";
                        }
                    }
                }



                // Inserts a new item or updates an existing one before any stock line is handled.
                if (wGoods.Id == null)
                {
                    BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.SaveWGoods(wGoods);
                }
                else
                {
                    BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.UpdateWGoods(wGoods);
                }
                wGoodsIn.HotelCode = hotelCode;
                if (wGoods != null)
                {
                    // Each line is routed by GoodsNum. A positive value goes through a full
                    // purchase receipt, exactly zero touches the store row directly, and null or
                    // negative lines are skipped.
                    foreach (TWGoodsInDetail wg in wGoodsInDetail)
                    {

                        if (wg.GoodsNum != null && (double)wg.GoodsNum > 0)
                        {
                            //数量大于0则按照采购入库
                            TWGoodsIn twi = new TWGoodsIn();
                            // Each positive line gets its own in-voucher with a fresh serial
                            // number, InType "2", the line's warehouse, and InMoney equal to
                            // GoodsNum times InPrice. Example: 4 units at 2.5 gives 10.
                            twi.InCode = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Core.Common.Constants.WRKD);
                            twi.WarehouseCode = wg.WarehouseCode;
                            twi.InType = "2";
                            twi.InMoney = Convert.ToSingle(wg.GoodsNum) * wg.InPrice;
                            // The line takes the voucher's code so that GoodsIn saves it as that
                            // voucher's detail with OutNum 0.
                            wg.InCode = twi.InCode;
                            GoodsIn(twi, new List<TWGoodsInDetail>() { wg });


                        }
                        else if (wg.GoodsNum == 0)
                        {
                            //KCSL==0则直接添加或者更新库存
                            TWGoodsStore tws = new TWGoodsStore();
                            // With GoodsNum 0 the update adds nothing to quantity or value. An
                            // existing row is left as it was, and a missing row is created with
                            // zero quantity and amount.
                            tws.HotelCode = hotelCode;
                            tws.WarehouseCode = wg.WarehouseCode;
                            tws.GoodsCode = wg.GoodsCode;
                            List<TWGoodsStore> list2 = BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SearchWGoodsStore(tws);
                            if (list2.Count > 0)
                            {
                                //如果存在则更新库存
                                tws = new TWGoodsStore();
                                tws.Id = list2[0].Id;
                                tws.StoreNum = list2[0].StoreNum + wg.GoodsNum;
                                tws.TotalAmount = list2[0].TotalAmount + Convert.ToDecimal(wg.InPrice * wg.GoodsNum);
                                BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.UpdateWGoodsStore(tws);
                            }
                            else
                            {
                                //否则添加
                                tws = new TWGoodsStore();
                                tws.StoreNum = wg.GoodsNum;
                                tws.TotalAmount = Convert.ToDecimal((wg.GoodsNum ?? 0) * (wg.InPrice ?? 0));
                                tws.WarehouseCode = wg.WarehouseCode;
                                tws.HotelCode = hotelCode;
                                tws.GoodsCode = wg.GoodsCode;
                                BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SaveWGoodsStore(tws);
                            }

                        }

                    }
                }



                if (!result)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion 物品


        #region 物品库存

        /// <summary>
        /// 查询物品库存明细表
        /// </summary>
        /// <param name="wGoods"></param>
        /// <returns></returns>
        public IList<Hashtable> SelectTWGoodsStore(TWGoods wGoods)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoods.HotelCode = hotelCode;
                // The caller's SaleByZero value is replaced, so this query never filters on it.
                wGoods.SaleByZero = 0;//默认查询全部
                return BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.SelectTWGoodsStore(wGoods);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 物品库存查询
        /// </summary>
        /// <param name="wGoodsStore"></param>
        /// <returns></returns>
        public List<TWGoodsStore> SearchWGoodsStore(TWGoodsStore wGoodsStore)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsStore.HotelCode = hotelCode;
                // Typed store query. Callers such as DeleteWWarehouse and GoodsIn reach the same
                // business method directly.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SearchWGoodsStore(wGoodsStore);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 物品库存查询查询
        /// </summary>
        /// <param name="wGoodsStore"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryWGoodsStore(TWGoodsStore wGoodsStore)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsStore.HotelCode = hotelCode;
                // Hashtable form of the store query, scoped to the user's hotel.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.QueryWGoodsStore(wGoodsStore);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 物品库存报警查询
        /// </summary>
        /// <param name="wGoodsStore"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryInventoryAlarm(TWGoodsStore wGoodsStore)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsStore.HotelCode = hotelCode;
                // The alarm condition is decided entirely inside WGoodsStoreBusiness. This method
                // only scopes the query to the user's hotel.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.QueryInventoryAlarm(wGoodsStore);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除物品库存
        /// </summary>
        /// <param name="wGoodsStore"></param>
        /// <returns></returns>
        public bool DeleteWGoodsStore(TWGoodsStore wGoodsStore)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsStore.HotelCode = hotelCode;
                // Deletes the store row without touching its in-detail batches, which FIFO
                // withdrawals can still draw on afterwards.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.DeleteWGoodsStore(wGoodsStore);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新物品库存
        /// </summary>
        /// <param name="wGoodsStore"></param>
        /// <returns></returns>
        public bool UpdateWGoodsStore(TWGoodsStore wGoodsStore)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsStore.HotelCode = hotelCode;
                // Writes StoreNum and TotalAmount as sent, apart from the FIFO paths. The batches
                // are not adjusted to match.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.UpdateWGoodsStore(wGoodsStore);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存物品库存
        /// </summary>
        /// <param name="wGoodsStore"></param>
        /// <returns></returns>
        public bool SaveWGoodsStore(TWGoodsStore wGoodsStore)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wGoodsStore.HotelCode = hotelCode;
                // Creates a store row as sent. GoodsIn would instead raise an existing row for the
                // same goods and warehouse.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SaveWGoodsStore(wGoodsStore);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 物品库存  增加  跟新 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddWGoodsStore(TWGoodsStore obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;


                bool result = false;
                // Same Id-lookup upsert. It does not check for an existing row with the same goods
                // and warehouse.
                if (obj.Id != null)
                {
                    TWGoodsStore twg = new TWGoodsStore();
                    twg.Id = obj.Id;
                    List<TWGoodsStore> list = BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SearchWGoodsStore(twg);
                    if (list != null && list.Count > 0)
                    {

                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.UpdateWGoodsStore(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SaveWGoodsStore(obj);
                    }
                }
                else
                {
                    result = BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SaveWGoodsStore(obj);

                }

                if (result)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        #endregion 物品库存


        #region 物品单位

        /// <summary>
        /// 查询物品单位
        /// </summary>
        /// <param name="wGoodsUnit"></param>
        /// <returns></returns>
        public List<TWGoodsUnit> SearchWGoodsUnit(TWGoodsUnit wGoodsUnit)
        {
            try
            {
                // The unit methods do not set HotelCode, so the filter is passed exactly as the
                // caller sent it.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsUnitBusiness.SearchWGoodsUnit(wGoodsUnit);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存物品单位
        /// </summary>
        /// <param name="wGoodsUnit"></param>
        /// <returns></returns>
        public bool SaveWGoodsUnit(TWGoodsUnit wGoodsUnit)
        {
            try
            {
                // Saves the unit as sent, with no hotel code and no duplicate check.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsUnitBusiness.SaveWGoodsUnit(wGoodsUnit);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新物品单位
        /// </summary>
        /// <param name="wGoodsUnit"></param>
        /// <returns></returns>
        public bool UpdateWGoodsUnit(TWGoodsUnit wGoodsUnit)
        {
            try
            {
                // Updates the unit as sent.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsUnitBusiness.UpdateWGoodsUnit(wGoodsUnit);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除物品单位
        /// </summary>
        /// <param name="wGoodsUnit"></param>
        /// <returns></returns>
        public bool DeleteWGoodsUnit(TWGoodsUnit wGoodsUnit)
        {
            try
            {
                TWGoods twg = new TWGoods();
                twg.UnitCode = wGoodsUnit.UnitCode;
                // A goods row that references this UnitCode makes the delete return false. The
                // goods search filter carries no hotel code.
                IList<Hashtable> count = BusinessDataAccessFacade.BusinessFacade.WGoodsBusiness.SearchWGoods(twg);
                if (count.Count > 0)
                {
                    return false;
                }
                // The unit is deleted only when no goods references it.
                return BusinessDataAccessFacade.BusinessFacade.WGoodsUnitBusiness.DeleteWGoodsUnit(wGoodsUnit);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 物品单位  增加  跟新 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddWGoodsUnit(TWGoodsUnit obj)
        {
            try
            {


                bool result = false;
                // Same Id-lookup upsert, with no hotel code stamped.
                if (obj.Id != null)
                {
                    TWGoodsUnit twg = new TWGoodsUnit();
                    twg.Id = obj.Id;
                    List<TWGoodsUnit> list = BusinessDataAccessFacade.BusinessFacade.WGoodsUnitBusiness.SearchWGoodsUnit(twg);
                    if (list != null && list.Count > 0)
                    {

                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsUnitBusiness.UpdateWGoodsUnit(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.WGoodsUnitBusiness.SaveWGoodsUnit(obj);
                    }
                }
                else
                {
                    result = BusinessDataAccessFacade.BusinessFacade.WGoodsUnitBusiness.SaveWGoodsUnit(obj);

                }

                if (result)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        #endregion 物品单位


        #region 物品报溢报损明细

        /// <summary>
        /// 查询物品报溢报损明细
        /// </summary>
        /// <param name="wLossOverflowDetail"></param>
        /// <returns></returns>
        public List<TWLossOverflowDetail> SearchWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail)
        {
            try
            {
                // These detail methods, like the unit methods, pass their argument on without
                // stamping a hotel code.
                return BusinessDataAccessFacade.BusinessFacade.WLossOverflowDetailBusiness.SearchWLossOverflowDetail(wLossOverflowDetail);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除物品报溢报损明细
        /// </summary>
        /// <param name="wLossOverflowDetail"></param>
        /// <returns></returns>
        public bool DeleteWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail)
        {
            try
            {
                // Removes the detail only. Stock moved by SaveWLossOverflow stays moved.
                return BusinessDataAccessFacade.BusinessFacade.WLossOverflowDetailBusiness.DeleteWLossOverflowDetail(wLossOverflowDetail);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新物品报溢报损明细
        /// </summary>
        /// <param name="wLossOverflowDetail"></param>
        /// <returns></returns>
        public bool UpdateWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail)
        {
            try
            {
                // Updates the detail without re-running any stock move.
                return BusinessDataAccessFacade.BusinessFacade.WLossOverflowDetailBusiness.UpdateWLossOverflowDetail(wLossOverflowDetail);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存物品报溢报损明细
        /// </summary>
        /// <param name="wLossOverflowDetail"></param>
        /// <returns></returns>
        public bool SaveWLossOverflowDetail(TWLossOverflowDetail wLossOverflowDetail)
        {
            try
            {
                // Saves the detail without the withdrawal or receipt that SaveWLossOverflow
                // performs for each line.
                return BusinessDataAccessFacade.BusinessFacade.WLossOverflowDetailBusiness.SaveWLossOverflowDetail(wLossOverflowDetail);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 物品报溢报损明细 增加 跟新 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddWLossOverflowDetail(TWLossOverflowDetail obj)
        {
            try
            {


                bool result = false;
                // Same Id-lookup upsert, detail record only.
                if (obj.Id != null)
                {
                    TWLossOverflowDetail twg = new TWLossOverflowDetail();
                    twg.Id = obj.Id;
                    List<TWLossOverflowDetail> list = BusinessDataAccessFacade.BusinessFacade.WLossOverflowDetailBusiness.SearchWLossOverflowDetail(twg);
                    if (list != null && list.Count > 0)
                    {

                        result = BusinessDataAccessFacade.BusinessFacade.WLossOverflowDetailBusiness.UpdateWLossOverflowDetail(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.WLossOverflowDetailBusiness.SaveWLossOverflowDetail(obj);
                    }
                }
                else
                {
                    result = BusinessDataAccessFacade.BusinessFacade.WLossOverflowDetailBusiness.SaveWLossOverflowDetail(obj);

                }

                if (result)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        #endregion 物品报溢报损明细


        #region 物品报溢报损

        /// <summary>
        /// 物品报溢报损信息，分页显示
        /// </summary>
        /// <param name="wLossOverflow"></param>
        /// <returns></returns>
        public IList<Hashtable> SearchWLossOverflow(TWLossOverflow wLossOverflow)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wLossOverflow.HotelCode = hotelCode;
                // Voucher search returning Hashtable rows, scoped to the user's hotel.
                return BusinessDataAccessFacade.BusinessFacade.WLossOverflowBusiness.SearchWLossOverflow(wLossOverflow);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// 物品报溢报损信息列表查询
        /// </summary>
        /// <param name="wLossOverflow"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryWLossOverflow(TWLossOverflow wLossOverflow)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wLossOverflow.HotelCode = hotelCode;
                // List query counterpart, scoped the same way.
                return BusinessDataAccessFacade.BusinessFacade.WLossOverflowBusiness.QueryWLossOverflow(wLossOverflow);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除物品报溢报损信息
        /// </summary>
        /// <param name="wLossOverflow"></param>
        /// <returns></returns>
        public bool DeleteWLossOverflow(TWLossOverflow wLossOverflow)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wLossOverflow.HotelCode = hotelCode;
                // Removes the voucher record only. The out- or in-vouchers and the stock changes
                // made when it was saved stay in place.
                return BusinessDataAccessFacade.BusinessFacade.WLossOverflowBusiness.DeleteWLossOverflow(wLossOverflow);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新物品报溢报损信息
        /// </summary>
        /// <param name="wLossOverflow"></param>
        /// <returns></returns>
        public bool UpdateWLossOverflow(TWLossOverflow wLossOverflow)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wLossOverflow.HotelCode = hotelCode;
                // Updates the voucher header without repeating any stock move.
                return BusinessDataAccessFacade.BusinessFacade.WLossOverflowBusiness.UpdateWLossOverflow(wLossOverflow);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 保存物品报溢报损信息
        /// </summary>
        /// <param name="wLossOverflow"></param>
        /// <param name="wLossOverflowDetail"></param>
        /// <returns></returns>
        public bool SaveWLossOverflow(TWLossOverflow wLossOverflow, List<TWLossOverflowDetail> wLossOverflowDetail)
        {

            try
            {
                THUser thuser = Common.User.GetUser();
                string hotelcode = thuser.HotelCode;
                string creater = thuser.Name;
                DateTime dateTime = DateTime.Now;
                // The voucher takes the user's hotel and the current time. The generated in- or
                // out-voucher uses the same time.
                wLossOverflow.HotelCode = hotelcode;
                wLossOverflow.VoucherTime = dateTime;
                //报损生成出库单据
                TWGoodsOut twg = new TWGoodsOut();
                // Both an out code and an in code are drawn up front, whatever the VoucherType.
                // Only the one that matches the type is saved.
                twg.OutCode = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Core.Common.Constants.WCKD);
                //报溢生成入库单据
                TWGoodsIn twgs = new TWGoodsIn();
                twgs.InCode = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Core.Common.Constants.WRKD);
                float outTotalMoney = 0, inTotalMoney = 0;
                List<TWGoodsInDetail> twd = new List<TWGoodsInDetail>();
                List<string> listerr = new List<string>();
                foreach (TWLossOverflowDetail tws in wLossOverflowDetail)
                {
                    // Stock is checked for every type except 2, because type 2 adds goods rather
                    // than removing them.
                    if (wLossOverflow.VoucherType != 2)
                    {
                        compareStoreNumAndOut(listerr, tws.GoodsCode, tws.Num, wLossOverflow.WarehouseCode);
                    }
                }
                if (listerr.Count > 0)
                {
                    throw new Exception(listerr[0].ToString());
                }
                // The second pass re-checks each line just before it is applied, as in
                // SaveWGoodsOut. This catches repeated goods whose combined quantity exceeds
                // stock.
                foreach (TWLossOverflowDetail tws in wLossOverflowDetail)
                {


                    if (wLossOverflow.VoucherType != 2)
                    {
                        compareStoreNumAndOut(listerr, tws.GoodsCode, tws.Num, wLossOverflow.WarehouseCode);
                    }



                    if (listerr.Count > 0)
                    {
                        throw new Exception(listerr[0].ToString());
                    }




                    // Every detail line is saved, whatever the voucher type.
                    BusinessDataAccessFacade.BusinessFacade.WLossOverflowDetailBusiness.SaveWLossOverflowDetail(tws);
                    // Type 1 withdraws through the same FIFO path as an ordinary issue. Each line
                    // becomes out-details under the shared OutCode, and its cost adds to
                    // outTotalMoney.
                    if (wLossOverflow.VoucherType == 1)
                    {
                        TWGoodsOutDetail wgd = new TWGoodsOutDetail();
                        wgd.OutCode = twg.OutCode;
                        wgd.GoodsCode = tws.GoodsCode;
                        wgd.HotelCode = hotelcode;
                        wgd.OutNum = tws.Num;


                        float price = 0;
                        GoodsOut(wLossOverflow.WarehouseCode, wgd, out price);

                        outTotalMoney += price;

                    }
                    else if (wLossOverflow.VoucherType == 2)
                    {
                        TWGoodsInDetail twgd = new TWGoodsInDetail();
                        twgd.InCode = twgs.InCode;
                        twgd.GoodsCode = tws.GoodsCode;


                        // Type 2 prices the added units at the InPrice of the last in-detail
                        // returned for this goods and warehouse. With no receipt history, the
                        // whole call fails with an exception.
                        List<TWGoodsInDetail> getTWGoodsInDetail = BusinessDataAccessFacade.BusinessFacade.WGoodsInDetailBusiness.SearchWGoodsInDetailByGoodsCode(new TWGoodsInDetail() { HotelCode = hotelcode, GoodsCode = tws.GoodsCode, WarehouseCode = wLossOverflow.WarehouseCode });
                        if (getTWGoodsInDetail.Count > 0)
                        {
                            twgd.InPrice = getTWGoodsInDetail.LastOrDefault().InPrice;
                        }
                        else
                        {
                            throw new Exception("无进货记录商品不允许报溢操作！");
                        }


                        // The new batch starts with OutNum 0, so all its units are open to later
                        // FIFO withdrawals.
                        twgd.GoodsNum = tws.Num;
                        twgd.HotelCode = hotelcode;
                        twgd.WarehouseCode = wLossOverflow.WarehouseCode;
                        twgd.OutNum = 0;
                        // Example: 5 units at a last price of 3.2 adds 16 to inTotalMoney.
                        inTotalMoney += (float)(twgd.InPrice * twgd.GoodsNum);

                        // Lines are only collected here. GoodsIn saves them and raises stock after
                        // the loop.
                        twd.Add(twgd);
                    }

                }
                // Type 1 saves one out-voucher with OutType "4", whose OutPrice is the summed FIFO
                // cost of all lines.
                if (wLossOverflow.VoucherType == 1)
                {
                    twg.OutTime = dateTime;
                    twg.OutPrice = outTotalMoney;
                    twg.OutWarehouseCode = wLossOverflow.WarehouseCode;
                    twg.OutType = "4";
                    twg.HotelCode = hotelcode;
                    twg.Creater = creater;
                    BusinessDataAccessFacade.BusinessFacade.WGoodsOutBusiness.SaveWGoodsOut(twg);
                }
                else if (wLossOverflow.VoucherType == 2)
                {
                    // Type 2 runs GoodsIn with InType "4". It saves the collected lines, adds them
                    // to stock in this warehouse and saves the in-voucher.
                    twgs.WarehouseCode = wLossOverflow.WarehouseCode;
                    twgs.InTime = dateTime;
                    twgs.InType = "4";
                    twgs.InMoney = inTotalMoney;
                    twgs.HotelCode = hotelcode;
                    twgs.Creater = creater;
                    GoodsIn(twgs, twd);

                }
                // The voucher itself is saved last, and its result is the return value. Types
                // other than 1 and 2 save the detail lines and this voucher but move no stock.
                return BusinessDataAccessFacade.BusinessFacade.WLossOverflowBusiness.SaveWLossOverflow(wLossOverflow);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }





        }
        /// <summary>
        /// 对比库存数量与出数量
        /// </summary>
        /// <param name="listerr">回传报错信息数组</param>
        /// <param name="goodsCode">物品Code</param>
        /// <param name="outnum">出库数量</param>
        private void compareStoreNumAndOut(List<string> listerr, string goodsCode, double? outnum, string warehouseCode)
        {
            // Looks up this goods item's store row in the given warehouse for the current hotel.
            TWGoodsStore goodsStore = new TWGoodsStore();
            goodsStore.GoodsCode = goodsCode;
            goodsStore.HotelCode = Common.User.GetUser().HotelCode;
            goodsStore.WarehouseCode = warehouseCode;
            List<TWGoodsStore> wgs = BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SearchWGoodsStore(goodsStore);
            // With no store row, the message "<title>不存在！" is added and the check stops. The title
            // is fetched through SearchTWGoods by goods code.
            if (wgs.Count <= 0)
            {
                TWGoods twg = new TWGoods { GoodsCode = goodsCode };
                twg = SearchTWGoods(twg).FirstOrDefault();
                listerr.Add(twg.GoodsTitle + "不存在！");
                return;
            }
            // Only the first store row returned is compared.
            double? storeNum = wgs[0].StoreNum;
            // A shortage adds "<title>库存数量不够！". A null outnum or StoreNum makes the comparison
            // false, so such a line passes. Example: 6 requested against 5 in stock adds the
            // message, while 5 against 5 passes.
            if (outnum > storeNum)
            {
                TWGoods twg = new TWGoods { GoodsCode = goodsCode };
                twg = SearchTWGoods(twg).FirstOrDefault();
                listerr.Add(twg.GoodsTitle + "库存数量不够！");

            }
        }
        /// <summary>
        /// 物品报溢报损信息增加更新 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddWLossOverflow(TWLossOverflow obj)
        {
            try
            {
                obj.HotelCode = Common.User.GetUser().HotelCode;

                bool result = false;
                // Saves or updates the voucher only. Unlike SaveWLossOverflow, it handles no
                // detail lines or stock.
                if (obj.Id != null)
                {
                    TWLossOverflow twg = new TWLossOverflow();
                    twg.Id = obj.Id;
                    IList<Hashtable> list = BusinessDataAccessFacade.BusinessFacade.WLossOverflowBusiness.SearchWLossOverflow(twg);
                    if (list != null && list.Count > 0)
                    {

                        result = BusinessDataAccessFacade.BusinessFacade.WLossOverflowBusiness.UpdateWLossOverflow(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.WLossOverflowBusiness.SaveWLossOverflow(obj);
                    }
                }
                else
                {
                    result = BusinessDataAccessFacade.BusinessFacade.WLossOverflowBusiness.SaveWLossOverflow(obj);

                }

                if (result)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        #endregion 物品报溢报损

        #region 销售

        /// <summary>
        /// 查询销售表
        /// </summary>
        /// <param name="wSale"></param>
        /// <returns></returns>
        public IList<Hashtable> SearchWSale(TWSale wSale)
        {
            try
            {
                wSale.HotelCode = Common.User.GetUser().HotelCode;

                // Sale search returning Hashtable rows, scoped to the user's hotel.
                return BusinessDataAccessFacade.BusinessFacade.WSaleBusiness.SearchWSale(wSale);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 查询消费明细通过账户ID查询数据
        /// </summary>
        /// <param name="wSaleAccount"></param>
        /// <returns></returns>
        public IList<Hashtable> SearWSaleByAccount(TwSaleAccount wSaleAccount)
        {
            try
            {
                wSaleAccount.HotelCode = Common.User.GetUser().HotelCode;

                // Looks up sale rows through an account filter, with the hotel code stamped on
                // that filter.
                return BusinessDataAccessFacade.BusinessFacade.WSaleBusiness.SearWSaleByAccount(wSaleAccount);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

          /// <summary>
        /// 查询消费汇总数据
        /// </summary>
        /// <param name="wSaleAccount"></param>
        /// <returns></returns>
        public IList<Hashtable> SearWSaleTotal(TWSaleTotal wSaleAccount)
        {
            try
            {
                wSaleAccount.HotelCode = Common.User.GetUser().HotelCode;

                // Summary query, also scoped through the hotel code on its filter.
                return BusinessDataAccessFacade.BusinessFacade.WSaleBusiness.SearWSaleTotal(wSaleAccount);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除销售
        /// </summary>
        /// <param name="wSale"></param>
        /// <returns></returns>
        public bool DeleteWSale(TWSale wSale)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wSale.HotelCode = hotelCode;
                // Deletes the sale record only. The batches and store row lowered by GoodsSale are
                // not restored.
                return BusinessDataAccessFacade.BusinessFacade.WSaleBusiness.DeleteWSale(wSale);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新销售
        /// </summary>
        /// <param name="wSale"></param>
        /// <returns></returns>
        public bool UpdateWSale(TWSale wSale)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wSale.HotelCode = hotelCode;
                // Updates the sale without recomputing its FIFO cost.
                return BusinessDataAccessFacade.BusinessFacade.WSaleBusiness.UpdateWSale(wSale);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存销售
        /// </summary>
        /// <param name="wSale"></param>
        /// <returns></returns>
        public bool SaveWSale(TWSale wSale)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wSale.HotelCode = hotelCode;
                // The business save returns the new sale's id as a long, and longtobool turns it
                // into the bool this interface returns. No stock is withdrawn here, unlike
                // GoodsSale.
                return BusinessDataAccessFacade.BusinessFacade.WSaleBusiness.SaveWSale(wSale).longtobool();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 销售  增加跟新 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddWSale(TWSale obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;


                bool result = false;
                // Same Id-lookup upsert. The insert branches convert the returned id with
                // longtobool.
                if (obj.Id != null)
                {
                    TWSale twg = new TWSale();
                    twg.Id = obj.Id;
                    IList<Hashtable> list = BusinessDataAccessFacade.BusinessFacade.WSaleBusiness.SearchWSale(twg);
                    if (list != null && list.Count > 0)
                    {

                        result = BusinessDataAccessFacade.BusinessFacade.WSaleBusiness.UpdateWSale(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.WSaleBusiness.SaveWSale(obj).longtobool();
                    }
                }
                else
                {
                    result = BusinessDataAccessFacade.BusinessFacade.WSaleBusiness.SaveWSale(obj).longtobool();

                }

                if (result)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        #endregion 销售


        #region 物品调拨

        /// <summary>
        /// 查询物品调拨类
        /// </summary>
        /// <param name="wStoreAllot"></param>
        /// <returns></returns>
        public List<TWStoreAllot> SearchWStoreAllot(TWStoreAllot wStoreAllot)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wStoreAllot.HotelCode = hotelCode;
                // Typed transfer search, scoped to the user's hotel.
                return BusinessDataAccessFacade.BusinessFacade.WStoreAllotBusiness.SearchWStoreAllot(wStoreAllot);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 物品调拨信息列表查询
        /// </summary>
        /// <param name="wStoreAllot"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryWStoreAllot(TWStoreAllot wStoreAllot)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wStoreAllot.HotelCode = hotelCode;
                // Hashtable list query for transfers.
                return BusinessDataAccessFacade.BusinessFacade.WStoreAllotBusiness.QueryWStoreAllot(wStoreAllot);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除物品调拨类
        /// </summary>
        /// <param name="wStoreAllot"></param>
        /// <returns></returns>
        public bool DeleteWStoreAllot(TWStoreAllot wStoreAllot)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wStoreAllot.HotelCode = hotelCode;
                // Deletes the transfer record only. The out- and in-vouchers and the stock moved
                // by SaveWStoreAllot stay.
                return BusinessDataAccessFacade.BusinessFacade.WStoreAllotBusiness.DeleteWStoreAllot(wStoreAllot);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新物品调拨类
        /// </summary>
        /// <param name="wStoreAllot"></param>
        /// <returns></returns>
        public bool UpdateWStoreAllot(TWStoreAllot wStoreAllot)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wStoreAllot.HotelCode = hotelCode;
                // Updates the transfer header without moving stock again.
                return BusinessDataAccessFacade.BusinessFacade.WStoreAllotBusiness.UpdateWStoreAllot(wStoreAllot);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存物品调拨类
        /// </summary>
        /// <param name="wStoreAllot"></param>
        /// <param name="wAllotDetail"></param>
        /// <returns></returns>
        public string SaveWStoreAllot(TWStoreAllot wStoreAllot, List<TWAllotDetail> wAllotDetail)
        {
            //出库和入库
            //新增两张Outdetail和indetail  入库和出库具有关联性
            //入库单和出库单的制单人为当前账户


            try
            {
                THUser thuser = Common.User.GetUser();
                string hotelcode = thuser.HotelCode;
                string creater = thuser.Name;


                DateTime dateTime = DateTime.Now;
                TWGoodsIn tws = new TWGoodsIn();

                // One in-voucher code for the destination and one out-voucher code for the source
                // are drawn before the lines are processed.
                tws.InCode = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Core.Common.Constants.WRKD);
                List<TWGoodsInDetail> wGoodsInDetail = new List<TWGoodsInDetail>();

                TWGoodsOut twg = new TWGoodsOut();
                twg.OutCode = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Core.Common.Constants.WCKD);

                // totalMoney sums the batch cost of everything moved. It becomes both the
                // destination's InMoney and the source's OutPrice.
                float? totalMoney = 0;
                foreach (TWAllotDetail twd in wAllotDetail)
                {
                    twd.HotelCode = hotelcode;

                    TWGoodsStore twgs = new TWGoodsStore();
                    twgs.GoodsCode = twd.GoodsCode;
                    twgs.WarehouseCode = wStoreAllot.OutWareCode;
                    twgs.HotelCode = hotelcode;
                    // The source warehouse must hold at least the requested quantity. A missing
                    // store row or a smaller StoreNum aborts the call with LOWSTORE.
                    TWGoodsStore goodsStore = BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SearchWGoodsStore(twgs).FirstOrDefault();
                    //库存量小于出库量就报提示
                    if (goodsStore == null || goodsStore.StoreNum < twd.GoodsNum)
                    {
                        throw new Exception((Core.Common.Constants.LOWSTORE));
                    }

                    // The transfer line is saved before any stock moves.
                    BusinessDataAccessFacade.BusinessFacade.WAllotDetailBusiness.SaveWAllotDetail(twd);
                    double? outnum = 0;
                    TWGoodsStore tgs2 = new TWGoodsStore();
                    tgs2.HotelCode = hotelcode;
                    tgs2.WarehouseCode = wStoreAllot.OutWareCode;
                    // One out-detail object is reused for every batch this line draws on, with its
                    // quantity and price overwritten each time.
                    TWGoodsOutDetail twgoutdetail = new TWGoodsOutDetail();
                    twgoutdetail.OutCode = twg.OutCode;
                    twgoutdetail.GoodsCode = twd.GoodsCode;
                    twgoutdetail.OutNum = twd.GoodsNum;
                    twgoutdetail.HotelCode = hotelcode;
                    tgs2.GoodsCode = twgoutdetail.GoodsCode;
                    outnum = twgoutdetail.OutNum;
                    twgoutdetail.HotelCode = hotelcode;
                    // The same store row as goodsStore above, fetched again.
                    // UpdateInDetailAndStore lowers it after each batch.
                    TWGoodsStore cur_twg = BusinessDataAccessFacade.BusinessFacade.WGoodsStoreBusiness.SearchWGoodsStore(tgs2).FirstOrDefault();
                    // Unlike FIFOGoods, this batch filter does not set OutNum. Batches are used in
                    // the order the list is returned.
                    List<TWGoodsInDetail> wgoodsindetail = BusinessDataAccessFacade.BusinessFacade.WGoodsInDetailBusiness.SearchWGoodsInDetailByGoodsCode(new TWGoodsInDetail { GoodsCode = twgoutdetail.GoodsCode, HotelCode = hotelcode, WarehouseCode = wStoreAllot.OutWareCode });
                    for (int i = 0; i < wgoodsindetail.Count; i++)
                    {
                        // canout is the batch's GoodsNum minus OutNum, the part still open for
                        // withdrawal.
                        double? canout = wgoodsindetail[i].GoodsNum - wgoodsindetail[i].OutNum;
                        if (!(outnum > 0))
                        {
                            break;
                        }
                        // Same split as FIFOGoods: take the whole remainder from this batch, or
                        // empty the batch and continue. Example: moving 5 over batches with 3 left
                        // at 2 and 10 left at 4 saves out-details of 3 at 2 and 2 at 4. It adds
                        // matching in-details for the destination and raises totalMoney by 14.
                        if (canout >= outnum)
                        {
                            twgoutdetail.OutNum = outnum;
                            // outnum goes in both by ref, as the remaining request, and by value,
                            // as the amount taken. The copy keeps the amount while the ref drops
                            // to 0.
                            SaveOutAndInDetail(wStoreAllot, hotelcode, tws, wGoodsInDetail, ref totalMoney, twd, ref outnum, twgoutdetail, cur_twg, wgoodsindetail, i, outnum);


                        }

                        else
                        {

                            twgoutdetail.OutNum = canout;
                            // canout is passed as the amount taken, so the ref remainder drops by
                            // what this batch held.
                            SaveOutAndInDetail(wStoreAllot, hotelcode, tws, wGoodsInDetail, ref totalMoney, twd, ref outnum, twgoutdetail, cur_twg, wgoodsindetail, i, canout);


                        }

                    }





                }

                // GoodsIn receives the collected lines after all withdrawals, with InType "3". It
                // raises the destination's stock at the source batch prices.
                tws.WarehouseCode = wStoreAllot.InWareCode;
                tws.InTime = dateTime;
                tws.InType = "3";
                tws.HotelCode = hotelcode;
                tws.Creater = creater;
                tws.InMoney = totalMoney;
                GoodsIn(tws, wGoodsInDetail);

                // The out-voucher is saved directly with OutType "3" and Rebate 100. Its details
                // were saved during the loop.
                twg.OutWarehouseCode = wStoreAllot.OutWareCode;
                twg.OutTime = dateTime;
                twg.OutType = "3";
                twg.HotelCode = hotelcode;
                twg.Creater = creater;
                twg.OutPrice = totalMoney;
                twg.Rebate = 100;
                BusinessDataAccessFacade.BusinessFacade.WGoodsOutBusiness.SaveWGoodsOut(twg);


                wStoreAllot.HotelCode = hotelcode;
                wStoreAllot.Creater = creater;

                // The transfer record is saved last. SUCCESS or FAILURE reflects only this save.
                bool isSuccedd = BusinessDataAccessFacade.BusinessFacade.WStoreAllotBusiness.SaveWStoreAllot(wStoreAllot);
                if (isSuccedd)
                {
                    return Core.Common.Constants.SUCCESS;
                }

                else
                {
                    return Core.Common.Constants.FAILURE;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }




        }
        /// <summary>
        /// 保存入库和出库详情
        /// </summary>
        /// <param name="wStoreAllot"></param>
        /// <param name="hotelCode"></param>
        /// <param name="goodsin"></param>
        /// <param name="goodsindetail"></param>
        /// <param name="totalMoney"></param>
        /// <param name="_wAllotDetail"></param>
        /// <param name="outnum"></param>
        /// <param name="outdetail"></param>
        /// <param name="goodsStore"></param>
        /// <param name="wgoodsindetail"></param>
        /// <param name="i"></param>
        /// <param name="canoutnum"></param>
        private void SaveOutAndInDetail(TWStoreAllot wStoreAllot, string hotelCode,  TWGoodsIn goodsin, List<TWGoodsInDetail> goodsindetail, ref float? totalMoney, TWAllotDetail _wAllotDetail, ref double? outnum, TWGoodsOutDetail outdetail, TWGoodsStore goodsStore, List<TWGoodsInDetail> wgoodsindetail, int i, double? canoutnum)
        {

           
            // Stamps the batch price on the shared out-detail and saves it with the quantity the
            // caller set.
            outdetail.OutPrice = wgoodsindetail[i].InPrice;
            BusinessDataAccessFacade.BusinessFacade.WGoodsOutDetailBusiness.SaveWGoodsOutDetail(outdetail);

            // Each batch drawn yields one in-detail for the destination warehouse with the same
            // quantity and price, so the moved units keep their cost.
            TWGoodsInDetail inDetail = new TWGoodsInDetail();
            inDetail.InCode = goodsin.InCode;
            inDetail.GoodsCode = _wAllotDetail.GoodsCode;
            inDetail.GoodsNum = canoutnum;
            inDetail.HotelCode = hotelCode;
            inDetail.WarehouseCode = wStoreAllot.InWareCode;
            inDetail.InPrice = wgoodsindetail[i].InPrice;
            goodsindetail.Add(inDetail);
            // totalMoney gains quantity times batch price. Example: 2 at 4 adds 8.
            totalMoney += (float?)(wgoodsindetail[i].InPrice * canoutnum);
            // The batch's OutNum is raised before UpdateInDetailAndStore saves it and lowers the
            // source store row.
            wgoodsindetail[i].OutNum += canoutnum;

            outnum = UpdateInDetailAndStore(outnum, goodsStore, wgoodsindetail, i, canoutnum);

        }
        /// <summary>
        /// 物品调拨信息增加更新 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddWStoreAllot(TWStoreAllot obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;


                bool result = false;
                // Same Id-lookup upsert. It moves no stock, unlike SaveWStoreAllot.
                if (obj.Id != null)
                {
                    TWStoreAllot twg = new TWStoreAllot();
                    twg.Id = obj.Id;
                    List<TWStoreAllot> list = BusinessDataAccessFacade.BusinessFacade.WStoreAllotBusiness.SearchWStoreAllot(twg);
                    if (list != null && list.Count > 0)
                    {

                        result = BusinessDataAccessFacade.BusinessFacade.WStoreAllotBusiness.UpdateWStoreAllot(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.WStoreAllotBusiness.SaveWStoreAllot(obj);
                    }
                }
                else
                {
                    result = BusinessDataAccessFacade.BusinessFacade.WStoreAllotBusiness.SaveWStoreAllot(obj);

                }

                if (result)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }
        #endregion 物品调拨


        #region 供货商

        /// <summary>
        /// 查询供货商
        /// </summary>
        /// <param name="wSupplier"></param>
        /// <returns></returns>
        public List<TWSupplier> SearchWSupplier(TWSupplier wSupplier)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wSupplier.HotelCode = hotelCode;
                // The second argument is null. UpdateorAddWSupplier passes the supplier's Id as a
                // string there during its title check.
                List<TWSupplier> list = BusinessDataAccessFacade.BusinessFacade.WSupplierBusiness.SearchWSupplier(wSupplier, null);

                return list;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存供货商 DB模型
        /// </summary>
        /// <param name="wSupplier"></param>
        /// <returns></returns>
        public bool SaveWSupplier(TWSupplier wSupplier)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wSupplier.HotelCode = hotelCode;
                // Saves the supplier without the title check or the schedule that
                // UpdateorAddWSupplier adds.
                return BusinessDataAccessFacade.BusinessFacade.WSupplierBusiness.SaveWSupplier(wSupplier);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新供货商
        /// </summary>
        /// <param name="wSupplier"></param>
        /// <returns></returns>
        public bool UpdateWSupplier(TWSupplier wSupplier)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wSupplier.HotelCode = hotelCode;
                // Updates the supplier as sent.
                return BusinessDataAccessFacade.BusinessFacade.WSupplierBusiness.UpdateWSupplier(wSupplier);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除供货商
        /// </summary>
        /// <param name="wSupplier"></param>
        /// <returns></returns>
        public bool DeleteWSupplier(TWSupplier wSupplier)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wSupplier.HotelCode = hotelCode;
                // All unit-account entries of this supplier in the hotel are deleted before the
                // supplier itself.
                TWUnitAccount twu = new TWUnitAccount();
                twu.HotelCode = hotelCode;
                twu.SupplierCode = wSupplier.SupplierCode;
                BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.DeleteWUnitAccount(twu);
                return BusinessDataAccessFacade.BusinessFacade.WSupplierBusiness.DeleteWSupplier(wSupplier);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 供货商  增加跟新 
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="wSS"></param>
        /// <returns></returns>
        public string UpdateorAddWSupplier(TWSupplier obj, TWSupplierSchedule wSS)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;
                // The schedule also receives the hotel code, but it is saved only when a new
                // supplier is created.
                wSS.HotelCode = hotelCode;
                bool result = false;
                if (obj.Id != null)
                {
                    TWSupplier wWarehouse = new TWSupplier();
                    wWarehouse.SupplierTitle = obj.SupplierTitle;
                    wWarehouse.HotelCode = hotelCode;
                    // Edit path: a title search with the supplier's Id as the second argument. An
                    // empty list lets the edit proceed as an update.
                    List<TWSupplier> list = BusinessDataAccessFacade.BusinessFacade.WSupplierBusiness.SearchWSupplier(wWarehouse, obj.Id.ToString());
                    if (list != null && list.Count <= 0)
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.WSupplierBusiness.UpdateWSupplier(obj);
                    }
                    else
                    {
                        // Otherwise the title is checked again without the id. Any match returns
                        // ERROR2, and no match saves the record as a new supplier.
                        wWarehouse.HotelCode = hotelCode;
                        wWarehouse.SupplierTitle = obj.SupplierTitle;
                        List<TWSupplier> list2 = BusinessDataAccessFacade.BusinessFacade.WSupplierBusiness.SearchWSupplier(wWarehouse, null);
                        if (list2.Count > 0)
                        {

                            return Constants.ERROR2;

                        }
                        result = BusinessDataAccessFacade.BusinessFacade.WSupplierBusiness.SaveWSupplier(obj);
                    }
                }
                else
                {
                    TWSupplier wWarehouse = new TWSupplier();
                    wWarehouse.HotelCode = hotelCode;
                    wWarehouse.SupplierTitle = obj.SupplierTitle;
                    // A new supplier's schedule receives a fresh QCID serial as its InitialId.
                    wSS.InitialId =BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Core.Common.Constants.QCID);
                    List<TWSupplier> list = BusinessDataAccessFacade.BusinessFacade.WSupplierBusiness.SearchWSupplier(wWarehouse, null);
                    // Any supplier of this hotel with the same title returns ERROR2, before either
                    // the schedule or the supplier is saved.
                    if (list.Count > 0)
                    {
                        //已有此名称
                        return Constants.ERROR2;
                    }
                    // The schedule is saved before the supplier, and only the supplier save's
                    // result decides the return value.
                    BusinessDataAccessFacade.BusinessFacade.WSupplierScheduleBusiness.SaveWSupplierSchedule(wSS);
                    result = BusinessDataAccessFacade.BusinessFacade.WSupplierBusiness.SaveWSupplier(obj);

                }



                if (result)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// 供货商列表查询
        /// </summary>
        /// <param name="wSupplier"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryWSupplier(TWSupplier wSupplier)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wSupplier.HotelCode = hotelCode;
                // Hashtable list query for suppliers, scoped to the user's hotel.
                return BusinessDataAccessFacade.BusinessFacade.WSupplierBusiness.QueryWSupplier(wSupplier);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion 供货商


        #region 供货商收付账

        /// <summary>
        /// 查询供货商往来账明细记录
        /// </summary>
        /// <param name="wUnitAccount"></param>
        /// <returns></returns>
        public List<TWUnitAccount> SearchWUnitAccount(TWUnitAccount wUnitAccount)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wUnitAccount.HotelCode = hotelCode;
                // Typed account-entry search, scoped to the user's hotel.
                return BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.SearchWUnitAccount(wUnitAccount);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询应收应付账
        /// </summary>
        /// <param name="wUnitAccount"></param>
        /// <returns></returns>
        public IList<Hashtable> SelectTWAccountsPayable(TWUnitAccount wUnitAccount)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wUnitAccount.HotelCode = hotelCode;
                TWSupplier temp = new TWSupplier();

                // The first query gives one row per supplier with supplier_code and
                // supplier_title. Each row is then replaced by a second query for that supplier
                // alone.
                IList<Hashtable> ihtList = BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.SelectTWAccountsPayable(wUnitAccount);
                IList<Hashtable> nList = new List<Hashtable>();
                foreach (Hashtable temems in ihtList)
                {
                    string code = temems["supplier_code"].ToString();
                    string name = temems["supplier_title"].ToString();
                    TWSupplierSchedule twss = new TWSupplierSchedule();
                    twss.SupplierCode = code;
                    twss.HotelCode = hotelCode;
                    // The supplier's first schedule row, if there is one, supplies a CreateTime
                    // for the per-supplier filter.
                    Hashtable getTwss = SearchWSupplierSchedule(twss).FirstOrDefault();
                    string p = "";
                    TWUnitAccount temps = new TWUnitAccount();
                    if (getTwss != null)
                    {
                        p = getTwss["CreateTime"].ToString();
                        // Parses the stored CreateTime text back into a DateTime. Without a
                        // schedule, the filter carries no CreateTime.
                        temps.CreateTime = DateTime.Parse(p);
                    }
                    temps.HotelCode = hotelCode;
                    temps.SupplierCode = code;
                    Hashtable getCount = BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.SelectTWAccountsPayable(temps).FirstOrDefault();

                    // When the per-supplier query returns nothing, a row with the supplier's code
                    // and title and cg, th, fk and tk all set to 0 stands in. Every supplier from
                    // the first query therefore still appears once.
                    if (getCount == null)
                    {
                        Hashtable itt = new Hashtable();
                        itt.Add("supplier_code", code);
                        itt.Add("supplier_title", name);
                        itt.Add("cg", 0);
                        itt.Add("th", 0);
                        itt.Add("fk", 0);
                        itt.Add("tk", 0);
                        nList.Add(itt);
                    }
                    else
                    {
                        nList.Add(getCount);
                    }

                }

                // Row order follows the first query.
                return nList;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 查询结账明细记录
        /// </summary>
        /// <param name="wUnitAccount"></param>
        /// <returns></returns>
        public IList<Hashtable> SelectTWUnitAccountDetail(TWUnitAccount wUnitAccount)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wUnitAccount.HotelCode = hotelCode;
                // Detail query for account entries, scoped to the user's hotel.
                return BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.SelectTWUnitAccountDetail(wUnitAccount);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除供货往来账
        /// </summary>
        /// <param name="wUnitAccount"></param>
        /// <returns></returns>
        public bool DeleteWUnitAccount(TWUnitAccount wUnitAccount)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wUnitAccount.HotelCode = hotelCode;
                // Deletes the entries that match the filter, within the user's hotel.
                return BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.DeleteWUnitAccount(wUnitAccount);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 跟新供货往来账
        /// </summary>
        /// <param name="wUnitAccount"></param>
        /// <returns></returns>
        public bool UpdateWUnitAccount(TWUnitAccount wUnitAccount)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                wUnitAccount.HotelCode = hotelCode;
                // Updates an entry as sent, keeping its stored creator and time unless the caller
                // changed them.
                return BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.UpdateWUnitAccount(wUnitAccount);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存供货往来账
        /// </summary>
        /// <param name="wUnitAccount"></param>
        /// <returns></returns>
        public bool SaveWUnitAccount(TWUnitAccount wUnitAccount)
        {
            try
            {
                // Creater and CreateTime are always set from the current user and clock, replacing
                // the caller's values.
                string hotelCode = Common.User.GetUser().HotelCode;
                wUnitAccount.HotelCode = hotelCode;
                wUnitAccount.Creater = Common.User.GetUser().Name;
                wUnitAccount.CreateTime = DateTime.Now;
                return BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.SaveWUnitAccount(wUnitAccount);

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 供货往来账  增加更新 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddWUnitAccount(TWUnitAccount obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;


                bool result = false;
                // Same Id-lookup upsert. Unlike SaveWUnitAccount, it does not stamp the creator or
                // time.
                if (obj.Id != null)
                {
                    TWUnitAccount twg = new TWUnitAccount();
                    twg.Id = obj.Id;
                    List<TWUnitAccount> list = BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.SearchWUnitAccount(twg);
                    if (list != null && list.Count > 0)
                    {

                        result = BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.UpdateWUnitAccount(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.SaveWUnitAccount(obj);
                    }
                }
                else
                {
                    result = BusinessDataAccessFacade.BusinessFacade.WUnitAccountBusiness.SaveWUnitAccount(obj);

                }

                if (result)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

        }


        #endregion 供货商收付账


        #region 供应商处理计划

        /// <summary>
        /// 查询供应商处理计划
        /// </summary>
        /// <param name="wSupplier"></param>
        /// <returns></returns>
        public IList<Hashtable> SearchWSupplierSchedule(TWSupplierSchedule wSupplier)
        {
            try
            {
                wSupplier.HotelCode = Common.User.GetUser().HotelCode;
                // Schedule search scoped to the user's hotel. SelectTWAccountsPayable uses it to
                // find a supplier's CreateTime.
                return BusinessDataAccessFacade.BusinessFacade.WSupplierScheduleBusiness.SearchWSupplierSchedule(wSupplier);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }



        /// <summary>
        /// 保存供应商处理计划
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool SaveWSupplierSchedule(TWSupplierSchedule obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;
                // CreateTime and a new QCID serial InitialId are always assigned here, replacing
                // any caller values.
                obj.CreateTime = DateTime.Now;
                obj.InitialId = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo(Core.Common.Constants.QCID);
                bool result = false;
                result = BusinessDataAccessFacade.BusinessFacade.WSupplierScheduleBusiness.SaveWSupplierSchedule(obj);
                return result;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 更新供应商处理计划
        /// </summary>
        /// <param name="wSupplierSchedule"></param>
        /// <returns></returns>
        public bool UpdateWSupplierSchedule(TWSupplierSchedule wSupplierSchedule)
        {
            // The update and the delete have no try/catch, so business-layer exceptions reach the
            // caller with their original type.
            wSupplierSchedule.HotelCode = Common.User.GetUser().HotelCode;
            return BusinessDataAccessFacade.BusinessFacade.WSupplierScheduleBusiness.UpdateWSupplierSchedule(wSupplierSchedule);

        }

        /// <summary>
        /// 删除供应商处理计划
        /// </summary>
        /// <param name="wSupplierSchedule"></param>
        /// <returns></returns>
        public bool DeleteWSupplierSchedule(TWSupplierSchedule wSupplierSchedule)
        {
            // Deletes schedules that match the filter within the user's hotel.
            wSupplierSchedule.HotelCode = Common.User.GetUser().HotelCode;
            return BusinessDataAccessFacade.BusinessFacade.WSupplierScheduleBusiness.DeleteWSupplierSchedule(wSupplierSchedule);
        }

        #endregion

    }
}
