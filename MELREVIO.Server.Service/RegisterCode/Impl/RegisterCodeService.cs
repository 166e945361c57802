/*
 * Validates and stores hotel registration codes. Check decrypts a code, splits it on '|' into five
 * fields, matches name and phone against the stored hotel and rejects a use date before today.
 * VerifyRegisterCode applies it at login and then counts other sessions against the station limit;
 * HotelRegisterCodes and its chain variant apply it through CheckAndSave and write the parsed
 * values back.
 */
using System;
using System.Globalization;
using System.Linq;
using MELREVIO.Server.Common;
using MELREVIO.Server.Core.Common.Session;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Service.RegisterCode.Impl
{
    /// <summary>
    /// 注册码校验。注册码由软件供应商以 EDpwd 加密签发，明文为
    /// “酒店名称|电话|站点数|使用到期日|服务到期日”（日期 yyyy-MM-dd）；
    /// 名称或电话改动、解不开、过期或站点数已满的一律拒绝。
    /// </summary>
    public class RegisterCodeService : BaseService, IRegisterCodeService
    {
        // 提示与客户端 Common.Constants 同值
        private const string ERROR1 = "注册码过期，请联系软件供应商！";
        /// <summary>
        /// Returned when decryption throws or when the fields do not parse or do not match the
        /// hotel.
        /// </summary>
        private const string ERROR10 = "注册码非法，请联系软件供应商！";
        private const string ERROR12 = "注册码无效，请联系软件供应商！";

        /// <summary>
        /// 取酒店的注册码
        /// </summary>
        public string GetRegisterCode(string code)
        {
            return BusinessDataAccessFacade.BusinessFacade.RegisterCodeBusiness.GetRegisterCode(code);
        }

        /// <summary>
        /// 登录时校验当前酒店的注册码，结果放在 Result（通过为 SUCCESS）
        /// </summary>
        public THUser VerifyRegisterCode(THUser thUser)
        {
            // A hotel already attached as the user's first HHotels entry is used as is; otherwise
            // it is looked up by the user's HotelCode.
            THHotel hotel = thUser.HHotels != null && thUser.HHotels.Count > 0 && thUser.HHotels[0] != null
                ? thUser.HHotels[0]
                : BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = thUser.HotelCode }).FirstOrDefault();
            if (hotel == null)
            {
                thUser.Result = ERROR12;
                return thUser;
            }
            RegInfo info;
            // The code checked is the one returned by GetRegisterCode for the hotel, not
            // hotel.RegCode.
            thUser.Result = Check(GetRegisterCode(hotel.HotelCode), hotel, out info);
            if (Constants.SUCCESS.Equals(thUser.Result))
            {
                // 本酒店其他会话已占满站点
                string self = Convert.ToString(thUser.Id);
                // Counts sessions of the same hotel other than the user's own key; with 3
                // stations, two other sessions pass and three yield ERROR14.
                int others = Session.GetSession.SessionDic().Count(s => s.Key != self && s.Value is SessionModel
                    && ((SessionModel)s.Value).ThUser != null && hotel.HotelCode.Equals(((SessionModel)s.Value).ThUser.HotelCode));
                if (others >= info.Stations)
                {
                    thUser.Result = Constants.ERROR14;
                }
            }
            return thUser;
        }

        /// <summary>
        /// 千里眼下发注册码：校验通过则存入酒店（站点数、到期日）
        /// </summary>
        public string HotelRegisterCodes(THHotel thhotel)
        {
            THHotel hotel;
            RegInfo info;
            return CheckAndSave(thhotel, out hotel, out info);
        }

        /// <summary>
        /// 1.1 版（连锁）：同 HotelRegisterCodes，另把站点数与到期日记到连锁
        /// </summary>
        public string HotelRegisterCodes_JH(THHotel thhotel)
        {
            THHotel hotel;
            RegInfo info;
            string result = CheckAndSave(thhotel, out hotel, out info);
            // The link is updated only after a successful save and only when the hotel has a link
            // code; the link update's own result does not change the returned value.
            if (Constants.SUCCESS.Equals(result) && !string.IsNullOrEmpty(hotel.LinkCode))
            {
                THLink link = BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.SearchHLink(new THLink { LinkCode = hotel.LinkCode }).FirstOrDefault();
                if (link != null)
                {
                    link.StationNum = info.Stations;
                    link.UseDueTime = info.UseDate;
                    link.ServerDueTime = info.ServiceDate;
                    BusinessDataAccessFacade.BusinessFacade.HLinkBusiness.UpdateHLink(link);
                }
            }
            return result;
        }

        private string CheckAndSave(THHotel thhotel, out THHotel hotel, out RegInfo info)
        {
            info = null;
            // The incoming code is checked against the stored hotel's name and phone, not against
            // fields sent in thhotel.
            hotel = BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.SearchHHotel(new THHotel { HotelCode = thhotel.HotelCode }).FirstOrDefault();
            if (hotel == null)
            {
                return Constants.ERROR3;
            }
            string result = Check(thhotel.RegCode, hotel, out info);
            if (!Constants.SUCCESS.Equals(result))
            {
                return result;
            }
            hotel.RegCode = thhotel.RegCode;
            hotel.Client_num = info.Stations;
            hotel.UseDate = info.UseDate;
            hotel.ServiceDate = info.ServiceDate;
            return BusinessDataAccessFacade.BusinessFacade.HHotelBusiness.UpdateHHotel(hotel) ? Constants.SUCCESS : Constants.ERROR0;
        }

        /// <summary>
        /// 解密并与酒店比对；通过返回 SUCCESS，否则返回提示
        /// </summary>
        private static string Check(string regCode, THHotel hotel, out RegInfo info)
        {
            info = null;
            if (string.IsNullOrWhiteSpace(regCode))
            {
                return ERROR12;
            }
            string[] parts;
            try
            {
                // Whitespace around the code is trimmed first; any exception from decryption
                // counts as an illegal code.
                parts = EDpwd.Decrypt(regCode.Trim()).Split('|');
            }
            catch (Exception)
            {
                return ERROR10;
            }
            int stations;
            DateTime useDate, serviceDate;
            // Exactly five fields are required, both dates must match yyyy-MM-dd in the invariant
            // culture, and name and phone must equal the hotel's values exactly, case included.
            if (parts.Length != 5
                || !int.TryParse(parts[2], out stations)
                || !DateTime.TryParseExact(parts[3], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out useDate)
                || !DateTime.TryParseExact(parts[4], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out serviceDate)
                || !parts[0].Equals(hotel.Name) || !parts[1].Equals(hotel.Tel))
            {
                return ERROR10;
            }
            // Only the use date is compared with today, by date part: a code ending today passes
            // and one that ended yesterday does not; the service date is not checked here.
            if (useDate.Date < DateTime.Now.Date)
            {
                return ERROR1;
            }
            info = new RegInfo { Stations = stations, UseDate = useDate, ServiceDate = serviceDate };
            return Constants.SUCCESS;
        }

        /// <summary>
        /// Parsed fields of a valid code; info is null whenever Check does not return SUCCESS.
        /// </summary>
        private class RegInfo
        {
            public int Stations;
            public DateTime UseDate;
            public DateTime ServiceDate;
        }
    }
}
