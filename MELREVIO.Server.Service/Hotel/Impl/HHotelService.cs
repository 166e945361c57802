/*
 * Hotel departments, employees, users, user-to-hotel links and roles are handled by service
 * methods that sit between a caller and BusinessDataAccessFacade.BusinessFacade. Most methods
 * first write the session's hotel code from Common.User.GetUser() onto the incoming model, then
 * pass it to the matching business object. Most delete methods look for dependent records first
 * and return ERROR2 if any exist, ERROR0 if the write reports false, and SUCCESS otherwise. The
 * UpdateorAdd methods update when the given Id matches a stored row, save otherwise, and return
 * ERROR2 for a duplicate on insert. Every method catches any exception and throws a new plain
 * Exception that carries only the original message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELREVIO.Server.Common;
using MELREVIO.Server.Models;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Service.Common;

//自定义命名空间
namespace MELREVIO.Server.Service.Hotel.Impl
{
    /// <summary>
    /// Class to handle Hotel action in backend
    /// </summary>
    public partial class HotelService : BaseService, IBankAccountService,
                                        IDeptService, IEmplService, IUserService, IUserHotelService,
                                        IPermissionService, IRoleService,  IRolePermService, IUserRoleService,
                                        IHotelService, IHLinkService,IUpdateLogService,ISysConstantService,IThStandardService,IHAccounts,IHBusinessService,IHBusinessRemarkService,IHSettlementService,IHShiftService,IHModuleConstService,
                                        IHCheckinAnalysisByGuestService,IHUnitAccountService,IHXmlUpdownService,IGetServerTime,ISysHzService,
                                        IHBillNoMaintenanceService,IHBillRelatedService,IHPrintHistoryService,
                                        IHMessageService,IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService,
                                        IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
    /// <summary>
        /// 酒店部门查询
        /// </summary>
        /// <param name="hDept"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryHDept(THDept hDept)
        {
            try
            {
                string hotelCode = "";
                // A null or 0 IsGroupDept marks a hotel department, which is scoped to the
                // session's hotel code. Any other value marks a group department, which keeps
                // hotelCode as an empty string.
                if (!hDept.IsGroupDept.HasValue || hDept.IsGroupDept == 0)
                {
                    hotelCode = Common.User.GetUser().HotelCode;
                }
                // The code is written onto the caller's own object, so the caller sees HotelCode
                // changed after the call returns.
                hDept.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HDeptBusiness.QueryHDept(hDept);

            }
            catch (Exception ex)
            {
                // Rethrowing as new Exception(ex.Message) drops the original exception type and
                // stack trace. Callers can only catch Exception and read the message, and every
                // method in this class does the same.
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存酒店部门
        /// </summary>
        /// <param name="hDept"></param>
        /// <returns></returns>
        public bool SaveHDept(THDept hDept)
        {
            try
            {
                // Unlike QueryHDept, DeleteHDept and UpdateorAddHDept, this writes the session
                // hotel code no matter what IsGroupDept holds, so group departments saved here
                // also carry a hotel code.
                string hotelCode = Common.User.GetUser().HotelCode;
                hDept.HotelCode = hotelCode;

                return BusinessDataAccessFacade.BusinessFacade.HDeptBusiness.SaveHDept(hDept);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新酒店部门
        /// </summary>
        /// <param name="hDept"></param>
        /// <returns></returns>
        public bool UpdateHDept(THDept hDept)
        {
            try
            {
                // This also writes the hotel code without checking IsGroupDept, the same as
                // SaveHDept.
                string hotelCode = Common.User.GetUser().HotelCode;
                hDept.HotelCode = hotelCode;

                return BusinessDataAccessFacade.BusinessFacade.HDeptBusiness.UpdateHDept(hDept);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除酒店部门
        /// </summary>
        /// <param name="hDept"></param>
        /// <returns></returns>
        public string DeleteHDept(THDept hDept)
        {
            try
            {
                string hotelCode = "";
                // This uses the same group rule as QueryHDept. The resulting hotelCode is used for
                // the user check, for the department lookup and for the delete.
                if (!hDept.IsGroupDept.HasValue || hDept.IsGroupDept == 0)
                {
                    hotelCode = Common.User.GetUser().HotelCode;
                }
                hDept.HotelCode = hotelCode;

                // Users are matched by hotel code and DeptCode. If any user still belongs to the
                // department, ERROR2 is returned before anything is deleted.
                THUser huser = new THUser { HotelCode = hotelCode, DeptCode = hDept.DeptCode };
                //检查部门下时候存在用户
                List<THUser> huserlist = BusinessDataAccessFacade.BusinessFacade.HUserBusiness.SearchHUser(huser);
                if (huserlist.Count > 0)
                {
                    return MELREVIO.Server.Common.Constants.ERROR2;
                }

                // The lookup uses the whole incoming hDept as its criteria. If nothing matches,
                // the method falls through to SUCCESS at the end and deletes nothing.
                List<THDept> hDeptlist = BusinessDataAccessFacade.BusinessFacade.HDeptBusiness.SearchHDept(hDept);
                if (hDeptlist != null && hDeptlist.Count > 0)
                {
                    bool b = BusinessDataAccessFacade.BusinessFacade.HDeptBusiness.DeleteHDept(hDept);
                    if (b)
                    {
                        // Only direct children, found by ParentId equal to the deleted
                        // department's DeptCode, are removed. Grandchildren are not looked up.
                        // This lookup sets no HotelCode.
                        List<THDept> hdpetlist = BusinessDataAccessFacade.BusinessFacade.HDeptBusiness.SearchHDept(new THDept { ParentId = hDept.DeptCode });
                        if (hdpetlist != null && hdpetlist.Count > 0)
                        {
                            // Select is lazy and Any stops at the first false, so each child is
                            // deleted only until one delete fails. For example, with three
                            // children where the second delete returns false, the third is never
                            // attempted and ERROR0 is returned, while the parent is already gone.
                            if (hdpetlist.Select(hDepts1Item => BusinessDataAccessFacade.BusinessFacade.HDeptBusiness.DeleteHDept(hDepts1Item)).Any(result => !result))
                            {
                                return MELREVIO.Server.Common.Constants.ERROR0;
                            }
                        }
                        return MELREVIO.Server.Common.Constants.SUCCESS;
                    }
                    // If the parent delete returns false, ERROR0 is returned and its children are
                    // never looked up.
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }

                return MELREVIO.Server.Common.Constants.SUCCESS;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新或添加更新酒店部门
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddHDept(THDept obj)
        {
            try
            {
                
                string hotelCode = "";
                // A null flag is set to 0 on obj itself, so the stored row carries 0 and the
                // hotel-code rule below treats it as a hotel department.
                if (!obj.IsGroupDept.HasValue)
                {
                    obj.IsGroupDept = 0;
                }

                if (obj.IsGroupDept == 0)
                {
                    hotelCode = Common.User.GetUser().HotelCode;
                }
                obj.HotelCode = hotelCode;


                bool b = false;
                IList<THDept> resultlist = null;
                // When an Id is given, the lookup uses the Id alone. An existing row is updated;
                // otherwise the object is saved with that Id. No duplicate-name check runs on this
                // path.
                if (obj.Id.HasValue)
                {
                    THDept ht = new THDept { Id = obj.Id };
                    resultlist = BusinessDataAccessFacade.BusinessFacade.HDeptBusiness.SearchHDept(ht);
                    if (resultlist != null && resultlist.Count > 0)
                    {
                        b = BusinessDataAccessFacade.BusinessFacade.HDeptBusiness.UpdateHDept(obj);
                    }
                    else
                    {
                        b = BusinessDataAccessFacade.BusinessFacade.HDeptBusiness.SaveHDept(obj);
                    }

                }
                else
                {
                    // The insert path rejects a duplicate by name and group flag. For example,
                    // IsGroupDept=1 with DeptName "Sales" looks up without a hotel code, while
                    // IsGroupDept=0 adds the session hotel code to the lookup. Any match returns
                    // ERROR2.
                    THDept ht = new THDept { DeptName = obj.DeptName, IsGroupDept = obj.IsGroupDept };
                    if (obj.IsGroupDept == 0)
                    {
                        ht.HotelCode = hotelCode;
                    }
                    resultlist = BusinessDataAccessFacade.BusinessFacade.HDeptBusiness.SearchHDept(ht);
                    // Unlike the Id path, resultlist is not null-checked here before Count is
                    // read.
                    if (resultlist.Count > 0)
                    {
                        return MELREVIO.Server.Common.Constants.ERROR2;
                    }
                    b = BusinessDataAccessFacade.BusinessFacade.HDeptBusiness.SaveHDept(obj);
                }

                // b holds the result of whichever update or save ran last, and it is mapped to
                // SUCCESS or ERROR0.
                if (b)
                {
                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 酒店员工查询
        /// </summary>
        /// <param name="hEmpl"></param>
        /// <returns></returns>
        public List<THEmpl> SearchHEmpl(THEmpl hEmpl)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;

                // Writing the session hotel code onto the criteria limits the employee search to
                // the current hotel, whatever HotelCode the caller passed.
                hEmpl.HotelCode = hotelCode;

                List<THEmpl> resultlist = BusinessDataAccessFacade.BusinessFacade.HEmplBusiness.SearchHEmpl(hEmpl);


                return resultlist;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 查询酒店员工
        /// </summary>
        /// <param name="hEmpl"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryHEmpl(THEmpl hEmpl)
        {
            try
            {
                // The query is limited to the session hotel in the same way as SearchHEmpl.
                string hotelCode = Common.User.GetUser().HotelCode;

                hEmpl.HotelCode = hotelCode;

                return BusinessDataAccessFacade.BusinessFacade.HEmplBusiness.QueryHEmpl(hEmpl);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存酒店员工
        /// </summary>
        /// <param name="hEmpl"></param>
        /// <returns></returns>
        public bool SaveHEmpl(THEmpl hEmpl)
        {
            try
            {
                // The employee is saved under the session hotel, replacing any HotelCode the
                // caller set.
                string hotelCode = Common.User.GetUser().HotelCode;

                hEmpl.HotelCode = hotelCode;

                return BusinessDataAccessFacade.BusinessFacade.HEmplBusiness.SaveHEmpl(hEmpl);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 修改酒店员工
        /// </summary>
        /// <param name="hEmpl"></param>
        /// <returns></returns>
        public bool UpdateHEmpl(THEmpl hEmpl)
        {
            try
            {
                // The update also replaces the caller's HotelCode with the session hotel.
                string hotelCode = Common.User.GetUser().HotelCode;

                hEmpl.HotelCode = hotelCode;

                return BusinessDataAccessFacade.BusinessFacade.HEmplBusiness.UpdateHEmpl(hEmpl);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除酒店员工
        /// </summary>
        /// <param name="hEmpl"></param>
        /// <returns></returns>
        public string DeleteHEmpl(THEmpl hEmpl)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;

                hEmpl.HotelCode = hotelCode;

                // A user is linked to an employee when the user's EmplNo equals the employee's
                // EmplCode within this hotel. Such a link blocks the delete with ERROR2.
                THUser hotelUser = new THUser();
                hotelUser.HotelCode = hotelCode;
                hotelUser.EmplNo = hEmpl.EmplCode;
                //检查用户是否已经关联了该业务员
                List<THUser> hUserlist = BusinessDataAccessFacade.BusinessFacade.HUserBusiness.SearchHUser(hotelUser);
                if (hUserlist.Count > 0)
                {
                    return MELREVIO.Server.Common.Constants.ERROR2;
                }

                // The delete runs only when no user is linked, and its boolean result becomes
                // SUCCESS or ERROR0.
                bool b = BusinessDataAccessFacade.BusinessFacade.HEmplBusiness.DeleteHEmpl(hEmpl);

                if (b)
                {
                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 添加或修改酒店员工
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddHEmpl(THEmpl obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;

                // The session hotel code is written onto obj before either branch, so both updates
                // and saves store it.
                obj.HotelCode = hotelCode;
               
                bool b = false;
                List<THEmpl> resultlist = null;
                if (obj.Id.HasValue)
                {
                    // The Id lookup sets only Id and no HotelCode. A matching Id is updated even
                    // if the stored row belongs to another hotel; when no row matches, obj is
                    // saved.
                    THEmpl hEmpl = new THEmpl();
                    hEmpl.Id = obj.Id;
                    //检查该编号的业务员是否已经存在
                    resultlist = BusinessDataAccessFacade.BusinessFacade.HEmplBusiness.SearchHEmpl(hEmpl);

                    if (resultlist != null && resultlist.Count > 0)
                    {
                        b = BusinessDataAccessFacade.BusinessFacade.HEmplBusiness.UpdateHEmpl(obj);
                       
                    }
                    else
                    {
                         b = BusinessDataAccessFacade.BusinessFacade.HEmplBusiness.SaveHEmpl(obj);

                    }

                }
                else
                {
                    // The insert path treats an existing employee with the same EmplName in this
                    // hotel as a duplicate. For example, adding a second employee named the same
                    // as one already stored returns ERROR2 without saving.
                    THEmpl hEmpl = new THEmpl();
                    hEmpl.HotelCode = hotelCode;
                    hEmpl.EmplName = obj.EmplName; 
                    resultlist = BusinessDataAccessFacade.BusinessFacade.HEmplBusiness.SearchHEmpl(hEmpl);
                    if (resultlist.Count > 0)
                    {
                        return MELREVIO.Server.Common.Constants.ERROR2;
                    }

                     b = BusinessDataAccessFacade.BusinessFacade.HEmplBusiness.SaveHEmpl(obj);
                 
                }

                // b holds the result of the single update or save that ran, and it is mapped to
                // SUCCESS or ERROR0.
                if (b)
                {
                   return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 酒店用户查询
        /// </summary>
        /// <param name="hUser"></param>
        /// <returns></returns>
        public List<THUser> SearchHUser(THUser hUser)
        {
            try
            {
                // No hotel code is written here, so the search uses exactly the criteria the
                // caller supplied.
                List<THUser> resultlist = BusinessDataAccessFacade.BusinessFacade.HUserBusiness.SearchHUser(hUser);

                return resultlist;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 查询酒店用户
        /// </summary>
        /// <param name="hUser"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryHUser(THUser hUser)
        {
            try
            {
                // HotelCode is cleared first, so a hotel code supplied by the caller never reaches
                // the query.
                hUser.HotelCode = null;
                // An IsLink of 0 limits the query to the session hotel.
                if (hUser.IsLink == 0)  //获取本店信息
                {
                    string hotelCode = Common.User.GetUser().HotelCode;
                    hUser.HotelCode = hotelCode;
                }
                // An IsLink of 1 clears IsLink itself, so the query is filtered neither by hotel
                // nor by link flag. Any other IsLink value, including null, keeps HotelCode null
                // and passes IsLink through as it is.
                if (hUser.IsLink == 1) //获取所有信息
                {
                    hUser.IsLink = null;
                }
                return BusinessDataAccessFacade.BusinessFacade.HUserBusiness.QueryHUser(hUser);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存酒店用户
        /// </summary>
        /// <param name="hUser"></param>
        /// <returns></returns>
        public bool SaveHUser(THUser hUser)
        {
            try
            {
                // The user is saved under the session hotel, replacing any HotelCode the caller
                // set.
                string hotelCode = Common.User.GetUser().HotelCode;

                hUser.HotelCode = hotelCode;

                return BusinessDataAccessFacade.BusinessFacade.HUserBusiness.SaveHUser(hUser);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新酒店用户
        /// </summary>
        /// <param name="hUser"></param>
        /// <returns></returns>
        public bool UpdateHUser(THUser hUser)
        {
            try
            {
                // The update writes the session hotel code onto the user before it is passed on.
                string hotelCode = Common.User.GetUser().HotelCode;

                hUser.HotelCode = hotelCode;

                return BusinessDataAccessFacade.BusinessFacade.HUserBusiness.UpdateHUser(hUser);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新服务器用户密码
        /// </summary>
        /// <param name="hUser"></param>
        /// <returns></returns>
        public bool UpdateHUser_server(THUser hUser)
        {
            try
            {
                // This is the only user update that passes the object through without writing the
                // session hotel code.
                return BusinessDataAccessFacade.BusinessFacade.HUserBusiness.UpdateHUser_Server(hUser);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除酒店用户
        /// </summary>
        /// <param name="hUser"></param>
        /// <returns></returns>
        public string DeleteHUser(THUser hUser)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;

                hUser.HotelCode = hotelCode;

                //查找用户对该酒店的账套关系表中是否已存在数据，如果已存在则取消关系，不然不取消
                THAccounts hAccounts = new THAccounts { HotelCode = hotelCode, Creater = hUser.UserId };
                // Account-set rows in this hotel whose Creater equals the user's UserId block the
                // delete with ERROR2. Nothing is removed in that case.
                List<THAccounts> list = BusinessDataAccessFacade.BusinessFacade.HAccountsBusiness.SearchHAccounts(hAccounts);
                if (list.Count > 0)
                {
                    return MELREVIO.Server.Common.Constants.ERROR2;
                }
                // The user row is deleted first. Role links and user-hotel rows are cleaned up
                // only after this succeeds.
                bool b = BusinessDataAccessFacade.BusinessFacade.HUserBusiness.DeleteHUser(hUser);

                if (b)
                {
                    //查询角色和用户对应表删除该用户
                    List<THUserRole> hUserRoles = BusinessDataAccessFacade.BusinessFacade.HUserRoleBusiness.SearchHUserRole(new THUserRole { UserId = hUser.UserId });

                    // Each role link found by UserId is deleted by its Id, one at a time. These
                    // delete results are not checked.
                    foreach (THUserRole thUserRole in hUserRoles)
                    {
                        BusinessDataAccessFacade.BusinessFacade.HUserRoleBusiness.DeleteHUserRole(new THUserRole { Id = thUserRole.Id });
                    }
                    //删除用户对应企业酒店、登录表关系
                    bool userhotelbool = BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.DeleteHUserHotel(new THUserHotel() {UserId = hUser.UserId});
                    // The outcome depends only on deleting the user-hotel rows by UserId. An
                    // ERROR0 here comes after the user row and its role links have already been
                    // deleted.
                    if (!userhotelbool)
                    {
                        return MELREVIO.Server.Common.Constants.ERROR0;
                    }
                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 添加或更新酒店用户
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddHUser(THUser obj)
        {
            try
            {
                // hotelCode starts from the caller's value. It is used for the user-hotel rows
                // below, not written back onto obj.HotelCode.
                var hotelCode = obj.HotelCode;
                if (IsLinkHotelVesion())
                {
                    // The session hotel code is used only when IsLinkHotelVesion() returns true,
                    // IsLink is null or 0, and the caller gave a blank hotel code. In every other
                    // case the caller's value, which may be null, is kept.
                    if (!obj.IsLink.HasValue || obj.IsLink == 0)
                    {
                        if (string.IsNullOrWhiteSpace(hotelCode))
                        {
                            hotelCode = Common.User.GetUser().HotelCode;
                        }
                    }
                }
                //select linkcode(企业酒店关联标识) from thlink (企业酒店关联表)--14.3.16由于现在新加酒店不需要企业关联了，所以还是查询 已经存在的企业酒店关联信息
                var linkcode = BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.SearchHLink(new THLink()).FirstOrDefault().LinkCode;
                // The link code comes from the first THLink row and is written onto obj. If that
                // table is empty, FirstOrDefault yields null and reading LinkCode throws before
                // any user data is written.
                obj.LinkCode = linkcode;
                bool b = false;
                IList<THUser> resultlist = null;
                // When an Id is given, the lookup uses that Id. An existing user is updated;
                // otherwise obj is saved without touching any user-hotel rows.
                if (obj.Id.HasValue)
                {
                    THUser hUser = new THUser { Id = obj.Id };
                    //检查该编号的用户是否已经存在
                    resultlist = BusinessDataAccessFacade.BusinessFacade.HUserBusiness.SearchHUser(hUser);

                    if (resultlist != null && resultlist.Count > 0)
                    {
                        b = BusinessDataAccessFacade.BusinessFacade.HUserBusiness.UpdateHUser(obj);
                        if (b) //如果修改成功则修改user、hotel关系表中的信息
                        {
                            var userhotels = BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.SearchHUserHotel(new THUserHotel {UserId = obj.UserId});
                            // Only one user-hotel row is updated: the one flagged Isdefault 1, or
                            // the first row if none is flagged. For example, rows {Id 7, Isdefault
                            // 0} and {Id 9, Isdefault 1} update row 9 to hotelCode. With no rows,
                            // b stays true from the user update.
                            if (userhotels.Count > 0)
                                b = BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.UpdateHUserHotel(new THUserHotel { Id = (userhotels.FirstOrDefault(u => u.Isdefault == 1) ?? userhotels.First()).Id, HotelCode = hotelCode });
                        }
                    }
                    else
                    {
                        b = BusinessDataAccessFacade.BusinessFacade.HUserBusiness.SaveHUser(obj);

                    }

                }
                else
                {
                    // The insert path treats a user with the same UserId under the same link code
                    // as a duplicate and returns ERROR2. The check is by link code, not by hotel.
                    THUser hUser = new THUser { LinkCode = linkcode, UserId = obj.UserId };
                    resultlist = BusinessDataAccessFacade.BusinessFacade.HUserBusiness.SearchHUser(hUser);
                    if (resultlist.Count > 0)
                    {
                        return MELREVIO.Server.Common.Constants.ERROR2;
                    }
                    b = BusinessDataAccessFacade.BusinessFacade.HUserBusiness.SaveHUser(obj);

                    if (b) //如果添加成功则添加user、hotel关系表的信息
                    {
                        // hUser.UserId was copied from obj.UserId, so this finds user-hotel rows
                        // for the user just saved.
                        var userHotels = BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.SearchHUserHotel(
                            new THUserHotel {UserId = hUser.UserId});
                        if (userHotels.Count.Equals(0))
                        {
                            // A user with no user-hotel rows gets one row for hotelCode, marked as
                            // the default with Isdefault 1.
                            b = BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.SaveHUserHotel(
                                new THUserHotel {UserId = hUser.UserId, HotelCode = hotelCode, Isdefault = 1});
                        }
                        else
                        {
                            // A non-default row for hotelCode is saved once for each existing row
                            // whose HotelCode differs from it. b ends as the last such save's
                            // result, and stays true from SaveHUser if every row matches.
                            foreach (var item in userHotels)
                            {
                                if (!item.HotelCode.Equals(hotelCode))
                                {
                                    b = BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.SaveHUserHotel(
                                        new THUserHotel
                                            {UserId = hUser.UserId, HotelCode = hotelCode, Isdefault = 0});
                                }
                            }
                            
                           
                        }
                    }

                }

                // b holds the result of the last write that ran, and it is mapped to SUCCESS or
                // ERROR0.
                if (b)
                {
                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 查询酒店用户关系
        /// </summary>
        /// <param name="hUserHotel"></param>
        /// <returns></returns>
        public List<THUserHotel> SearchHUserHotel(THUserHotel hUserHotel)
        {
            try
            {
                // No hotel code is written here, so the caller's criteria are used exactly as
                // given.
                List<THUserHotel> resultlist = BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.SearchHUserHotel(hUserHotel);

                return resultlist;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 查询酒店用户关系
        /// </summary>
        /// <param name="hUserHotel"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryHUserHotel(THUserHotel hUserHotel)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;

                // Writing the session hotel code limits the query to links for the current hotel.
                hUserHotel.HotelCode = hotelCode;

                return BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.QueryHUserHotel(hUserHotel);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存酒店用户关系
        /// </summary>
        /// <param name="hUserHotel"></param>
        /// <returns></returns>
        public bool SaveHUserHotel(THUserHotel hUserHotel)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;

                // The link is saved under the session hotel, whatever HotelCode the caller set.
                hUserHotel.HotelCode = hotelCode;

                return BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.SaveHUserHotel(hUserHotel);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 修改酒店用户关系
        /// </summary>
        /// <param name="hUserHotel"></param>
        /// <returns></returns>
        public bool UpdateHUserHotel(THUserHotel hUserHotel)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;

                // The update also writes the session hotel code onto the link before it is passed
                // on.
                hUserHotel.HotelCode = hotelCode;

                return BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.UpdateHUserHotel(hUserHotel);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除酒店用户关系
        /// </summary>
        /// <param name="hUserHotel"></param>
        /// <returns></returns>
        public string DeleteHUserHotel(THUserHotel hUserHotel)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;

                hUserHotel.HotelCode = hotelCode;

                // No dependency check runs before this delete. Only the session hotel code is
                // written onto the criteria.
                bool b = BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.DeleteHUserHotel(hUserHotel);

                if (b)
                {
                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 添加或更新酒店用户关系
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateorAddHUserHotel(THUserHotel obj)
        {
            try
            {
                bool b = false;
                List<THUserHotel> resultlist = null;

                string hotelCode = Common.User.GetUser().HotelCode;

                // The session hotel code is written onto obj before either branch, so both the
                // lookups and the writes use it.
                obj.HotelCode = hotelCode;

                if (obj.Id.HasValue)
                {
                    // The Id lookup also filters by the session hotel. An Id that exists only
                    // under another hotel is not found, so obj is saved instead of updated.
                    THUserHotel hUserHotel = new THUserHotel { Id = obj.Id, HotelCode = hotelCode };
                    //检查该用户是否已经存在
                    resultlist = BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.SearchHUserHotel(hUserHotel);

                    if (resultlist != null && resultlist.Count > 0)
                    {
                        b = BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.UpdateHUserHotel(obj);
                    }
                    else
                    {
                        b = BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.SaveHUserHotel(obj);
                    }

                }
                else
                {
                    // The insert path treats an existing link between this user and the session
                    // hotel as a duplicate and returns ERROR2.
                    THUserHotel hUserHotel = new THUserHotel { HotelCode = obj.HotelCode, UserId = obj.UserId };
                    resultlist = BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.SearchHUserHotel(hUserHotel);
                    if (resultlist.Count > 0)
                    {
                        return MELREVIO.Server.Common.Constants.ERROR2;
                    }
                    b = BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.SaveHUserHotel(obj);
                }

                // b holds the result of the single update or save that ran, and it is mapped to
                // SUCCESS or ERROR0.
                if (b)
                {
                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 查询角色
        /// </summary>
        /// <param name="hRole"></param>
        /// <returns></returns>
        public List<THRole> SearchHRole(THRole hRole)
        {
            try
            {
                // Roles are looked up with the caller's criteria exactly as given; no hotel code
                // is written here.
                List<THRole> routes = BusinessDataAccessFacade.BusinessFacade.HRoleBusiness.SearchHRole(hRole);
                //去掉超级管理员
                foreach (THRole thRole in routes)
                {
                    // Only the first role with this exact name is removed. If two roles share that
                    // name, the second one stays in the result.
                    if (thRole.RoleName == "超级管理员")
                    {
                        routes.Remove(thRole);
                        // Breaking right after Remove is required, because the foreach would throw
                        // on its next step once the list has been modified.
                        break;
                    }
                }
                return routes;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 查询角色
        /// </summary>
        /// <param name="hRole"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryHRole(THRole hRole)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;

                // Writing the session hotel code limits the role query to the current hotel.
                hRole.HotelCode = hotelCode;

                return BusinessDataAccessFacade.BusinessFacade.HRoleBusiness.QueryHRole(hRole);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 保存角色
        /// </summary>
        /// <param name="hRole"></param>
        /// <returns></returns>
        public bool SaveHRole(THRole hRole)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;

                // The role is saved under the session hotel, replacing any HotelCode the caller
                // set.
                hRole.HotelCode = hotelCode;

                return BusinessDataAccessFacade.BusinessFacade.HRoleBusiness.SaveHRole(hRole);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 更新角色
        /// </summary>
        /// <param name="hRole"></param>
        /// <returns></returns>
        public bool UpdateHRole(THRole hRole)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;

                // The update writes the session hotel code onto the role before it is passed on.
                hRole.HotelCode = hotelCode;

                return BusinessDataAccessFacade.BusinessFacade.HRoleBusiness.UpdateHRole(hRole);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除角色
        /// </summary>
        /// <param name="hRole"></param>
        /// <returns></returns>
        public string DeleteHRole(THRole hRole)
        {
            try
            {
                // The hotel code here is an empty string, not the session's code. The same value
                // is written onto the role, the user-role lookup and the role-permission criteria.
                string hotelCode = "";

                hRole.HotelCode = hotelCode;
                //检查此角色是否被用户使用
                THUserRole hUerRole = new THUserRole();
                hUerRole.HotelCode = hotelCode;
                hUerRole.RoleCode = hRole.RoleCode;
                // A role that any user-role row still references by RoleCode blocks the delete
                // with ERROR2.
                List<THUserRole> list = BusinessDataAccessFacade.BusinessFacade.HUserRoleBusiness.SearchHUserRole(hUerRole);
                if (list.Count > 0)
                {
                    return MELREVIO.Server.Common.Constants.ERROR2;
                }
                //删除角色表中的数据
                bool b = BusinessDataAccessFacade.BusinessFacade.HRoleBusiness.DeleteHRole(hRole);

                if (b)
                {
                    THRolePerm rolePerm = new THRolePerm { HotelCode = hotelCode, RoleCode = hRole.RoleCode };
                    // The role-permission delete result is not checked, so SUCCESS is returned
                    // whenever the role row itself was deleted.
                    BusinessDataAccessFacade.BusinessFacade.HRolePermBusiness.DeleteHRolePerm(rolePerm);
                    return MELREVIO.Server.Common.Constants.SUCCESS;
                }
                else
                {
                    return MELREVIO.Server.Common.Constants.ERROR0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
