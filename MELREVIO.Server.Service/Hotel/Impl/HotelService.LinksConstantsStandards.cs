/*
 * Provides service-layer operations for chain link records, update logs, system constants and
 * dictionary entries, standards and customer account records. It also has private helpers that
 * copy template roles, permissions, serials, initialization rows and settlement constants onto a
 * newly created hotel. Public methods hand their entity to the business layer, mostly through
 * BusinessDataAccessFacade.BusinessFacade and a few times through an object resolved from the
 * Spring container; several map the boolean outcome to Constants.SUCCESS or an error code. Where
 * scope matters, they read the logged-in user through Common.User.GetUser() and fill in or
 * overwrite the entity's hotel or link code before the call. Saving the T_HTIME constant in a
 * batch also reschedules the hotel's business report job through QuartzBusiness.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Service.Common;
using System.Collections;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Business.Hotel.Impl;
using log4net;
using MELREVIO.Server.Service.BusinessReport;
using MELREVIO.Server.Service.Jobs;
using MELREVIO.Server.Service.Jobs.Impl;
using Constants = MELREVIO.Server.Common.Constants;
namespace MELREVIO.Server.Service.Hotel.Impl
{
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService, IPermissionService, IRoleService,
        IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService, IHAccounts, IHBusinessService,
        IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService,
        IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService, IHEventMainService,
        IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
        #region 新建酒店时的修改逻辑
        /// <summary>
        /// 新建完酒店后，该酒店下用户新增角色
        /// </summary>
        /// <param name="roles">角色列表</param>
        void AdduserRole(List<THRole> roles, string u_hotelcode)
        {
            // Each template role gets the new hotel's code and a newly generated role code, then
            // is saved in list order. The loop stops at the first save that returns false, so
            // roles before it stay saved, later ones are skipped, and nothing is logged.
            try
            {
                if (roles != null)
                {
                    foreach (var item in roles)
                    {
                        item.HotelCode = u_hotelcode;
                        // The incoming RoleCode is replaced here. AdduserRoleByPermission does not
                        // remap role codes, so permission rows keep whatever role code they arrive
                        // with.
                        item.RoleCode = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.GetSerialNo("HJS");
                        bool isSuccess = BusinessDataAccessFacade.BusinessFacade.HRoleBusiness.SaveHRole(item);
                        if (isSuccess == false)
                        {
                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only exceptions are logged, and only their message. The method still returns
                // normally, so the caller cannot tell a failed insert from a successful one.
                log.Error("新增酒店时新增角色出错:" + e.Message);
            }
        }

        /// <summary>
        /// 新建完酒店后，给新加的角色添加权限列表
        /// </summary>
        /// <param name="roleperm">权限列表</param>
        void AdduserRoleByPermission(List<THRolePerm> roleperm, string hotelcode)
        {
            // Same pattern as AdduserRole: set the hotel code, save each permission row in order,
            // and stop at the first false result without logging.
            try
            {
                if (roleperm != null)
                {
                    foreach (var item in roleperm)
                    {
                        item.HotelCode = hotelcode;
                        bool isSuccess = BusinessDataAccessFacade.BusinessFacade.HRolePermBusiness.SaveHRolePerm(item);
                        if (isSuccess == false)
                        {
                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("新增酒店时添加角色权限是出错:" + e.Message);
            }
        }

        /// <summary>
        /// 添加酒店基本时采用的模式时，添加流水号表，后期可能会修改成其他表
        /// </summary>
        /// <param name="serial">流水号</param>
        void AddSerials(List<THSerial> serial, string hotelcode)
        {
            // Serial rows are saved for the new hotel with only HotelCode changed, and the loop
            // stops quietly at the first failed save.
            try
            {
                if (serial != null)
                {
                    foreach (var item in serial)
                    {
                        item.HotelCode = hotelcode;
                        bool isSuccess = BusinessDataAccessFacade.BusinessFacade.SerialNoBusiness.SaveSerial(item);
                        if (isSuccess == false)
                            return;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("新增酒店时添加流水号表：" + e.Message);
            }
        }

        /// <summary>
        /// Builds one Inint row per hashtable, using only its "hotelcodetype" entry. A hashtable
        /// without that key returns null from the indexer, so the ToString call throws and the
        /// catch below logs it, ending the loop.
        /// </summary>
        void Addinints(IList<Hashtable> hashtalbes, string hotelcode)
        {
            try
            {
                if (hashtalbes != null)
                {
                    foreach (var item in hashtalbes)
                    {
                        MELREVIO.Server.Models.Hotel.Inint inints = new Models.Hotel.Inint();
                        inints.Hotelcode = hotelcode;
                        inints.Hotelcodetype = item["hotelcodetype"].ToString();
                        bool isSuccess = BusinessDataAccessFacade.BusinessFacade.HSysHzBusiness.SaveInint(inints);
                        if (isSuccess == false)
                            return;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("新增酒店信息时添加初始化表失败" + e.Message);
            }
        }

        /// <summary>
        /// Settlement constants follow the same copy-and-save loop; as in the other helpers, the
        /// caller's THSettlement objects are changed in place.
        /// </summary>
        void Addtusetlement(List<THSettlement> hsettlement, string hotelcode)
        {
            try
            {
                if (hsettlement != null)
                {
                    foreach (var item in hsettlement)
                    {
                        item.HotelCode = hotelcode;
                        bool isSuccess = BusinessDataAccessFacade.BusinessFacade.HSettlementBusiness.SaveHSettlement(item);
                        if (isSuccess == false)
                            return;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("新增酒店信息时添加结算常量表失败" + e.Message);
            }
        }
        #endregion

        #region IHLinkService 成员

        /// <summary>
        /// 查询连锁方实体码
        /// </summary>
        /// <param name="hLink">连锁方实体</param>
        /// <returns>连锁方实体集合</returns>
        public List<THLink> SearchHLink(THLink hLink)
        {
            try
            {
                // The entity goes straight to the business layer. Any exception is rethrown as a
                // plain Exception that carries only the message, so the original type and stack
                // trace do not reach the caller; every wrapper in this file does the same.
                return BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.SearchHLink(hLink);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 服务器端查询连锁方实体码
        /// </summary>
        /// <param name="hLink">连锁方实体</param>
        /// <returns>连锁方实体集合</returns>
        public List<THLink> SearchHLink_server(THLink hLink)
        {
            try
            {
                // Same business call as SearchHLink; neither method takes the link code from the
                // current user.
                return BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.SearchHLink(hLink);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 查询连锁方实体集合
        /// </summary>
        /// <param name="hLink">连锁方实体</param>
        /// <returns>连锁方实体集合</returns>
        public IList<Hashtable> QueryHLink(THLink hLink)
        {
            try
            {
                // The caller's LinkCode is overwritten with the logged-in user's, so the query is
                // limited to that user's chain whatever was sent.
                String linkCode = Common.User.GetUser().LinkCode;
                hLink.LinkCode = linkCode;
                return BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.QueryHLink(hLink);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 保存连锁方实体
        /// </summary>
        /// <param name="hLink">连锁方实体</param>
        /// <returns>true/false</returns>
        public bool SaveHLink(THLink hLink)
        {
            try
            {
                // Inserts also force the user's link code onto the entity, so a link is always
                // saved under the caller's own chain.
                string linkCode = Common.User.GetUser().LinkCode;
                hLink.LinkCode = linkCode;
                return BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.SaveHLink(hLink);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 修改连锁方实体
        /// </summary>
        /// <param name="hLink">连锁方实体</param>
        /// <returns>true/false</returns>
        public bool UpdateHLink(THLink hLink)
        {
            try
            {
                string linkCode = Common.User.GetUser().LinkCode;
                hLink.LinkCode = linkCode;
                // Unlike the other update paths, this one also passes the user's HotelCode and
                // QlyHotelCode to the business method; GetUser() is called once per value here.
                return BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.UpdateHlink(hLink, MELREVIO.Server.Service.Common.User.GetUser().HotelCode, MELREVIO.Server.Service.Common.User.GetUser().QlyHotelCode);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }


        /// <summary>
        /// 服务器端修改连锁方实体
        /// </summary>
        /// <param name="hLink">连锁方实体</param>
        /// <returns>true/false</returns>
        public bool UpdateHLink_server(THLink hLink)
        {
            try
            {
                // No user context is applied, so the entity's LinkCode is used exactly as
                // supplied.
                return BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.UpdateHLink_server(hLink);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        public bool UpdateHlink_servers(THLink hLink)
        {
            try
            {
                // Pass-through to the business UpdateHLink_servers method, which also leaves
                // LinkCode untouched.
                return BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.UpdateHLink_servers(hLink);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 删除连锁方实体
        /// </summary>
        /// <param name="hLink">连锁方实体</param>
        /// <returns>true/false</returns>
        public string DeleteHLink(THLink hLink)
        {
            try
            {
                string linkCode = Common.User.GetUser().LinkCode;
                hLink.LinkCode = linkCode;
                // The business result maps to Constants.SUCCESS on true and Constants.ERROR0 on
                // false; exceptions still propagate.
                bool b = BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.DeleteHLink(hLink);
                if (b)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 通用添加修改方法
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddHLink(THLink obj)
        {
            try
            {
                // A non-null LinkCode selects update and null selects insert. An empty string
                // counts as non-null, so it takes the update path.
                bool isUpdate = obj.LinkCode != null;
                // The user's link code is filled in only on the insert path; on update the
                // caller's code is kept, whereas UpdateHLink always overwrites it.
                string linkCode = obj.LinkCode ?? Common.User.GetUser().LinkCode;
                obj.LinkCode = linkCode;

                bool bo = false;
                if (isUpdate)
                {
                    bo = BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.UpdateHLink(obj);
                }
                else
                {
                    bo = BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.SaveHLink(obj);
                }


                if (bo)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        #endregion

        #region IHUpateLog 成员

        /// <summary>
        /// Code+Version查询UpdateLog集合
        /// </summary>
        /// <param name="hUpdateLog">更新日志实体</param>
        /// <returns>酒店日志集合</returns>
        public List<THUpdateLog> SearchHUpdateLog(THUpdateLog hUpdateLog)
        {
            try
            {
                // The business object is looked up by name in the Spring container on every call,
                // while UpdateHUpdateLog and DeleteHUpdateLog go through the facade.
                HUpdateLogBusiness hb = SpringContextHolder<HUpdateLogBusiness>.GetObject("HUpdateLogBusiness");
                return hb.SearchHUpdateLog(hUpdateLog);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 读取流到字节数组
        /// </summary>
        public static byte[] Read2Buffer(System.IO.Stream stream, int BufferLen)
        {
            // A length below 1, whether zero or negative, falls back to an initial buffer of 32768
            // bytes.
            if (BufferLen < 1)
                BufferLen = 1024 * 32;
            byte[] buffer = new byte[BufferLen];

            // The stream is neither closed nor rewound: reading starts at its current position and
            // the caller keeps ownership of it.
            int bytesRead = 0;
            int index;
            int newByte;
            // Stream.Read may return fewer bytes than requested, so the loop keeps reading into
            // the unfilled tail until Read returns 0 at the end of the stream.
            while ((index = stream.Read(buffer, bytesRead, buffer.Length - bytesRead)) > 0)
            {
                bytesRead += index;
                // When the buffer is exactly full, one extra byte is read to tell the end of the
                // stream from more data before any larger array is allocated.
                if (bytesRead == buffer.Length)
                {
                    newByte = stream.ReadByte();
                    // If the stream ends with the buffer full, its length equals bytesRead, so it
                    // is returned as is with no trimming copy.
                    if (newByte == -1)
                        return buffer;

                    // The buffer doubles each time it fills. With an initial length of 4 and a
                    // 6-byte stream: the first read fills 4, the probe returns byte 5, and the
                    // buffer grows to 8 with byte 5 at index 4 and bytesRead at 5. The next read
                    // adds byte 6, the following read returns 0, and a 6-byte array is returned.
                    byte[] bigger = new byte[buffer.Length * 2];
                    Array.Copy(buffer, bigger, buffer.Length);
                    bigger[bytesRead] = (byte)newByte;
                    buffer = bigger;
                    bytesRead++;
                }
            }
            // Trims the array to the bytes actually read; a stream that is already at its end
            // gives a zero-length array.
            byte[] res = new byte[bytesRead];
            Array.Copy(buffer, res, bytesRead);
            return res;
        }

        /// <summary>
        /// 查询更新日志
        /// </summary>
        /// <param name="hUpdateLog">更新日志实体</param>
        /// <returns>更新日志实体集合</returns>
        public IList<Hashtable> QueryHUpdateLog(THUpdateLog hUpdateLog)
        {
            try
            {
                HUpdateLogBusiness hb = SpringContextHolder<HUpdateLogBusiness>.GetObject("HUpdateLogBusiness");
                return (hb.QueryHUpdateLog(hUpdateLog));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 保存更新日志
        /// </summary>
        /// <param name="hUpdateLog">更新日志实体</param>
        /// <returns>true/false</returns>
        public bool SaveHUpdateLog(THUpdateLog hUpdateLog)
        {
            try
            {
                HUpdateLogBusiness hb = SpringContextHolder<HUpdateLogBusiness>.GetObject("HUpdateLogBusiness");
                return hb.SaveHUpdateLog(hUpdateLog);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 修改更新日志
        /// </summary>
        /// <param name="hUpdateLog">更新日志实体</param>
        /// <returns>true/false</returns>
        public bool UpdateHUpdateLog(THUpdateLog hUpdateLog)
        {
            try
            {
                return BusinessDataAccessFacade.BusinessFacade.HUpdateLogBusiness.UpdateHUpdateLog(hUpdateLog);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 删除更新日志
        /// </summary>
        /// <param name="hUpdateLog">更新日志实体</param>
        /// <returns>true/false</returns>
        public string DeleteHUpdateLog(THUpdateLog hUpdateLog)
        {
            try
            {
                bool b = BusinessDataAccessFacade.BusinessFacade.HUpdateLogBusiness.DeleteHUpdateLog(hUpdateLog);
                if (b)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 添加或修改更新日志
        /// </summary>
        /// <param name="obj">更新日志实体</param>
        /// <returns></returns>
        public string UpdateorAddHUpdateLog(THUpdateLog obj)
        {
            try
            {
                bool bo = false;
                // An Id value selects update and a null Id selects insert; the result maps to
                // SUCCESS or ERROR0, as in UpdateorAddHLink.
                if (obj.Id.HasValue)
                {
                    bo = BusinessDataAccessFacade.BusinessFacade.HUpdateLogBusiness.UpdateHUpdateLog(obj);
                }
                else
                {
                    bo = BusinessDataAccessFacade.BusinessFacade.HUpdateLogBusiness.SaveHUpdateLog(obj);
                }

                if (bo)
                {
                    return Constants.SUCCESS;
                }
                else
                {
                    return Constants.ERROR0;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        #endregion

        #region ISysConstant 成员

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="hSys">系统常量实体</param>
        /// <returns>系统常量实体</returns>
        public List<THSysConstant> SearchHSysConstants(THSysConstant hSys)
        {
            try
            {
                // The user's hotel code is filled in only when the caller left it null.
                if (hSys.HotelCode == null)
                {
                    hSys.HotelCode = Common.User.GetUser().HotelCode;
                }
                // For these two codes the hotel code is cleared after the fill-in above, so the
                // search is sent with HotelCode null even if the caller supplied one.
                if (hSys.Code == "M_YHGL" || hSys.Code == "M_JSGL")
                {
                    hSys.HotelCode = null;
                }
                return BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(hSys);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public List<THSysConstant> SearchHSysConstantsNew(THSysConstant hSys)
        {
            try
            {
                // Unlike SearchHSysConstants, the filter passes through unchanged, with no hotel
                // code fill-in and no special codes.
                return BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(hSys);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 连锁方查询酒店房态参数
        /// </summary>
        /// <param name="hSys">系统常量实体</param>
        /// <returns>系统常量实体</returns>
        public List<THSysConstant> LS_SearchHSysConstants(THSysConstant hSys)
        {
            try
            {
                // Also an unchanged pass-through, so the chain-side caller must set the hotel code
                // itself.
                return BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(hSys);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 获取客房状态设置的值
        /// </summary>
        /// <returns>true/false</returns>
        public bool HousekeepingSet()
        {
            try
            {
                String hotelCode = Common.User.GetUser().HotelCode;
                // Reads the FW-ZX constant for the user's hotel and takes the first match. Only a
                // FirstValue of "1" gives true; CanMod is not checked here.
                THSysConstant value = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new Models.Hotel.THSysConstant { Code = "FW-ZX", HotelCode = hotelCode }).First();
                if (value.FirstValue == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // Any exception, including First() on an empty result, is swallowed and returned
                // as false, so a missing setting looks the same as a disabled one.
                return false;
            }
        }
        /// <summary>
        /// 获取房态参数设置的值
        /// </summary>
        /// <returns>true/false</returns>
        public bool SearchHouseSet()
        {
            try
            {
                String hotelCode = Common.User.GetUser().HotelCode;
                THSysConstant value = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new Models.Hotel.THSysConstant { Code = "FW-CF", HotelCode = hotelCode }).First();
                // Both conditions must hold: a FirstValue of "1" with CanMod 0 still returns
                // false.
                if (value.FirstValue == "1" && value.CanMod == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// 获取房态调整设置的值
        /// </summary>
        /// <returns>true/false</returns>
        public bool HouseTx()
        {
            try
            {
                String hotelCode = Common.User.GetUser().HotelCode;
                THSysConstant value = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new Models.Hotel.THSysConstant { Code = "FW-TX", HotelCode = hotelCode }).First();
                // Same rule as SearchHouseSet, applied to the FW-TX constant: FirstValue "1" and
                // CanMod 1 are both required.
                if (value.FirstValue == "1" && value.CanMod == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool WhouseZero()
        {
            try
            {
                String hotelCode = Common.User.GetUser().HotelCode;
                // CK-LKC is judged on FirstValue alone, like HousekeepingSet, and any exception
                // gives false.
                THSysConstant value = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new Models.Hotel.THSysConstant { Code = "CK-LKC", HotelCode = hotelCode }).First();
                if (value.FirstValue == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }



        /// <summary>
        /// 修改系统常量
        /// </summary>
        /// <param name="hSys">系统常量实体</param>
        /// <returns>true/false</returns>
        public bool UpdateHSysConstant(THSysConstant hSys)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                // The caller's HotelCode is always replaced with the user's, so this path only
                // updates constants of the logged-in hotel.
                hSys.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.UpdateHSysConstant(hSys);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 查询系统字典表
        /// </summary>
        /// <param name="hSys">系统字典实体</param>
        /// <returns>系统字典实体集合</returns>
        public List<THSysHz> SearchHSysHz(THSysHz hSys)
        {
            try
            {
                // Dictionary entries are searched and updated exactly as sent, with no hotel code
                // handling in either method.
                return BusinessDataAccessFacade.BusinessFacade.HSysHzBusiness.SearchHSysHz(hSys);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 修改系统字典表
        /// </summary>
        /// <param name="hSys">系统字典实体</param>
        /// <returns>true/false</returns>
        public bool UpdateHSysHz(THSysHz hSys)
        {
            try
            {
                return BusinessDataAccessFacade.BusinessFacade.HSysHzBusiness.UpdateHSysHz(hSys);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 批量修改系统常量
        /// </summary>
        /// <param name="hSysList">系统常量实体集合</param>
        /// <returns>true/false</returns>
        public bool BatchUpdateHSysConstant(List<THSysConstant> hSysList)
        {
            try
            {
                // Items are updated one at a time. An exception partway through leaves the earlier
                // items already updated while the method rethrows.
                foreach (THSysConstant item in hSysList)
                {
                    // Unlike UpdateHSysConstant, the hotel code comes from each item, so one batch
                    // can touch constants of different hotels.
                    var hotelcode = item.HotelCode;
                    if (item.Code == "FW-CF")
                    {
                        // For FW-CF and FW-TX, the stored row's Id is looked up by hotel and code
                        // and written onto the item, so the update targets that row whatever Id
                        // the caller sent. First() throws if no such row exists.
                        item.Id = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new Models.Hotel.THSysConstant { HotelCode = hotelcode, Code = "FW-CF" }).First().Id;
                    }
                    if (item.Code == "FW-TX")
                    {
                        item.Id = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new Models.Hotel.THSysConstant { HotelCode = hotelcode, Code = "FW-TX" }).First().Id;
                    }
                    // The boolean from the business update is ignored; the method returns true
                    // whenever no exception occurs.
                    BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.UpdateHSysConstant(item);
                    if (item.Code == "T_HTIME")
                    {
                        IGenerateBusinessReptSer gRservice = SpringContextHolder<IGenerateBusinessReptSer>.GetObject("GenerateBusinessReptSer");
                        // The report schedule is rebuilt after the T_HTIME row has been saved. It
                        // uses the hotel's current business begin date and the time held in the
                        // Constants.YSSJ row.
                        DateTime hdate = gRservice.GetBusinessBeginDateTime(hotelcode);
                        List<THSysConstant> tsLsit = BusinessDataAccessFacade.BusinessFacade.HSysConstantBusiness.SearchHSysConstant(new Models.Hotel.THSysConstant { HotelCode = hotelcode, Code = Constants.YSSJ });
                        // Indexing with [0] throws when no such row exists, which aborts the rest
                        // of the batch through the catch below.
                        string tiem = tsLsit[0].FirstValue;
                        if (tiem == "25:00")
                        {
                            // A time of "25:00" takes a separate branch that adds a job named just
                            // BusinessReport with the fixed value 3000, rather than a per-hotel,
                            // per-date job.
                            QuartzBusiness.GetInstance().AddSimpleTriggerJob("BusinessReport", 3000, typeof(BusinessReptImpl));
                        }
                        else
                        {
                            // The next run is the business date plus one day at the stored time.
                            // For a business date D and a time of "06:00", the string D + "
                            // 06:00:00" is parsed and moved to D+1 at 06:00:00.
                            DateTime dt = Convert.ToDateTime(hdate.ToString("yyyy-MM-dd") + " " + tiem + ":00").AddDays(1);
                            DateTime dt1 = DateTime.Now;
                            String name = "BusinessReport-" + hotelcode + "-" + hdate.ToString("yyyyMMdd");
                            // The trigger delay is the number of milliseconds from now until that
                            // moment; if the moment has already passed, the value is negative.
                            double num = (dt - dt1).TotalMilliseconds;
                            // The name combines the hotel code and the business date as yyyyMMdd.
                            // Any job under that name is deleted before the new trigger is added
                            // with the same name.
                            QuartzBusiness.GetInstance().DelJob(name, null);
                            QuartzBusiness.GetInstance().AddSimpleTriggerJob(name, num, typeof(BusinessReptImpl));
                        }
                    }
                    // This check uses the item's own FirstValue, while the branch above used the
                    // Constants.YSSJ row, so the two decisions come from different rows. When the
                    // item holds "25:00", the hotel's business report job is deleted after the
                    // scheduling above.
                    if (item.Code == "T_HTIME" && item.FirstValue == "25:00")
                    {
                        QuartzBusiness.GetInstance().DeleteBusinessReportJob(item.HotelCode);
                    }

                }
                return true;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        #endregion


        #region IHStandard 成员

        /// <summary>
        /// 保存客户关系等级
        /// </summary>
        /// <param name="hStandard"></param>
        /// <returns></returns>
        public string SaveHStandard(THStandard hStandard)
        {
            try
            {
                // The hotel code is forced to the user's before the duplicate check, so both the
                // check and the insert apply to the logged-in hotel.
                String hotelcode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hStandard.HotelCode = hotelcode;
                List<THStandard> q = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.QueryHStandard(hStandard);
                // Any row returned by the business QueryHStandard blocks the insert with ERROR2.
                // Only an empty result leads to a save, whose boolean maps to SUCCESS or ERROR0.
                if (q.Count <= 0)
                {
                    bool isSuccess = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.SaveHStandard(hStandard);
                    if (isSuccess)
                    {
                        return Constants.SUCCESS;
                    }
                    else
                    {
                        return Constants.ERROR0;
                    }
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR2;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 查询客户关系等级
        /// </summary>
        /// <param name="hStandard"></param>
        /// <returns></returns>
        public List<THStandard> SearchHStandard(THStandard hStandard)
        {
            try
            {
                // The user's hotel code is added only when no StandardCode is given; a lookup by
                // StandardCode keeps whatever HotelCode the caller sent, null included.
                if (String.IsNullOrWhiteSpace(hStandard.StandardCode))
                {
                    String hotelcode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                    hStandard.HotelCode = hotelcode;
                }
                List<THStandard> list = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.SearchHStandard(hStandard);
                if (list != null)
                {
                    return list;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 根据标准代码 名称  查询
        /// </summary>
        /// <param name="hStandard"></param>
        /// <returns></returns>
        public List<THStandard> QueryHStandard(THStandard hStandard)
        {
            return null;
        }

        /// <summary>
        /// 删除客户关系等级
        /// </summary>
        /// <param name="hStandard"></param>
        /// <returns></returns>
        public string DeleteHStandard(THStandard hStandard)
        {
            try
            {
                String hotelcode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                // The existence check uses the entity as sent, without the user's hotel code. No
                // match returns ERROR3 before any reference is checked.
                List<THStandard> list = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.SearchHStandard(hStandard);
                if (list.Count > 0)
                {
                    // Deletion is refused with ERROR2 while any member type (by CheckinStandard),
                    // media record or protocol unit still refers to this standard code. All three
                    // counts are fetched before the test.
                    var b = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(new Models.User.TUMemberType { CheckinStandard = hStandard.StandardCode }, String.Empty).Count;
                    int a = BusinessDataAccessFacade.BusinessFacade.UMediBusiness.SearchUMedi(new Models.User.TUMedi { Standard = hStandard.StandardCode }).Count;
                    int ba = BusinessDataAccessFacade.BusinessFacade.UProtocolUnitBusiness.SearchUProtocolUnit(new Models.User.TUProtocolUnit { Standard = hStandard.StandardCode }).Count;
                    if (b > 0 || a > 0 || ba > 0)
                    {
                        return MELREVIO.Server.Common.Constants.ERROR2;
                    }
                    // This one fixed standard code is never deleted and returns ERROR20; the check
                    // runs only after the reference counts pass.
                    if (hStandard.StandardCode == "HSTAND150117000001")
                    {
                        return Constants.ERROR20;
                    }
                    else
                    {
                        bool isSuccess = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.DeleteHStandard(hStandard);
                        if (isSuccess)
                        {
                            return Constants.SUCCESS;
                        }
                        else
                        {
                            return Constants.ERROR0;
                        }
                    }
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR3;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="hStandard"></param>
        /// <returns></returns>
        public string UpdateHStandard(THStandard hStandard)
        {
            try
            {
                String hotelcode = MELREVIO.Server.Service.Common.User.GetUser().HotelCode;
                hStandard.HotelCode = hotelcode;
                // Same duplicate rule as SaveHStandard: any row returned by QueryHStandard blocks
                // the update with ERROR2, so what counts as a clash is decided by the business
                // QueryHStandard.
                List<THStandard> q = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.QueryHStandard(hStandard);
                if (q.Count <= 0)
                {
                    bool isSuccess = BusinessDataAccessFacade.BusinessFacade.HStandardBusiness.UpdateHStandard(hStandard);

                    if (isSuccess)
                    {
                        return Constants.SUCCESS;
                    }
                    else
                    {
                        return Constants.ERROR0;
                    }
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR2;
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        #endregion

        #region IHAccounts 成员

        /// <summary>
        /// 查询客户账务信息
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public List<THAccounts> SearchHAccounts(THAccounts hAccounts)
        {
            try
            {
                // A caller-supplied hotel code is kept. Otherwise it is taken from the user, and
                // if there is no current user the filter is sent with HotelCode still null.
                if (hAccounts.HotelCode == null)
                {
                    if (Common.User.GetUser() != null)
                    {
                        String hotelcode = Common.User.GetUser().HotelCode;
                        hAccounts.HotelCode = hotelcode;
                    }
                }
                return BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(hAccounts);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 条件查询客户账
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        public List<THAccounts> QueryConRoomTHAccounts(THAccounts hAccounts)
        {
            try
            {
                // Same fill-in as SearchHAccounts but without the null-user guard; it calls the
                // same business SearchHAccounts method.
                if (hAccounts.HotelCode == null)
                {
                    String hotelcode = Common.User.GetUser().HotelCode;
                    hAccounts.HotelCode = hotelcode;
                }
                return BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(hAccounts);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        #endregion


    }
}
