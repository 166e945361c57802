/*
 * Gives the business layer access to guest orders. Most methods pass their arguments straight to
 * UOrderDao and return its result unchanged. The overloads that also take u_qlycode and hotelcode
 * add a step when that code is non-empty: they write upload records through HXmlUpdownBusiness for
 * each affected order row, keyed by hotelcode and u_qlycode. For save and update these records
 * follow the database change. For delete they come first, because the rows must still be readable.
 * The boolean returned is always the DAO's own result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Business.Hotel;


namespace MELREVIO.Server.Business.User.Impl
{
    public class UOrderBusiness : BusinessDataAccessFacade, IUOrderBusiness
    {
        /// <summary>
        /// 搜索客单
        /// </summary>
        public List<TUOrder> SearchUOrder(TUOrder uOrder)
        {
            return DataAccessFacade.UOrderDao.SearchUOrder(uOrder);
        }

        /// <summary>
        /// 分页查询客单
        /// </summary>
        public IList<Hashtable> QueryUOrder(TUOrder uOrder, PageUtil pageUtil)
        {
            return DataAccessFacade.UOrderDao.QueryUOrder(uOrder, pageUtil);
        }

        /// <summary>
        /// 删除客单
        /// </summary>
        public bool DeleteUOrder(TUOrder uOrder)
        {
            return DataAccessFacade.UOrderDao.DeleteUOrder(uOrder);
        }
        /// <summary>
        /// 将RMS订单删除
        /// </summary>
        /// <param name="uOrder"></param>
        /// <param name="u_qlycode"></param>
        /// <param name="hotelcode"></param>
        /// <returns></returns>
        public bool DeleteUOrder(TUOrder uOrder, string u_qlycode, string hotelcode)
        {
            // With a null or empty u_qlycode no records are written, and the call does only what
            // the plain DeleteUOrder does.
            if (!String.IsNullOrEmpty(u_qlycode))
            {
                // Rows are fetched before the delete below so that each row's source, type and
                // third-party number can still be read. When uOrder.Id is null, the Id search
                // result is replaced by a search on OrderNo, so every row sharing that number gets
                // its own records.
                var lstorder = DataAccessFacade.UOrderDao.SearchUOrder(new TUOrder() { Id = uOrder.Id });
                if (!uOrder.Id.HasValue)
                {
                    lstorder = DataAccessFacade.UOrderDao.SearchUOrder(new TUOrder() { OrderNo = uOrder.OrderNo });
                }
                foreach (var order in lstorder)
                {
                    // Both source and type must be "6". An order with source "6" and any other
                    // type falls through to the last branch, which also passes ThirdOrderNo.
                    if ("6".Equals(order.OrderSource) && "6".Equals(order.OrderType))
                    {//团队入住单 
                        BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.CheckIn, "2", order.Id.ToString());
                    }
                    else if ("4".Equals(order.OrderSource))
                    {//预订客单 
                        // First throws if no reserve matches this ThirdOrderNo, and the exception
                        // leaves the method before DeleteUOrder runs, so the row is not deleted.
                        TUReserve reServe = DataAccessFacade.UReserveDao.SearchUReserve(new TUReserve() { ThirdOrderNo = order.ThirdOrderNo }).First();
                        // A reserve record carrying "03" and the reserve's own OrderNo is written
                        // before the check-in record for the same order Id.
                        BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.Reserve, "2", order.Id.ToString(), "03", reServe.OrderNo);
                        BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.CheckIn, "2", order.Id.ToString());
                    }
                    else if ("2".Equals(order.OrderSource) || "3".Equals(order.OrderSource))
                    {
                    }
                    else
                    {//零散客人入住单 
                        BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.CheckIn, "2", order.Id.ToString(), order.ThirdOrderNo);
                    }
                }
            }
            // Runs whether or not any records were written, and its result is what the method
            // returns.
            return DataAccessFacade.UOrderDao.DeleteUOrder(uOrder);
        }

        /// <summary>
        /// 搜索单条客单
        /// </summary>
        public List<TUOrder> SearchSingleUOrder(TUOrder uOrder)
        {
            return DataAccessFacade.UOrderDao.SearchSingleUOrder(uOrder);
        }

        /// <summary>
        /// 更新客单
        /// </summary>
        public bool UpdateUOrder(TUOrder uOrder)
        {
            return DataAccessFacade.UOrderDao.UpdateUOrder(uOrder);
        }

        /// <summary>
        /// The update runs first, and records are written only when it returns true, so a failed
        /// update leaves nothing to upload. Rows are reloaded by OrderNo, so every row sharing that
        /// number gets a "3" check-in record, not just the row that was passed in.
        /// </summary>
        public bool UpdateUOrder(TUOrder uOrder, string u_qlycode, string hotelcode)
        {
            var result = DataAccessFacade.UOrderDao.UpdateUOrder(uOrder);
            if (result && !String.IsNullOrEmpty(u_qlycode))
            {
                var listOrderById = DataAccessFacade.UOrderDao.SearchUOrder(new TUOrder() { OrderNo = uOrder.OrderNo });
                foreach (var u in listOrderById)
                {
                    BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.CheckIn, "3", u.Id.ToString());
                }
            }

            return result;
        }
        /// <summary>
        /// Does the same as the UpdateUOrder overload that takes codes, then adds a single
        /// check-out record after the loop. That record has an empty id and carries the input's
        /// OrderNo and ThirdOrderNo.
        /// </summary>
        public bool UpdateUOrder_offline(TUOrder uOrder, string u_qlycode, string hotelcode)
        {
            var result = DataAccessFacade.UOrderDao.UpdateUOrder(uOrder);
            if (result && !String.IsNullOrEmpty(u_qlycode))
            {
                var listOrderById = DataAccessFacade.UOrderDao.SearchUOrder(new TUOrder() { OrderNo = uOrder.OrderNo });
                foreach (var u in listOrderById)
                {
                    BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.CheckIn, "3", u.Id.ToString());
                }
                BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.CheckOut, "3", string.Empty, uOrder.OrderNo, uOrder.ThirdOrderNo);
            }
            return result;
        }
        /// <summary>
        /// 保存客单
        /// </summary>
        public bool SaveUOrder(TUOrder uOrder)
        {
            return DataAccessFacade.UOrderDao.SaveUOrder(uOrder);
        }

        /// <summary>
        /// 搜索客单关系表
        /// </summary>
        public IList<Hashtable> SearchAllOrderRela(TUOrder uOrder)
        {
            return DataAccessFacade.UOrderDao.SearchAllOrderRela(uOrder);
        }

        /// <summary>
        /// 搜索客单关系表
        /// </summary>
        public IList<Hashtable> SearchOrderInfo(TUOrder uOrder)
        {
            return DataAccessFacade.UOrderDao.SearchOrderInfo(uOrder);
        }

        /// <summary>
        /// 搜索客单关系表
        /// </summary>
        public IList<Hashtable> SearchOrderByOrderRela(TUOrder uOrder)
        {
            return DataAccessFacade.UOrderDao.SearchOrderByOrderRela(uOrder);
        }

        /// <summary>
        /// 更新客单表
        /// </summary>
        public bool UpdateUOrderGuest(TUOrder uOrder)
        {
            return DataAccessFacade.UOrderDao.UpdateUOrderGuest(uOrder);

        }
        public bool UpdateUOrderGuest(TUOrder uOrder, string u_qlycode, string hotelcode)
        {
            var result = DataAccessFacade.UOrderDao.UpdateUOrderGuest(uOrder);
            if (result && !String.IsNullOrEmpty(u_qlycode))
            {
                // Passes both Id and OrderNo as search fields, whereas UpdateUOrder passes OrderNo
                // only.
                var listOrderById = DataAccessFacade.UOrderDao.SearchUOrder(new TUOrder() { Id = uOrder.Id, OrderNo = uOrder.OrderNo });

                foreach (var u in listOrderById)
                {
                    BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.CheckIn, "3", u.Id.ToString());
                }
            }
            return result;
        }
        /// <summary>
        /// Saves first. Then, only if the save succeeds and u_qlycode is set, it reloads rows by
        /// uOrder.Id and writes a "1" check-in record for each row found.
        /// </summary>
        public bool SaveUOrder(TUOrder uOrder, string u_qlycode, string hotelcode)
        {
            var result = DataAccessFacade.UOrderDao.SaveUOrder(uOrder);
            if (result && !String.IsNullOrEmpty(u_qlycode))
            {
                var listOrderById = DataAccessFacade.UOrderDao.SearchUOrder(new TUOrder() { Id = uOrder.Id });

                foreach (var u in listOrderById)
                {
                    BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.CheckIn, "1", u.Id.ToString());
                    // Tests the input's OrderSource rather than the reloaded row's, but matches
                    // the reserve by the reloaded row's ThirdOrderNo. First throws if no reserve
                    // matches, after that row's check-in record was already written.
                    if ("4".Equals(uOrder.OrderSource))
                    {//预订客单 
                        TUReserve reServe = DataAccessFacade.UReserveDao.SearchUReserve(new TUReserve() { ThirdOrderNo = u.ThirdOrderNo }).First();
                        // Written with "02", where DeleteUOrder passes "03" for the same kind of
                        // reserve record.
                        BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode }, BusinessType.Reserve, "1", u.Id.ToString(), "02", reServe.OrderNo);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 根据客单号查询主客单信息
        /// </summary>
        public IList<Hashtable> SearchNormalOrderInfo(Hashtable hashTable)
        {
            return DataAccessFacade.UOrderDao.SearchNormalOrderInfo(hashTable);
        }
    }
}
