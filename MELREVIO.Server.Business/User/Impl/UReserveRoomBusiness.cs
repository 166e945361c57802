/*
 * Handles reserved-room records: most methods forward straight to UReserveRoomDao on the inherited
 * DataAccessFacade, but the DeleteUReserveRoom, UpdateUReserveRoom and SaveUReserveRoom overloads
 * that take u_qlycode and hotelcode also queue sync records. For those overloads, the room rows
 * are read with SearchUReserveRoom and the owning reservation is loaded through UReserveDao by
 * main order number. Unless the reservation's OrderSource is excluded,
 * HXmlUpdownBusiness.SaveHXmlUpdown is then called once per row with BusinessType.DELETE_ROOM and
 * an action code of "2" for delete, "3" for update or "1" for save. A null or empty u_qlycode
 * skips the sync.
 */
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.Business.User.Impl
{
    public class UReserveRoomBusiness : BusinessDataAccessFacade, IUReserveRoomBusiness
    {
        /// <summary> 预定信息房间查询</summary> 
        public List<TUReserveRoom> QueryUReserveRoomJob(TUReserveRoom uReserveRoom)
        {
            return DataAccessFacade.UReserveRoomDao.QueryUReserveRoomJob(uReserveRoom);
        }

        /// <summary>
        /// 预订客房（主场景）
        /// </summary>
        /// <param name="uReserve"></param>
        /// <param name="NoIn">格式:0001','0002','0003</param>
        /// <returns></returns>
        public  IList<System.Collections.Hashtable>  SelectDestineRoom(TUReserve uReserve, string NoIn="")
        {
            // When NoIn is omitted, its empty-string default is forwarded unchanged.
            return DataAccessFacade.UReserveRoomDao.SelectDestineRoom(uReserve,NoIn);
        }

        /// <summary>
        /// 修改预订信息（R200修改房租输入房间号回显项目）
        /// </summary>
        /// <param name="hasTable"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public  IList<System.Collections.Hashtable>  SelectDestineRoomInfo(System.Collections.Hashtable hasTable, PageUtil pageUtil)
        {
            return DataAccessFacade.UReserveRoomDao.SelectDestineRoomInfo(hasTable, pageUtil);
        }

        /// <summary> 预定信息用户查询</summary>
        public IList<System.Collections.Hashtable> SearchUReserveRoom(TUReserveRoom uReserveRoom)
        {
            return DataAccessFacade.UReserveRoomDao.SearchUReserveRoom(uReserveRoom);
        }

        /// <summary> 预定信息用户查询</summary>
        public IList<System.Collections.Hashtable> QueryUReserveRoom(TUReserveRoom uReserveRoom)
        {
            return DataAccessFacade.UReserveRoomDao.QueryUReserveRoom(uReserveRoom);
        }

        /// <summary> 预定信息用户删除</summary> 
        public bool DeleteUReserveRoom(TUReserveRoom uReserveRoom)
        {
            return DataAccessFacade.UReserveRoomDao.DeleteUReserveRoom(uReserveRoom);
        }

        /// <summary> 预定信息用户删除</summary> 
        public bool DeleteUReserveRoom(TUReserveRoom uReserveRoom,string u_qlycode,string hotelcode)
        {
            // The reservation is fetched by the room's MainOrderNo before anything is deleted, and
            // FirstOrDefault yields null when no reservation matches, which the check below treats
            // as no sync.
            TUReserve tUReserve = DataAccessFacade.UReserveDao.SearchUReserve(
                       new TUReserve()
                       {
                           OrderNo = uReserveRoom.MainOrderNo
                       }).FirstOrDefault();
            // Sync happens only when u_qlycode is non-empty, the reservation exists and its
            // OrderSource is not "2", "3" or "4"; a null OrderSource passes this check. Every
            // other case falls through to the plain delete.
            if (!string.IsNullOrEmpty(u_qlycode) && (tUReserve != null )
                && !"4".Equals(tUReserve.OrderSource)
                && !"2".Equals(tUReserve.OrderSource)
                                && !"3".Equals(tUReserve.OrderSource)
                )
            {
                // Room rows are read while they still exist, ahead of the delete call, so each
                // row's "id" can go into a sync record; with three matching rows, three records
                // are saved with action code "2".
                IList<System.Collections.Hashtable> ss = DataAccessFacade.UReserveRoomDao.SearchUReserveRoom(uReserveRoom);
                foreach (System.Collections.Hashtable tt in ss)
                {
                    //退订时，要同步退订该物理房关联的第一宿营地虚拟房
                    BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode },
                        BusinessType.DELETE_ROOM, "2", tt["id"].ToString(), string.Empty,
                        string.Empty, string.Empty);


                }       
            }

            // The delete runs whether or not sync records were written, and only its result is
            // returned; nothing here undoes sync records already saved if it returns false.
            return DataAccessFacade.UReserveRoomDao.DeleteUReserveRoom(uReserveRoom);
        }       

        /// <summary> 预定信息用户编辑</summary>
        public bool UpdateUReserveRoom(TUReserveRoom uReserveRoom)
        {
            return DataAccessFacade.UReserveRoomDao.UpdateUReserveRoom(uReserveRoom);
        }

        /// <summary> 预定信息用户编辑</summary>
        public bool UpdateUReserveRoom(TUReserveRoom uReserveRoom,string u_qlycode,string hotelcode)
        {
            // Unlike delete, the update runs first and sync happens only when it reports success,
            // so a failed update leaves no sync record.
            bool success =  DataAccessFacade.UReserveRoomDao.UpdateUReserveRoom(uReserveRoom);
            if (success &&(!string.IsNullOrEmpty(u_qlycode) ))           
            {
                // The updated entity itself serves as the search filter that finds the affected
                // room rows.
                IList<System.Collections.Hashtable> ss = DataAccessFacade.UReserveRoomDao.SearchUReserveRoom(uReserveRoom);
                foreach (System.Collections.Hashtable tt in ss)
                {
                    // First, not FirstOrDefault: if a row's main_order_no matches no reservation,
                    // this throws InvalidOperationException after the update has already been
                    // applied, so each room row must point to an existing reservation.
                    TUReserve tUReserve = DataAccessFacade.UReserveDao.SearchUReserve(
                       new TUReserve()
                       {
                           OrderNo = tt["main_order_no"].ToString()
                       }).First();
                    // Update excludes one more OrderSource than save and delete: "6" as well as
                    // "2", "3" and "4".
                    if (
                        !"6".Equals(tUReserve.OrderSource)
                        && !"4".Equals(tUReserve.OrderSource)
                        && !"2".Equals(tUReserve.OrderSource)
                                && !"3".Equals(tUReserve.OrderSource)
                        )
                    {

                        // The prefix test reads the incoming uReserveRoom.OrderNo, not the row, so
                        // every row in the loop takes the same branch, and OrderNo needs at least
                        // two characters or Substring throws. A "YD" order sends an empty sixth
                        // argument; any other order sends the row's main_order_no.
                        if (uReserveRoom.OrderNo.Substring(0, 2).Equals("YD"))
                        {
                            //是预定的房间
                            BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode },
                            BusinessType.DELETE_ROOM, "3", tt["id"].ToString(), string.Empty,
                            string.Empty,string.Empty);
                        }
                        else
                        {
                            if (uReserveRoom.State.Equals("0"))
                            {
                                //退入住
                            }

                            if (uReserveRoom.State.Equals("2"))
                            {
                                //正常退房
                            }

                            if (uReserveRoom.State.Equals("1"))
                            {
                                //入住
                            }
                            ////不是预定的房间

                        BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode },
                     BusinessType.DELETE_ROOM, "3", tt["id"].ToString(), string.Empty,
                     tt["main_order_no"].ToString(), string.Empty);
                        }
                    }

                }
            }

            // Returns the update result whether or not sync records were written; the return value
            // of SaveHXmlUpdown is not used.
            return success;
        }

        /// <summary> 预定信息用户增加</summary> 
        public bool SaveUReserveRoom(TUReserveRoom uReserveRoom)
        {
            return DataAccessFacade.UReserveRoomDao.SaveUReserveRoom(uReserveRoom);
        }

        /// <summary> 预定信息用户增加</summary> 
        public bool SaveUReserveRoom(TUReserveRoom uReserveRoom,string u_qlycode,string hotelcode)
        {
            // Save first, then sync only on success; the saved entity is then used as the filter
            // to read the new rows back and get their "id" values.
            bool success = DataAccessFacade.UReserveRoomDao.SaveUReserveRoom(uReserveRoom);
            if (success && (!string.IsNullOrEmpty(u_qlycode)))
            {
                IList<System.Collections.Hashtable> ss = DataAccessFacade.UReserveRoomDao.SearchUReserveRoom(uReserveRoom);
                foreach (System.Collections.Hashtable tt in ss)
                {
                    TUReserve tUReserve = DataAccessFacade.UReserveDao.SearchUReserve(
                       new TUReserve()
                       {
                           OrderNo = tt["main_order_no"].ToString()
                       }).First();
                    // Same exclusion as delete: OrderSource "2", "3" and "4" skip the sync record,
                    // while a null OrderSource does not.
                    if (
                        !"4".Equals(tUReserve.OrderSource)
                        && !"2".Equals(tUReserve.OrderSource)
                                && !"3".Equals(tUReserve.OrderSource)
                        )
                    {
                        BusinessFacade.HXmlUpdownBusiness.SaveHXmlUpdown(new THXmlUpdown() { Hotelcode = hotelcode, QlyHotelcode = u_qlycode },
                                BusinessType.DELETE_ROOM, "1", tt["id"].ToString(), string.Empty,
                                string.Empty, string.Empty);
                    }

                }
            }

            return success;
        }

        /// <summary> 预定信息用户查询</summary>
        public IList<System.Collections.Hashtable> SearchUReserveRoom_day(TUReserveRoom uReserveRoom)
        {
            return DataAccessFacade.UReserveRoomDao.SearchUReserveRoom_day(uReserveRoom);
        }
        /// <summary>
        /// 组合连接预定表、预定房表、团队预定、会议预定预查询
        /// </summary>
        /// <param name="hashtable"></param>
        /// <returns></returns>
        public IList<System.Collections.Hashtable> SearchUReserveRoom_qly(System.Collections.Hashtable hashtable)
        {
            // The Hashtable conditions pass through as is, so their key names must match the DAO
            // query.
            return DataAccessFacade.UReserveRoomDao.SearchUReserveRoom_qly(hashtable);
        }
        /// <summary>
        /// 预定房间信息
        /// </summary>
        /// <param name="uReserveRoom">预定房间表实体类</param>
        /// <returns>放回UReserveRoom集合类型</returns>
        public IList<TUReserveRoom> QueryUReserveRoomRetunObject(TUReserveRoom uReserveRoom)
        {
            return DataAccessFacade.UReserveRoomDao.QueryUReserveRoomRetunObject(uReserveRoom);
        }
    }
}
