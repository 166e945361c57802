/*
 * Handles roles, role permissions, user roles, permissions and hotels for the partial
 * HotelService, passing each request to a business object from
 * BusinessDataAccessFacade.BusinessFacade, usually after setting the model's hotel code from the
 * signed-in user in Common.User.GetUser(). The UpdateorAdd methods search first, then either
 * update or insert, and return Constants.SUCCESS, ERROR2 for a duplicate or a blocking reference,
 * or ERROR0 when the business call returns false. Hotel lookups load logo bytes in two steps:
 * first the object-to-blob link row, then the blob it points to. Three methods share the hotel
 * list kept in the SessionModel: SearchHotelsWidthLinkCode stores it, UpdateHotelCode moves the
 * chosen hotel to the front, and VerifyHotelCode reloads that front entry, so they must run in
 * that order. The version flags read a "Setings" node from optional XML files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.IO;
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common.Session;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Core.Common;
using log4net.Repository.Hierarchy;
using MELREVIO.Server.Service.RegisterCode;
using Constants = MELREVIO.Server.Common.Constants;

namespace MELREVIO.Server.Service.Hotel.Impl
{
    /// <summary>
    /// Service接口的实现
    /// </summary>
    public partial class HotelService : BaseService, IBankAccountService, IDeptService, IEmplService, IUserService, IUserHotelService, IPermissionService, IRoleService, IRolePermService, IUserRoleService, IHotelService, IHLinkService, IUpdateLogService, ISysConstantService, IThStandardService, IHAccounts, IHBusinessService, IHBusinessRemarkService, IHSettlementService, IHShiftService, IHModuleConstService, IHCheckinAnalysisByGuestService, IHUnitAccountService, IHXmlUpdownService, IGetServerTime, ISysHzService, IHBillNoMaintenanceService, IHBillRelatedService, IHPrintHistoryService, IHMessageService, IHInvoiceRecordsService, IHEventMainService, IHEventPointExchRoomLogService, IHGuestcontrolService, IHCheckinAnalysisByRoomtypeService, IHCheckinAnalysisbyStandandServive, IHAccountBookService
    {
        /// <summary>
        /// 添加角色,如果角色编号存在执行修改操作
        /// </summary>
        /// <param name="obj">角色model</param>
        /// <returns></returns>
        public string UpdateorAddHRole(THRole obj)
        {
            try
            {
                // Roles use an empty hotel code, not the session's. The duplicate-name search
                // below runs with this empty code, and the saved role carries it as well.
                string hotelCode = "";
                // A missing creator is filled with the name of the signed-in user. A creator sent
                // by the caller is kept.
                if (string.IsNullOrEmpty(obj.Creater))
                {
                    obj.Creater = Common.User.GetUser().Name;
                }
                obj.HotelCode = hotelCode;
                bool result = false;
                THRole eobj = null;
                List<THRole> eobjs = null;
                // A null link flag is stored as 0, so saved roles never carry a null IsLinkRole.
                if (obj.IsLinkRole == null)
                {
                    obj.IsLinkRole = 0;
                }
                //修改
                if (obj.Id != null)
                {
                    // The existence check uses the Id together with the empty hotel code. A role
                    // that is found gets updated, and an Id with no matching row falls through to
                    // an insert.
                    eobj = new THRole
                    {
                        Id = obj.Id.Value,
                        HotelCode = obj.HotelCode,
                    };
                    eobjs = BusinessDataAccessFacade.BusinessFacade.HRoleBusiness.SearchHRole(eobj);
                    if (eobjs != null && eobjs.Count > 0)
                    {
                        // This name-uniqueness check searches on RoleName alone, so the hotel code
                        // plays no part in it.
                        eobj = new THRole
                        {
                            RoleName = obj.RoleName
                        };
                        List<THRole> roleList = BusinessDataAccessFacade.BusinessFacade.HRoleBusiness.SearchHRole(eobj);
                        // The role being edited is removed from the matches, so saving a role
                        // under its own name still passes. Example: role Id 5 named "Front desk"
                        // is saved again, the search returns only Id 5, the filter leaves 0, and
                        // the update runs. If Id 7 also has that name, ERROR2 is returned.
                        List<THRole> ListrRole = roleList.Where(p => p.Id != obj.Id).ToList();
                        if (ListrRole.Count > 0)
                        {
                            return Constants.ERROR2;
                        }
                        result = BusinessDataAccessFacade.BusinessFacade.HRoleBusiness.UpdateHRole(obj);
                    }
                    else
                    {
                        // An Id that matches no stored role is still saved, as a new row.
                        result = BusinessDataAccessFacade.BusinessFacade.HRoleBusiness.SaveHRole(obj);
                    }
                }
                //添加
                else
                {
                    // The add path rejects a name already used by a role with the empty hotel
                    // code, returning ERROR2 before anything is saved.
                    eobj = new THRole
                     {
                         HotelCode = hotelCode,
                         RoleName = obj.RoleName
                     };
                    eobjs = BusinessDataAccessFacade.BusinessFacade.HRoleBusiness.SearchHRole(eobj);
                    if (eobjs.Count > 0)
                    {
                        return Constants.ERROR2;
                    }
                    result = BusinessDataAccessFacade.BusinessFacade.HRoleBusiness.SaveHRole(obj);
                }
                // When the update or save returns false, ERROR0 is returned. Duplicates return
                // ERROR2 earlier.
                if (result)
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                // The error is rethrown as a plain Exception carrying only the message, so callers
                // see neither the original type nor its stack trace. Every method here does this
                // except SearchHotelsWidthLinkCode, the session methods and the logo lookup.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 权限
        /// </summary>
        /// <param name="hRolePerm"></param>
        /// <returns></returns>
        public List<THRolePerm> SearchHRolePerm(THRolePerm hRolePerm)
        {
            try
            {
                //判断是否为集团账号,为则设置为登陆门店账号
                THUser userTHUser = BusinessDataAccessFacade.BusinessFacade.HUserBusiness.SearchHUser(new THUser { UserId = hRolePerm.UserId }).FirstOrDefault();
                // IsLink is compared as a nullable value, so "!= 1" already covers null. The
                // filter's hotel code becomes the session's hotel for any user whose IsLink is not
                // 1, while a user with IsLink 1 keeps the caller's code. If no user matches
                // UserId, the hotel code is left as passed.
                if (userTHUser != null && (userTHUser.IsLink != 1 || userTHUser.IsLink == null))
                {
                    hRolePerm.HotelCode = Common.User.GetUser().HotelCode;
                }

                return BusinessDataAccessFacade.BusinessFacade.HRolePermBusiness.SearchHRolePerm(hRolePerm);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 多表查询
        /// </summary>
        /// <param name="hRolePerm"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryHRolePerm(THRolePerm hRolePerm)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                // The caller's hotel code is always overwritten, so this query only covers the
                // signed-in hotel.
                hRolePerm.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HRolePermBusiness.QueryHRolePerm(hRolePerm);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 权限添加
        /// </summary>
        /// <param name="hRolePerm"></param>
        /// <returns></returns>
        public bool SaveHRolePerm(THRolePerm hRolePerm)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                // The hotel code is set from the session, whatever the caller sent, before saving.
                hRolePerm.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HRolePermBusiness.SaveHRolePerm(hRolePerm);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 权限修改
        /// </summary>
        /// <param name="hRolePerm"></param>
        /// <returns></returns>
        public bool UpdateHRolePerm(THRolePerm hRolePerm)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                // The update is limited to the session's hotel because the model's hotel code is
                // overwritten first.
                hRolePerm.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HRolePermBusiness.UpdateHRolePerm(hRolePerm);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 权限删除
        /// </summary>
        /// <param name="hRolePerm"></param>
        /// <returns></returns>
        public string DeleteHRolePerm(THRolePerm hRolePerm)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                hRolePerm.HotelCode = hotelCode;
                // Deletion is also limited to the session hotel. A false result from the business
                // layer becomes ERROR0.
                bool result = BusinessDataAccessFacade.BusinessFacade.HRolePermBusiness.DeleteHRolePerm(hRolePerm);
                if (result)
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 权限添加,如果编号存在执行修改操作
        /// </summary>
        /// <param name="obj">权限model</param>
        /// <returns></returns>
        public string UpdateorAddHRolePerm(THRolePerm obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;
                bool result = false;
                THRolePerm eobj = null;
                List<THRolePerm> eobjs = null;
                //修改
                if (obj.Id != null)
                {
                    // An update only happens when a row matches this Id together with the same
                    // role and permission codes. If the codes were changed, no row matches and the
                    // object is inserted as a new row.
                    eobj = new THRolePerm
                     {
                         Id = obj.Id,
                         RoleCode = obj.RoleCode,
                         PermCode = obj.PermCode
                     };

                    eobjs = BusinessDataAccessFacade.BusinessFacade.HRolePermBusiness.SearchHRolePerm(eobj);
                    if (eobjs != null && eobjs.Count > 0)
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.HRolePermBusiness.UpdateHRolePerm(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.HRolePermBusiness.SaveHRolePerm(obj);
                    }
                }
                //添加
                else
                {
                    // Starting at true means an add request with an empty RoleCode saves nothing
                    // and still returns SUCCESS.
                    result = true;
                    if (!string.IsNullOrEmpty(obj.RoleCode))
                    {
                        //查询当前酒店中是否已经有该角色了
                        eobj = new THRolePerm
                        {
                            HotelCode = hotelCode,
                            RoleCode = obj.RoleCode,
                            PermCode = obj.PermCode
                        };

                        // The same role–permission pair already existing in this hotel is a
                        // duplicate and returns ERROR2.
                        eobjs = BusinessDataAccessFacade.BusinessFacade.HRolePermBusiness.SearchHRolePerm(eobj);
                        if (eobjs.Count > 0)
                        {
                            return Constants.ERROR2;
                        }

                        result = BusinessDataAccessFacade.BusinessFacade.HRolePermBusiness.SaveHRolePerm(obj);
                    }

                }
                if (result)
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 用户角色
        /// </summary>
        /// <param name="hUserRole"></param>
        /// <returns></returns>
        public List<THUserRole> SearchHUserRole(THUserRole hUserRole)
        {
            try
            {
                // Unlike the other user-role methods, this one passes the filter on unchanged,
                // without forcing the session's hotel code.
                return BusinessDataAccessFacade.BusinessFacade.HUserRoleBusiness.SearchHUserRole(hUserRole);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 多表查询
        /// </summary>
        /// <param name="hUserRole"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryHUserRole(THUserRole hUserRole)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                // The hotel code is forced to the session's hotel before the joined query.
                hUserRole.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HUserRoleBusiness.QueryHUserRole(hUserRole);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 用户角色添加
        /// </summary>
        /// <param name="hUserRole"></param>
        /// <returns></returns>
        public bool SaveHUserRole(THUserRole hUserRole)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                // The session's hotel code overwrites whatever the caller sent before saving.
                hUserRole.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HUserRoleBusiness.SaveHUserRole(hUserRole);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 用户角色修改
        /// </summary>
        /// <param name="hUserRole"></param>
        /// <returns></returns>
        public bool UpdateHUserRole(THUserRole hUserRole)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                // Updates are limited to the session's hotel by overwriting the model's hotel
                // code.
                hUserRole.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HUserRoleBusiness.UpdateHUserRole(hUserRole);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 用户角色删除
        /// </summary>
        /// <param name="hUserRole"></param>
        /// <returns></returns>
        public string DeleteHUserRole(THUserRole hUserRole)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                hUserRole.HotelCode = hotelCode;
                // Deletes are limited to the session's hotel. A false result becomes ERROR0.
                bool result = BusinessDataAccessFacade.BusinessFacade.HUserRoleBusiness.DeleteHUserRole(hUserRole);
                if (result)
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 用户角色添加,如果编号存在执行修改操作
        /// </summary>
        /// <param name="obj">用户角色model</param>
        /// <returns></returns>
        public string UpdateorAddHUserRole(THUserRole obj)
        {
            // This empty code is used only in the duplicate search below. The object itself is
            // saved with the hotel code the caller sent.
            string hotelCode = "";
            try
            {
                bool result = false;
                THUserRole eobj = null;
                List<THUserRole> eobjs = null;
                //修改
                if (obj.Id != null)
                {
                    // As with role permissions, an update needs a row matching the Id, user and
                    // role together. Otherwise the object is inserted.
                    eobj = new THUserRole
                     {
                         Id = obj.Id,
                         UserId = obj.UserId,
                         RoleCode = obj.RoleCode
                     };
                    eobjs = BusinessDataAccessFacade.BusinessFacade.HUserRoleBusiness.SearchHUserRole(eobj);
                    if (eobjs != null && eobjs.Count > 0)
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.HUserRoleBusiness.UpdateHUserRole(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.HUserRoleBusiness.SaveHUserRole(obj);
                    }
                }
                //添加
                else
                {
                    //查询当前酒店中是否已经有该角色了
                    eobj = new THUserRole
                    {
                        HotelCode = hotelCode,
                        UserId = obj.UserId,
                        RoleCode = obj.RoleCode
                    };
                    // A user who already holds this role, looked up under the empty hotel code,
                    // gets ERROR2 and no new row.
                    eobjs = BusinessDataAccessFacade.BusinessFacade.HUserRoleBusiness.SearchHUserRole(eobj);
                    if (eobjs.Count > 0)
                    {
                        return Constants.ERROR2;
                    }

                    result = BusinessDataAccessFacade.BusinessFacade.HUserRoleBusiness.SaveHUserRole(obj);
                }
                if (result)
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 权限查表数据
        /// </summary>
        /// <param name="hPermission"></param>
        /// <returns></returns>
        public List<THPermission> SearchHPermission(THPermission hPermission)
        {
            try
            {
                // Permission searches pass the filter unchanged, so they are not limited to the
                // session's hotel.
                return BusinessDataAccessFacade.BusinessFacade.HPermissionBusiness.SearchHPermission(hPermission);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 多表查询
        /// </summary>
        /// <param name="hPermission"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryHPermission(THPermission hPermission)
        {
            try
            {
                // The joined permission query also runs without setting a hotel code.
                return BusinessDataAccessFacade.BusinessFacade.HPermissionBusiness.QueryHPermission(hPermission);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 权限表添加
        /// </summary>
        /// <param name="hPermission"></param>
        /// <returns></returns>
        public bool SaveHPermission(THPermission hPermission)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                // New permissions take the session's hotel code.
                hPermission.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HPermissionBusiness.SaveHPermission(hPermission);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 权限表更新
        /// </summary>
        /// <param name="hPermission"></param>
        /// <returns></returns>
        public bool UpdateHPermission(THPermission hPermission)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                // The session's hotel code overwrites the model's before the update.
                hPermission.HotelCode = hotelCode;
                return BusinessDataAccessFacade.BusinessFacade.HPermissionBusiness.UpdateHPermission(hPermission);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 权限表删除
        /// </summary>
        /// <param name="hPermission"></param>
        /// <returns></returns>
        public string DeleteHPermission(THPermission hPermission)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                hPermission.HotelCode = hotelCode;
                //通过权限编码进行关联
                THRolePerm model = new THRolePerm();
                model.HotelCode = hotelCode;
                model.PermCode = hPermission.PermCode;
                List<THRolePerm> rolepermlist = BusinessDataAccessFacade.BusinessFacade.HRolePermBusiness.SearchHRolePerm(model);
                // While any role still uses the permission, ERROR2 is returned and nothing is
                // deleted.
                if (rolepermlist.Count > 0)
                {
                    return Constants.ERROR2;
                }

                // The delete only runs after the check above finds no roles using the permission.
                bool result = BusinessDataAccessFacade.BusinessFacade.HPermissionBusiness.DeleteHPermission(hPermission);
                if (result)
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 权限添加,如果编号存在执行修改操作
        /// </summary>
        /// <param name="obj">权限model</param>
        /// <returns></returns>
        public string UpdateorAddHPermission(THPermission obj)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                obj.HotelCode = hotelCode;
                bool result = false;
                THPermission eobj = null;
                List<THPermission> eobjs = null;
                //修改
                if (obj.Id != null)
                {
                    // The lookup sends both the Id and the new PermName. An update only happens
                    // when the search returns a row for that pair; otherwise the object is saved
                    // as new.
                    eobj = new THPermission
                               {
                                   Id = obj.Id,
                                   PermName = obj.PermName
                               };
                    eobjs = BusinessDataAccessFacade.BusinessFacade.HPermissionBusiness.SearchHPermission(eobj);
                    if (eobjs != null && eobjs.Count > 0)
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.HPermissionBusiness.UpdateHPermission(obj);
                    }
                    else
                    {
                        result = BusinessDataAccessFacade.BusinessFacade.HPermissionBusiness.SaveHPermission(obj);
                    }
                }
                //添加
                else
                {
                    // The add path looks for the same permission name in the session's hotel and
                    // returns ERROR2 if one exists.
                    eobj = new THPermission
                    {
                        HotelCode = hotelCode,
                        PermName = obj.PermName
                    };
                    eobjs = BusinessDataAccessFacade.BusinessFacade.HPermissionBusiness.SearchHPermission(eobj);
                    if (eobjs.Count > 0)
                    {
                        return Constants.ERROR2;
                    }

                    result = BusinessDataAccessFacade.BusinessFacade.HPermissionBusiness.SaveHPermission(obj);
                }
                if (result)
                {
                    return Constants.SUCCESS;
                }
                return Constants.ERROR0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }


        /// <summary>
        /// 酒店查表数据
        /// </summary>
        /// <param name="linkCode"></param>
        /// <returns></returns>
        public ObservableCollection<THHotel> SearchHotelsWidthLinkCode(string linkCode, string sessionId)
        {
            try
            {
                // This empty collection is replaced by the result of the next line.
                ObservableCollection<THHotel> hotelList = new ObservableCollection<THHotel>();
                hotelList = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHotelsWidthLinkCode(linkCode);
                // Each hotel costs up to two more queries: first the link row in t_h_hotel with
                // the hotel-logo attribute, then the blob it names. Only the first link and first
                // blob are used, and a hotel with neither keeps its HotelLogo unchanged.
                foreach (THHotel hotel in hotelList)
                {
                    List<THObjBlob> objRes = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.SearchHObjBlob(new THObjBlob { TableName = "t_h_hotel", ObjectId = hotel.Id, Attr = "酒店Logo" });
                    if (objRes.Count > 0)
                    {
                        List<THBlob> listBolb = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.SearchHBlob(new THBlob { Id = objRes.First().BlobId });
                        if (listBolb.Count > 0)
                        {
                            hotel.HotelLogo = listBolb.First().BigBlob;
                        }
                    }
                }

                // The list is stored on the session user as HHotels. UpdateHotelCode and
                // VerifyHotelCode later work on that stored list, not on the returned collection.
                var userSession = (SessionModel)Session.GetSession.Get(sessionId);
                userSession.ThUser.HHotels = hotelList.ToList();

                return hotelList;
            }
            catch (Exception e)
            {
                // Unlike most methods here, the whole exception text, including its stack trace,
                // goes into the new message.
                throw new Exception(e.ToString());
            }
        }

        /// <summary>
        /// Records the hotel chosen by a chain user in the session and moves it to the front of
        /// HHotels. Example: the list is [A,B,C] and C is chosen. C sits at index 2; inserting it
        /// at 0 gives [C,A,B,C], and removing index 3 gives [C,A,B]. Choosing A at index 0 gives
        /// [A,A,B,C], and removing index 1 gives [A,B,C]. An unknown session id does nothing.
        /// </summary>
        public void UpdateHotelCode(string code,string sessionId)
        {
            //更新本次会话连锁用户的酒店编码
            var userSession = (SessionModel)Session.GetSession.Get(sessionId);
            if (userSession != null)
            {
                userSession.ThUser.HotelCode = code;

                //取出此酒店的信息，放到结果集的最前面（登录界面需要显示酒店登录的酒店编码，取HHotels第一个）
                int index = userSession.ThUser.HHotels.FindIndex(h => h.HotelCode == code);
                // A code not found in HHotels still changes the session's HotelCode, but the list
                // order stays as it was.
                if (index != -1)
                {
                    userSession.ThUser.HHotels.Insert(0, userSession.ThUser.HHotels[index]);
                    if(userSession.ThUser.HHotels.Count>1)
                        userSession.ThUser.HHotels.RemoveAt(index + 1);
                }
            }
        }


        /// <summary>
        /// 检测当前连锁选择的门店,是否验证注册码
        /// </summary>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        public THUser VerifyHotelCode(string sessionId)
        {
           // Needs a session whose HHotels is not empty, normally filled earlier by
           // SearchHotelsWidthLinkCode and reordered by UpdateHotelCode.
           var userSession = (SessionModel)Session.GetSession.Get(sessionId);
           // The register-code service is fetched by the name "RegisterCodeService" from the
           // Spring context on each call.
           IRegisterCodeService mRegisterCodeService = SpringContextHolder<IRegisterCodeService>.GetObject("RegisterCodeService");

           // The front entry is replaced with a fresh database record for the session's current
           // hotel code. First() throws if no hotel has that code, and the register-code check
           // then works on this reloaded record.
           userSession.ThUser.HHotels[0] =
                BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel {HotelCode = userSession.ThUser.HotelCode}).ToList().First();
           return mRegisterCodeService.VerifyRegisterCode(userSession.ThUser);
        }

        /// <summary>
        /// True only when LinkHotel.xml exists under DATA in the application base directory and its
        /// "Setings" node is exactly "1". A missing file or any other value gives false.
        /// </summary>
        public bool IsLinkHotelVesion()
        {
            try
            {
                string fPath = AppDomain.CurrentDomain.BaseDirectory + @"\DATA\LinkHotel.xml";
                if (File.Exists(fPath))
                {
                    XmlFiles xmlFiles = new XmlFiles(fPath);
                    if (xmlFiles.GetNodeValue("//Setings") == "1")
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception e)
            {
                throw new Exception("获得连锁版本的时候出错:" + e.Message);
            }

        }

        /// <summary>
        /// Same rule as the link-hotel flag, read from DATA\Oem.xml. Errors are rethrown with the
        /// same prefix message.
        /// </summary>
        public bool IsOemVesion()
        {
            try
            {
                string fPath = AppDomain.CurrentDomain.BaseDirectory + @"\DATA\Oem.xml";
                if (File.Exists(fPath))
                {
                    XmlFiles xmlFiles = new XmlFiles(fPath);
                    if (xmlFiles.GetNodeValue("//Setings") == "1")
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception e)
            {
                throw new Exception("获得连锁版本的时候出错:" + e.Message);
            }
        }

        public bool IsSetThirdMember()
        {
            try
            {
                // This path is built from the process's current working directory, not the
                // application base directory used by the two flags above, so the result depends on
                // where the process was started.
                string fPath = Environment.CurrentDirectory + @"\ThirdMember.xml";
                if (File.Exists(fPath))
                {
                    XmlFiles xmlFiles = new XmlFiles(fPath);
                    if (xmlFiles.GetNodeValue("//Setings") == "1")
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception e)
            {
                throw new Exception("获得连锁版本的时候出错:" + e.Message);
            }
        }

        /// <summary>
        /// Looks up the chain logo for any table and object id in two steps, first the link row
        /// with the chain-logo attribute, then its blob. An empty array, never null, comes back
        /// when either step finds nothing.
        /// </summary>
        public byte[] SearchLinkLogo(string tabName, long? ObjectId)
        {
            byte[] res =new byte[0];
            List<THObjBlob> objRes = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.SearchHObjBlob(new THObjBlob { TableName = tabName, ObjectId = ObjectId, Attr = "连锁Logo" });
            if (objRes.Count > 0)
            {
                List<THBlob> listBolb = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.SearchHBlob(new THBlob { Id = objRes.First().BlobId});
                if (listBolb.Count > 0)
                {
                    res = listBolb.First().BigBlob;
                }
            }
            return res;
        }

        /// <summary>
        /// 录入权限
        /// </summary>
        /// <param name="hHotel">Model</param>
        /// <returns></returns>
        public List<THHotel> SearchHHotel(THHotel hHotel)
        {
            try
            {
                string linkCode = Common.User.GetUser().LinkCode;
                // An empty or null hotel code defaults to the signed-in hotel, so an empty filter
                // does not return every hotel.
                if (string.IsNullOrEmpty(hHotel.HotelCode))
                {
                    string hotelCode = Common.User.GetUser().HotelCode;
                    hHotel.HotelCode = hotelCode;
                }
                List<THHotel> list = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(hHotel);
                if (list.Count > 0)
                {
                    foreach (THHotel hotel in list)
                    {
                        // Each hotel gets up to four extra queries, two for the hotel logo and two
                        // for the QR-code logo stored in BarcodeLogo. Only the first link and
                        // first blob of each are used.
                        List<THObjBlob> objRes = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.SearchHObjBlob(new THObjBlob { TableName = "t_h_hotel", ObjectId = hotel.Id, Attr = "酒店Logo" });
                        if (objRes.Count > 0)
                        {
                            List<THBlob> listBolb = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.SearchHBlob(new THBlob { Id = objRes.First().BlobId });
                            if (listBolb.Count > 0)
                            {
                                hotel.HotelLogo = listBolb.First().BigBlob;
                            }
                        }

                        // The QR-code logo is loaded the same way as the hotel logo, under its own
                        // attribute. A hotel without one keeps BarcodeLogo unchanged.
                        List<THObjBlob> weihuObjRes = BusinessDataAccessFacade.BusinessFacade.HObjBlobBusiness.SearchHObjBlob(new THObjBlob { TableName = "t_h_hotel", ObjectId = hotel.Id, Attr = "二维码Logo" });
                        if (weihuObjRes.Count > 0)
                        {
                            List<THBlob> weihuListBolb = BusinessDataAccessFacade.BusinessFacade.HBlobBusiness.SearchHBlob(new THBlob { Id = weihuObjRes.First().BlobId });
                            if (weihuListBolb.Count > 0)
                            {
                                hotel.BarcodeLogo = weihuListBolb.First().BigBlob;
                            }
                        }
                    }
                }

                return list;
            }
            catch (Exception e)
            {

                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 分页-录入权限
        /// </summary>
        /// <param name="hHotel">Model</param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        public IList<THHotel> SearchHHotelPage(THHotel hHotel, ref PageUtil pageUtil)
        {
            try
            {
                // Runs the named mapped statement THHotelMap.SelectTHHotelPage for one page.
                // pageUtil is passed by reference so the call can write paging details back to the
                // caller.
                return BusinessDataAccessFacade.BusinessFacade.CommonMBusiness.QueryObjectPage<THHotel>(hHotel, "THHotelMap.SelectTHHotelPage", ref pageUtil);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 查询-录入权限（企乐盈）
        /// </summary>
        /// <param name="hHotel">Model</param>
        /// <returns></returns>
        public List<THHotel> SearchHHotel_qly(THHotel hHotel)
        {
            try
            {
                // Forwards the filter unchanged: no default hotel code and no logo loading, unlike
                // SearchHHotel.
                return BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(hHotel);
            }
            catch (Exception e)
            {

                throw new Exception(e.Message);
            }
        }


        /// <summary>
        /// 设置服务器终端操作用户信息
        /// </summary>
        /// <param name="thUser">登录时用户信息</param>
        /// <returns>登录时用户信息</returns>
        public THUser SetServerCommandUser(THUser thUser)
        {
            // Returns the user only when it is not null and Common.User.SetUser accepts it.
            // Otherwise null is returned.
            if (thUser != null && Common.User.SetUser(thUser))
            {
                return thUser;
            }
            return null;
        }
        /// <summary>
        /// 查询多表
        /// </summary>
        /// <param name="hHotel"></param>
        /// <returns></returns>
        public IList<Hashtable> QueryHHotel(THHotel hHotel)
        {
            try
            {
                string hotelCode = Common.User.GetUser().HotelCode;
                string linkCode = Common.User.GetUser().LinkCode;
                // Both the hotel code and the chain code are always replaced with the session's
                // values, so the caller cannot query another hotel.
                hHotel.HotelCode = hotelCode;
                hHotel.LinkCode = linkCode;
                return BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.QueryHHotel(hHotel);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        /// <summary>
        /// 酒店表添加
        /// </summary>
        /// <param name="hHotel"></param>
        /// <returns></returns>
        public bool SaveHHotel(THHotel hHotel)
        {
            try
            {
                // ?? only fills values that are null, so codes sent by the caller are kept, even
                // empty strings. Example: HotelCode "" stays "", while a null HotelCode becomes
                // the session's hotel.
                string hotelCode = hHotel.HotelCode ?? Common.User.GetUser().HotelCode;
                String linkCode = hHotel.LinkCode ?? Common.User.GetUser().LinkCode;
                hHotel.HotelCode = hotelCode;
                hHotel.LinkCode = linkCode;
                return BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SaveHHotel(hHotel);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
    }
}
