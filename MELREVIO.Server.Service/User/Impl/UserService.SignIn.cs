/*
 * Handles user sign-in and session upkeep, plus lookups and deletion of member types along with
 * their room-price data. VerifySuccess matches the login name and password against stored users.
 * When the limit setting allows it, it first drops older sessions of the same login. It then fills
 * the user with permissions, hotels, links, client IP and login time and stores it as a
 * SessionModel under the caller's session id. MoveSessionId, ExistSessionId and SessionDelay later
 * remove, test or refresh that same entry. Most methods rethrow any failure as a plain Exception
 * carrying only the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Core.Common.Session;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Service.MsgPush;
using MELREVIO.Server.Service.RegisterCode;
using System.Collections;
using MELREVIO.Server.Common;
using MELREVIO.Server.Service.Common;
using MELREVIO.Server.Models.Market;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

using static MsgPush.Contract.Enums;
using MELREVIO.Server.Models.Room;
using Constants = MELREVIO.Server.Common.Constants;

namespace MELREVIO.Server.Service.User.Impl
{
    /// <summary>
    ///     用户服务
    /// </summary>
    public partial class UserService : BaseService, IUUserService, IURoomPriceService, IUMemberTypeService, IUOrderService,
                                            IUPayMethodService, IUCheckInLogService,
                                            IUMemberService, IUGuestService, IUTeamService, IUOrderRelaService, IUnitMediService,
                                            ICheckInService, IUReserveService, IUReserveRoomService, IUMaleModelService,
                                            IUProjectRelaService, IUMalePayService, IUTogtherService, IUMedRakeBackService,
                                            IUHistoryOrderService, IUProtocolPriceService, ISetLinkService, IUBreakfastVoucherService,
        IUGuestsGoodsManagementService
    {
        /// <summary>
        ///     获得日志对象实例
        /// </summary>
        private readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(UserService));

        /// <summary>
        ///     验证成功之后的用户
        /// </summary>
        /// <returns>通过验证成功之后的用户集合</returns>
        public THUser VerifySuccess(string sessionId, string loginName, string password)
        {
            // The three null checks run before the try block, so callers get the
            // ArgumentNullException itself rather than the wrapped plain Exception used for later
            // failures.
            if (sessionId == null)
            {
                throw new ArgumentNullException("sessionId");
            }
            if (loginName == null)
            {
                throw new ArgumentNullException("loginName");
            }

            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            // The lookup receives the login name as UserId together with the password and
            // Forbidden set to 0; a null result from SelectUser leads to the method returning null
            // without touching any session.
            var user = new THUser
                {
                    UserId = loginName,
                    Password = password,
                    Forbidden = 0
                };

            THUser thUser = null;
            try
            {
                thUser = BusinessDataAccessFacade.BusinessFacade.UserBusiness.SelectUser(user);
                if (thUser != null)
                {
                    // When LimitUser is anything other than 1, earlier sessions whose SessionModel
                    // user has the same UserId are collected and removed below, so the new login
                    // replaces them.
                    if (!Core.Common.Constants.LimitUser.Equals(1))
                    {
                        //多用户登陆
                        var ishashes = Session.GetSession.SessionDic();
                        // Entries whose value is not a SessionModel are skipped by the null check;
                        // ToDictionary copies the matches into a new dictionary, so removing
                        // sessions through DoSession inside the loop does not alter the collection
                        // being enumerated.
                        var vals = ishashes
                            .Select(item => new { item, useritem = item.Value as SessionModel })
                            .Where(a => a.useritem != null && loginName.Equals(a.useritem.ThUser.UserId))
                            .Select(ah => ah.item).ToDictionary(item => item.Key, item => item.Value);
                        foreach (var va in vals)
                        {
                            ChannelManager.Instance.PushBusinessMsg(vals, thUser.UserId, MsgType.SYSTEM_MSG, "啊啊啊", "登录提示", thUser.HotelCode);
                            DoSession.Remove(va.Key);
                        }
                    }
                    thUser.RolePerms = BusinessDataAccessFacade.BusinessFacade.HRolePermBusiness.SearchHRolePerm(new THRolePerm
                                                                                                                        {
                                                                                                                            UserId = thUser.UserId
                                                                                                                        });

                    var cc = BusinessDataAccessFacade.BusinessFacade.HUserHotelBusiness.SearchHUserHotel(new THUserHotel
                    {
                        UserId = thUser.UserId
                    });

                    // One hotel search runs per user-hotel row, and FirstOrDefault adds null when
                    // a linked hotel code matches no hotel, so HHotels gains exactly one entry per
                    // row.
                    foreach (var records in cc)
                    {
                        var tHHotels = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel
                                                                                                                {
                                                                                                                    HotelCode = records.HotelCode
                                                                                                                });
                        thUser.HHotels.Add(tHHotels.FirstOrDefault());
                    }

                    thUser.HLinks = BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.SearchHLink(new THLink { LinkCode = thUser.LinkCode });

                    // 获取登录IP
                    var context = OperationContext.Current;
                    // The client address comes from the remote endpoint property of the current
                    // WCF call; if that value is not a RemoteEndpointMessageProperty, the as-cast
                    // yields null and Ip is left unchanged.
                    var properties = context.IncomingMessageProperties;
                    var endpointLoadBalancing =
                        properties[System.ServiceModel.Channels.RemoteEndpointMessageProperty.Name]
                        as System.ServiceModel.Channels.RemoteEndpointMessageProperty;
                    if (endpointLoadBalancing != null)
                    {
                        thUser.Ip = endpointLoadBalancing.Address;
                    }

                    // The session id must be a numeric string: "1024" becomes Id 1024, while a
                    // non-numeric id throws and surfaces as the wrapped Exception.
                    thUser.Id = Convert.ToInt64(sessionId);
                    var time = DateTime.Now;
                    // LoginTime is DateTime.Now rendered as text in the server's current culture
                    // format.
                    thUser.LoginTime = string.Format("{0}", time);//记录登陆的时间
                }
                if (thUser != null)
                {
                    var registerCodeService = SpringContextHolder<IRegisterCodeService>.GetObject("RegisterCodeService");

                    var model = new SessionModel();
                    // Any earlier entry under this session id is removed before a new SessionModel
                    // is stored, so the id maps to the freshly verified user.
                    DoSession.Remove(sessionId);
                    model.ThUser = thUser;
                    var hotelService = SpringContextHolder<IHotelService>.GetObject("HotelService");
                    // The session is stored before or after VerifyRegisterCode depending on
                    // IsLinkHotelVesion: without the link-hotel version it is added first, with it
                    // only once the register-code result and SessionInvalidTime are set.
                    if (!hotelService.IsLinkHotelVesion())
                    {
                        DoSession.Add(sessionId, model);
                    }
                    // The value returned by VerifyRegisterCode replaces thUser, which is why
                    // model.ThUser is assigned again afterwards.
                    thUser = registerCodeService.VerifyRegisterCode(thUser);
                    thUser.SessionInvalidTime = Convert.ToInt64(Core.Common.Constants.SessionInvalidTime);
                    model.ThUser = thUser;
                    if (hotelService.IsLinkHotelVesion())
                    {
                        DoSession.Add(sessionId, model);
                    }
                    // A Result equal to ERROR14 removes the session just stored, yet the user
                    // object is still returned with that Result.
                    if (Constants.ERROR14.Equals(thUser.Result))
                    {
                        DoSession.Remove(sessionId);
                    }
                    return thUser;
                }
                return null;
            }
            catch (Exception e)
            {
                // Only the message is carried over; the original exception type, inner exception
                // and stack trace are not passed on, and the other methods here follow the same
                // pattern.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 查找其他session
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public List<THUser> SearchUser(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            // Only UserId is set on the query, so the search is driven by the name alone.
            var user = new THUser();
            user.UserId = name;
            return BusinessDataAccessFacade.BusinessFacade.UserBusiness.SearchUser(user);
        }

        /// <summary>
        ///     查询用户登录状态值
        /// </summary>
        /// <param name="hUser">用户type</param>
        /// <returns>用户登录状态值</returns>
        public IList<Hashtable> QueryHUserLogin(THUser hUser)
        {
            try
            {
                // When a signed-in user with a hotel code exists, that code overwrites any
                // HotelCode on hUser; otherwise the caller's value is used as given.
                var v = Common.User.GetUser();
                if (v != null && v.HotelCode != null)
                {
                    hUser.HotelCode = v.HotelCode;
                }
                return BusinessDataAccessFacade.BusinessFacade.HUserBusiness.QueryHUser(hUser);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 登出操作
        /// </summary>
        public void MoveSessionId(string sessionId)
        {
            try
            {
                DoSession.Remove(sessionId);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 判断会话是否存在
        /// </summary>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        public bool ExistSessionId(string sessionId)
        {
            // A null id counts as not existing; otherwise the answer is the negation of
            // ServiceInterpector.ExpiredSession for that id.
            if (sessionId == null)
            {
                return false;
            }
            return !ServiceInterpector.ExpiredSession(sessionId);
        }

        /// <summary>
        /// 当前session延时
        /// </summary>
        /// <param name="sessionId"></param>
        public void SessionDelay(string sessionId)
        {
            // An id that is not in the live session dictionary is ignored without error.
            var hashes = Session.GetSession.SessionDic();

            if (hashes.Keys.Contains(sessionId))
            {
                var model = hashes[sessionId] as SessionModel;

                // Resets SessionInvalidTime to the configured
                // Core.Common.Constants.SessionInvalidTime, the same value VerifySuccess sets at
                // login.
                model.ThUser.SessionInvalidTime = Convert.ToInt64(Core.Common.Constants.SessionInvalidTime);

                // The entry is removed and added back under the same id with the updated model,
                // the same remove-then-add order VerifySuccess uses.
                DoSession.Remove(sessionId);

                DoSession.Add(sessionId, model);
            }

        }

        /// <summary>
        ///     查询用户类型信息
        /// </summary>
        /// <param name="uMemberType">用户type</param>
        /// <returns>用户类型信息</returns>
        public List<TUMemberType> SearchUMemberType(TUMemberType uMemberType)
        {
            try
            {
                // HotelCode is filled from the current user only when the caller left it blank and
                // a user is signed in; a caller-supplied code is kept.
                if (string.IsNullOrWhiteSpace(uMemberType.HotelCode) && Common.User.GetUser() != null)
                {
                    uMemberType.HotelCode = Common.User.GetUser().HotelCode;
                }
                return BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(uMemberType, null);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        ///     查询用户类型信息
        /// </summary>
        /// <param name="uMemberType">用户type</param>
        /// <returns>用户类型信息</returns>
        public List<TUMemberType> LS_SearchUMemberType(TUMemberType uMemberType)
        {
            try
            {
                // Unlike SearchUMemberType, this method replaces any value the caller passed with
                // the current user's hotel code, and GetUser() must return a user or the call
                // fails inside the try.
                var hotelcode = Common.User.GetUser().HotelCode;
                if (!string.IsNullOrWhiteSpace(hotelcode))
                {
                    uMemberType.HotelCode = hotelcode;
                }
                else
                {
                    // With a blank user hotel code, an unfiltered hotel search supplies the code
                    // of the first row returned; an empty hotel list makes FirstOrDefault null and
                    // the call throws.
                    uMemberType.HotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel()).FirstOrDefault().HotelCode;
                }
                return BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(uMemberType, null);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 根据房价码种类id查询数据
        /// </summary>
        /// <param name="hashtable">参数:ID</param>
        /// <returns>1.开房时段房价信息，2.特殊日期信息</returns>
        public List<Hashtable> SelectTUMemberType_qly(Hashtable hashtable)
        {
            try
            {
                // The hashtable is passed to the business layer unchanged; this and the two
                // methods below differ only in which query they forward to.
                return BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SelectTUMemberType_qly(hashtable);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询不连住对应关系表(TR_HOUR_ROOM_PRICE)
        /// </summary>
        /// <param name="hashtable">参数:ID</param>
        /// <returns>不连住对应关系表</returns>
        public List<Hashtable> SelectTRHourRoomPrice_qly(Hashtable hashtable)
        {
            try
            {
                return BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SelectTRHourRoomPrice_qly(hashtable);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 查询特殊日期对应关系表(TR_SPECIAL_ROOM_PRICE)
        /// </summary>
        /// <param name="hashtable">参数:ID</param>
        /// <returns>特殊日期对应关系表</returns>
        public List<Hashtable> SelectTRSpecialRoomPrice_qly(Hashtable hashtable)
        {
            try
            {
                return BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SelectTRSpecialRoomPrice_qly(hashtable);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 删除用户类型包括房价码的信息
        /// </summary>
        /// <param name="uMemberType">用户type</param>
        /// <returns>标记</returns>
        public string DeleteUMemberType(TUMemberType uMemberType)
        {
            try
            {
                //房价
                var hotelCode = Common.User.GetUser().HotelCode;
                // The signed-in user's hotel code overrides any HotelCode the caller set and is
                // reused for the promotion-rule check and the hotel lookup below.
                uMemberType.HotelCode = hotelCode;
                TUMember mUMemberType = new TUMember();
                mUMemberType.MemberType = uMemberType.TypeCode; //传入中文房价码去查询
                List<TUMember> members = BusinessDataAccessFacade.BusinessFacade.UMemberBusiness.SearchUMember(mUMemberType);
                // Deletion is refused while any member still references the type code; the
                // promotion-rule check below returns the same ERROR2, so callers cannot tell the
                // two cases apart.
                if (members.Count > 0)
                {
                    return Constants.ERROR2;
                }
                TMPromotionrule mtpr = new TMPromotionrule();
                mtpr.HotelCode = hotelCode;
                mtpr.Oldtypecode = uMemberType.TypeCode; //传入中文房价码去查询
                mtpr.Newtypecode = uMemberType.TypeCode; //传入中文房价码去查询
                // Both Oldtypecode and Newtypecode carry the type code being deleted, and any
                // returned row blocks the delete with ERROR2.
                IList<Hashtable> hashs = BusinessDataAccessFacade.BusinessFacade.MPromotionruleBusiness.QueryIsOldNewCode(mtpr, null);
                if (hashs.Count > 0)
                {
                    return Constants.ERROR2;
                }
                //房价信息实际不再被引用到，所以不需要做检查，现在是直接删除
                TURoomPrice rp = new TURoomPrice();
                rp.TypeCode = uMemberType.TypeCode;//传入中文房价码去查询 uMemberType.TypeCode
                BusinessDataAccessFacade.BusinessFacade.URoomPriceBusiness.DeleteURoomPrice(rp);
                // First() throws if no hotel matches the user's hotel code, ending the call with
                // the wrapped Exception.
                var qlyHotelCode = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = hotelCode }).First().QlyHotelCode;
                // The member types are searched before DeleteUMemberType runs, so the records and
                // their Ids are still available to be written into updown entries.
                if (!string.IsNullOrEmpty(qlyHotelCode))
                {
                    //启用房价需要同步到前台服务器
                    var uMemberTypes = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.SearchUMemberType(uMemberType, null);
                    foreach (var memberType in uMemberTypes)
                    {
                        var thXmlUpdown = new THXmlUpdown
                        {
                            Hotelcode = hotelCode,
                            QlyHotelcode = qlyHotelCode
                        };
                        // One updown entry is saved per matched type, with business type
                        // ROOMTYPECHANGE, "2" as the second argument and the type's Id; the
                        // remaining text arguments are empty.
                        SaveHXmlUpdown(thXmlUpdown, Models.Hotel.Bussinesstype.BusinessType.ROOMTYPECHANGE, "2", memberType.Id.ToString(), string.Empty, string.Empty, string.Empty);
                    }
                }
                // SUCCESS is returned only when the delete call reports true, otherwise ERROR0.
                var thUMemberType = BusinessDataAccessFacade.BusinessFacade.UMemberTypeBusiness.DeleteUMemberType(uMemberType);
                if (thUMemberType)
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
    }
}
