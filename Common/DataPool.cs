/*
 * Keeps the signed-in user and the current hotel as static state for the whole process. It also
 * converts user records between the service's THUser and the client's HUser. An HUser built by
 * ConverthUser or ConverthUserWithoutLink can be stored with SetUser, which also picks the active
 * hotel. Later callers read both back through GetUser and GetHotel, which return an empty object
 * rather than null when nothing has been set. Permission checks read the stored user's role
 * permissions, and VerifyAuthority and VerifyAuthoritySGGJ fall back to a modal VerifyWindow when
 * that check fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.HotelModels;
using Model.HotelService;
using Model;
using HotelService = Model.HotelService;
using UserService = Model.UserService;
using HotelModels = Model.HotelModels;
using ServiceConnect = Model.ServiceConnect;

namespace Common
{
    /// <summary>
    /// Every member is static, so the stored user, the stored hotel and the flag below are one
    /// shared copy for the whole process.
    /// </summary>
    public sealed class User
    {
        private static bool _isoneloadroomstate = true;//格子房间只加载一次

        public static bool _IsOneLoadRoomState
        {
            get { return _isoneloadroomstate; }
            set { _isoneloadroomstate = value; }
        }
        /// <summary>
        /// Holds the current user and is null until GetUser or SetUser runs. The ConverthUser
        /// methods take a parameter with the same name, which hides this property inside them.
        /// </summary>
        private static HUser hUser { get; set; }
        private static THHotel thHotel { get; set; }

        /// <summary>
        /// 获取用户
        /// </summary>
        /// <returns></returns>
        public static HUser GetUser()
        {
            // Creates an empty HUser on first use so callers never get null. Its role permissions
            // are whatever HUser's constructor leaves, and VerifyRolePerm(code) treats a null list
            // as having no permission.
            if (hUser == null)
                hUser = new HUser();
            return hUser;
        }

        /// <summary>
        /// 设置用户
        /// </summary>
        /// <param name="thUser"></param>
        public static void SetUser(HUser thUser)
        {
            // Count() enumerates _hHotels, so the array must not be null. With several hotels the
            // user is flagged as able to switch and the first one becomes current. With exactly
            // one, that hotel becomes current. With none, the hotel stored earlier stays in place.
            if (thUser._hHotels.Count() > 1)
            {
                thUser._IsChangeHotel = true;
                //选择第一家酒店
                SetHotel(thUser._hHotels.First());
            }
            else if (thUser._hHotels.Count() == 1)
            {
                SetHotel(thUser._hHotels.First());
            }
            // The same object is stored, not a copy, so changes the caller makes to it later are
            // seen through GetUser.
            hUser = thUser;
        }

        /// <summary>
        /// 获取酒店
        /// </summary>
        /// <returns></returns>
        public static THHotel GetHotel()
        {
            // Creates an empty THHotel on first use, so GetHotel never returns null even before
            // SetUser has chosen a hotel.
            if (thHotel == null)
                thHotel = new THHotel();
            return thHotel;
        }

        /// <summary>
        /// 设置酒店
        /// </summary>
        /// <param name="hHotel"></param>
        public static void SetHotel(THHotel hHotel)
        {
            Common.User.thHotel = hHotel;
        }

        /// <summary>
        /// Tests a given user rather than the stored one and reports through status strings. It
        /// returns Constants.ERROR0 when the user or its permission list is null, or when no
        /// entry's _perm_code equals code, and Constants.SUCCESS otherwise.
        /// </summary>
        public static string VerifyRolePerm(HUser thUser, string code)
        {
            if (thUser == null || thUser._rolePerms == null)
                return Constants.ERROR0;
            if (!thUser._rolePerms.Any((roleperm) => roleperm._perm_code.Equals(code)))
                return Constants.ERROR0;
            return Constants.SUCCESS;
        }

        /// <summary>
        /// Runs the same test against the stored user and returns a bool, false before any user is
        /// set. The comparison is case-sensitive: with codes "A" and "B", code "B" gives true and
        /// "b" gives false.
        /// </summary>
        public static bool VerifyRolePerm(string code)
        {
            if (hUser == null || hUser._rolePerms == null)
                return false;
            return hUser._rolePerms.Any((roleperm) => roleperm._perm_code.Equals(code));
        }

        /// <summary>
        /// Copies the profile fields and the role-permission array into a new THUser. Hotels,
        /// links, _isLink, _result, session expiry and the two price fields are not carried over.
        /// The role-permission array is shared by reference.
        /// </summary>
        public static THUser ConverthUser(HUser hUser)
        {
            return new THUser
            {
                _hotel_code = hUser._hotel_code,
                _id = hUser._id,
                _link_code = hUser._link_code,
                _user_id = hUser._user_id,
                _birthday = hUser._birthday,
                _create_time = hUser._create_time,
                _dept_code = hUser._dept_code,
                _empl_no = hUser._empl_no,
                _fingerprint = hUser._fingerprint,
                _forbidden = hUser._forbidden,
                _ip = hUser._ip,
                _loginTime = hUser._loginTime,
                _mobile = hUser._mobile,
                _name = hUser._name,
                _password = hUser._password,
                _position_id = hUser._position_id,
                _qq = hUser._qq,
                _remark = hUser._remark,
                _rolePerms = hUser._rolePerms,
                _sex = hUser._sex,
                _weixin = hUser._weixin
            };
        }
        /// <summary>
        /// Builds a client HUser from the service's THUser. Each role permission, hotel and link is
        /// converted one by one with ResolveHashTable.ConvertModel into a new HotelService object,
        /// so all three source arrays must be non-null.
        /// </summary>
        public static HUser ConverthUser(HotelService.THUser hUser)
        {
            List<HotelService.THRolePerm> thRolePerms = new List<HotelService.THRolePerm>();
            foreach (var rolePerm in hUser._rolePerms)
            {
                // If ConvertModel returns something other than a THRolePerm, the as cast gives
                // null and a null entry goes into the list without any exception.
                thRolePerms.Add(ResolveHashTable.ConvertModel(rolePerm, new HotelService.THRolePerm()) as HotelService.THRolePerm);
            }
            List<HotelService.THHotel> thHotels = new List<HotelService.THHotel>();
            foreach (var hotel in hUser._hHotels)
            {
                thHotels.Add(ResolveHashTable.ConvertModel(hotel, new HotelService.THHotel()) as HotelService.THHotel);
            }
            List<HotelService.THLink> thLinks = new List<HotelService.THLink>();
            foreach (var link in hUser._hLinks)
            {
                thLinks.Add(ResolveHashTable.ConvertModel(link, new HotelService.THLink()) as HotelService.THLink);
            }
            // For a linked user on a link-hotel build, the hotel code is set to empty. This writes
            // to the passed-in object itself, so the caller's THUser loses its _hotel_code too.
            if (hUser._isLink == 1 && ServiceConnect.HotelConnect.IsLinkHotelVesion())
            {
                hUser._hotel_code = string.Empty;
            }
            // _isLink is parsed from its text form, so it must read as an integer or int.Parse
            // throws FormatException.
            return new HUser
            {
                _hotel_code = hUser._hotel_code,
                _id = hUser._id,
                _link_code = hUser._link_code,
                _user_id = hUser._user_id,
                _birthday = hUser._birthday,
                _create_time = hUser._create_time,
                _dept_code = hUser._dept_code,
                _empl_no = hUser._empl_no,
                _fingerprint = hUser._fingerprint,
                _forbidden = hUser._forbidden,
                _ip = hUser._ip,
                _loginTime = hUser._loginTime,
                _mobile = hUser._mobile,
                _name = hUser._name,
                _isLink = int.Parse(hUser._isLink.ToString()),
                _password = hUser._password,
                _position_id = hUser._position_id,
                _qq = hUser._qq,
                _remark = hUser._remark,
                _rolePerms = thRolePerms.ToArray(),
                _hHotels = thHotels.ToArray(),
                _hLinks = thLinks.ToArray(),
                _result = hUser._result,
                _sex = hUser._sex,
                _sessionInvalidTime = hUser._sessionInvalidTime,
                _weixin = hUser._weixin,
                _allow_manual_price = hUser._allow_manual_price,
                _discount_lower_limit = hUser._discount_lower_limit
            };
        }

        /// <summary>
        /// Starts from a default MaleControlByVesersiontype and turns features off according to the
        /// version code. Codes "1", "6", "2" and "5", and any code not listed including null,
        /// return the defaults unchanged.
        /// </summary>
        public static HotelModels.MaleControlByVesersiontype VerifyByVersiontype(string versiontype)
        {
            HotelModels.MaleControlByVesersiontype male = new HotelModels.MaleControlByVesersiontype();
            switch (versiontype)
            {
                case "1"://单店版
                    break;
                case "6"://有限制的单店版
                    break;
                case "2"://集团版
                    break;
                case "5"://无连锁集团管理中心集团版
                    break;
                // Code "3" turns off the most. Beyond everything code "4" turns off, it also hides
                // the Kc, Zw and Bg menu items, the Zffs child items and BbMenuItems.
                case "3"://连锁版
                    male._Yxmale = false;
                    male._DwMenuItems = false;
                    male._HyMenuItems = false;
                    male._KcMenuItems = false;
                    male._ZwMenuItems = false;
                    male._BgMenuItems = false;
                    male._ZffsChildItems = false;
                    male.BbMenuItems = false;
                    // A new Reports object replaces the default one, and each of its seven report
                    // groups is created and hidden.
                    male.Reports = new Model.Reports.Reports();
                    male.Reports.SpReports = new Model.Reports.SpReports();
                    male.Reports.SpReports.Display = false;
                    male.Reports.YjReports = new Model.Reports.YjReports();
                    male.Reports.YjReports.Display = false;
                    male.Reports.YyReports = new Model.Reports.YyReports();
                    male.Reports.YyReports.Display = false;
                    male.Reports.ZjReports = new Model.Reports.ZjReports();
                    male.Reports.ZjReports.Display = false;
                    male.Reports.JtReports = new Model.Reports.JtReports();
                    male.Reports.JtReports.Display = false;
                    male.Reports.KzReports = new Model.Reports.KzReports();
                    male.Reports.KzReports.Display = false;
                    male.Reports.JbReports = new Model.Reports.JbReports();
                    male.Reports.JbReports.Display = false;
                    break;
                // Code "4" hides the same reports as "3" but leaves the Kc, Zw, Bg, Zffs and Bb
                // items at their defaults.
                case "4"://旗舰版
                    male._Yxmale = false;
                    male._DwMenuItems = false;
                    male._HyMenuItems = false;
                    male.Reports = new Model.Reports.Reports();
                    male.Reports.SpReports = new Model.Reports.SpReports();
                    male.Reports.SpReports.Display = false;
                    male.Reports.YjReports = new Model.Reports.YjReports();
                    male.Reports.YjReports.Display = false;
                    male.Reports.YyReports = new Model.Reports.YyReports();
                    male.Reports.YyReports.Display = false;
                    male.Reports.ZjReports = new Model.Reports.ZjReports();
                    male.Reports.ZjReports.Display = false;
                    male.Reports.JtReports = new Model.Reports.JtReports();
                    male.Reports.JtReports.Display = false;
                    male.Reports.KzReports = new Model.Reports.KzReports();
                    male.Reports.KzReports.Display = false;
                    male.Reports.JbReports = new Model.Reports.JbReports();
                    male.Reports.JbReports.Display = false;
                    break;
            }
            return male;
        }

        /// <summary>
        /// Passes at once when the stored user holds the permission. Otherwise it opens a
        /// VerifyWindow modally over the main window and passes only if that window reports
        /// IsSuccess. It must run on the WPF UI thread because it uses
        /// Application.Current.MainWindow and ShowDialog.
        /// </summary>
        public static bool VerifyAuthority(string authority)
        {
            if (!User.VerifyRolePerm(authority))
            {
                Common.VerifyWindow.VerifyWindow verify = new Common.VerifyWindow.VerifyWindow(authority);
                verify.Owner = System.Windows.Application.Current.MainWindow;
                verify.ShowDialog();
                if (!verify.IsSuccess)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 返回值不为空则通过权限验证
        /// </summary>
        /// <param name="authority"></param>
        /// <returns></returns>
        public static HUser VerifyAuthoritySGGJ(string authority)
        {
            // The window is created before the permission test, so it exists on both paths. When
            // the stored user already holds the permission, no dialog is shown and the window's
            // Huser is returned as it stands after construction.
            Common.VerifyWindow.VerifyWindow verify = new Common.VerifyWindow.VerifyWindow(authority);
            verify.Owner = System.Windows.Application.Current.MainWindow;
            if (!User.VerifyRolePerm(authority))
            {
                verify.ShowDialog();
                if (!verify.IsSuccess)
                {
                    return null;
                }
            }
            return verify.Huser;
        }

        /// <summary>
        /// Performs the same conversion as ConverthUser(THUser) but skips the link-hotel check.
        /// _hotel_code is therefore always taken as sent, and the passed object is not modified.
        /// </summary>
        public static HUser ConverthUserWithoutLink(HotelService.THUser hUser)
        {
            List<HotelService.THRolePerm> thRolePerms = new List<HotelService.THRolePerm>();
            foreach (var rolePerm in hUser._rolePerms)
            {
                thRolePerms.Add(ResolveHashTable.ConvertModel(rolePerm, new HotelService.THRolePerm()) as HotelService.THRolePerm);
            }
            List<HotelService.THHotel> thHotels = new List<HotelService.THHotel>();
            foreach (var hotel in hUser._hHotels)
            {
                thHotels.Add(ResolveHashTable.ConvertModel(hotel, new HotelService.THHotel()) as HotelService.THHotel);
            }
            List<HotelService.THLink> thLinks = new List<HotelService.THLink>();
            foreach (var link in hUser._hLinks)
            {
                thLinks.Add(ResolveHashTable.ConvertModel(link, new HotelService.THLink()) as HotelService.THLink);
            }
            return new HUser
            {
                _hotel_code = hUser._hotel_code,
                _id = hUser._id,
                _link_code = hUser._link_code,
                _user_id = hUser._user_id,
                _birthday = hUser._birthday,
                _create_time = hUser._create_time,
                _dept_code = hUser._dept_code,
                _empl_no = hUser._empl_no,
                _fingerprint = hUser._fingerprint,
                _forbidden = hUser._forbidden,
                _ip = hUser._ip,
                _loginTime = hUser._loginTime,
                _mobile = hUser._mobile,
                _name = hUser._name,
                _isLink = int.Parse(hUser._isLink.ToString()),
                _password = hUser._password,
                _position_id = hUser._position_id,
                _qq = hUser._qq,
                _remark = hUser._remark,
                _rolePerms = thRolePerms.ToArray(),
                _hHotels = thHotels.ToArray(),
                _hLinks = thLinks.ToArray(),
                _result = hUser._result,
                _sex = hUser._sex,
                _sessionInvalidTime = hUser._sessionInvalidTime,
                _weixin = hUser._weixin,
                _allow_manual_price = hUser._allow_manual_price,
                _discount_lower_limit = hUser._discount_lower_limit
            };
        }
    }
}
