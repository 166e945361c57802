/*
 * Declares the broad WCF contract for hotel-level operations. It covers logo and blob storage as
 * byte arrays, hotel code and session checks, and THHotel search and maintenance, including paged,
 * _Server, _qly and _Sql variants. It also covers registration codes, order properties, invoiced
 * account lookups, third-party member balance and point changes, unit account book moves, and
 * version flags. The local alias makes Member mean the ThirdMember type for GetMemCardByBigMember.
 */
using MELREVIO.Server.Models.Hotel;
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using MELREVIO.Server.NewModel.ApiPolice;
using System.Collections.Generic;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.Common;
using System.Collections;

using MELREVIO.Server.NewModel.ThirdMember;
namespace MELREVIO.Server.Service.Hotel
{
    using Member = MELREVIO.Server.NewModel.ThirdMember.Member;
    [ServiceContract]
    public interface IHotelService
    {
        /// <summary>
        /// The object id is Nullable&lt;long&gt;, so a caller may send no id; the logo comes back
        /// as raw bytes.
        /// </summary>
        [OperationContract]
        byte[] SearchLinkLogo(string tabName, Nullable<long> ObjectId);

        /// <summary>
        /// Writes logo bytes against a table name and an optional object id, returning bool.
        /// </summary>
        [OperationContract]
        bool UpdateLinkLogo(string tabName, Nullable<long> ObjectId, byte[] logo);

        /// <summary>
        /// Takes only a session id and returns a THUser.
        /// </summary>
        [OperationContract]
        THUser VerifyHotelCode(string sessionId);

        /// <summary>
        /// Returns void, so the caller gets no result and sees failure only as a fault.
        /// </summary>
        [OperationContract]
        void UpdateHotelCode(string code, string sessionID);

        /// <summary>
        /// Takes a link code plus a session id and returns THHotel records in an
        /// ObservableCollection rather than a List.
        /// </summary>
        [OperationContract]
        ObservableCollection<THHotel> SearchHotelsWidthLinkCode(string linkCode, string sessionId);
        [OperationContract]
        List<THHotel> SearchHHotel(THHotel hHotel);
        /// <summary>
        /// Takes and returns a THUser.
        /// </summary>
        [OperationContract]
        THUser SetServerCommandUser(THUser thUser);
        [OperationContract]
        IList<Hashtable> QueryHHotel(THHotel hHotel);
        [OperationContract]
        bool SaveHHotel(THHotel hHotel);
        [OperationContract]
        bool UpdateHHotel(THHotel hHotel);
        [OperationContract]
        bool UpdateHHotel_Server(THHotel hHotel);
        [OperationContract]
        string DeleteHHotel(THHotel hHotel);
        //WCF新增行政信息
        [OperationContract]
        string UpdateorAddHHotel(THHotel obj);

        /// <summary>
        /// The ref PageUtil is sent back by WCF, so paging changes made by the service reach the
        /// caller's variable.
        /// </summary>
        [OperationContract]
        IList<THHotel> SearchHHotelPage(THHotel hHotel, ref Models.Utils.PageUtil pageUtil);

        /// <summary>
        /// 查询千里眼酒店信息
        /// </summary>
        /// <param name="hHotel"></param>
        /// <returns></returns>
        [OperationContract]
        List<THHotel> SearchHHotel_qly(THHotel hHotel);
       /// <summary>
        /// 修改千里眼酒店连入员工数
        /// </summary>
        /// <param name="hHotel"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateHHotel_qly(THHotel hHotel);

        /// <summary>
        /// Both registration-code operations take a THHotel and return a string.
        /// </summary>
        [OperationContract]
        string  HotelRegisterCodes(THHotel thhotel);

        [OperationContract]
        string HotelRegisterCodes_JH(THHotel thhotel);

        [OperationContract]
        bool UpdateHHotel_Sql(THHotel hHotel);

        /// <summary>
        /// A blob is addressed by table name, object id and attribute name; SearchBlobFile reads it
        /// back with the same three keys.
        /// </summary>
        [OperationContract]
        bool SaveBlobFile(string tableName, long objectId, string attribute, byte[] stream);

        [OperationContract]
        byte[] SearchBlobFile(string tableName, long objectId, string attribute);

        /// <summary>
        /// 修改订单单据属性
        /// </summary>
        /// <param name="order"></param>
        /// <param name="standardType">单据类型1美好2其他单据3三亚专用</param>
        /// <returns></returns>
        [OperationContract]
        bool SaveOrderProperty(Models.User.TUOrder order, string standardType);

        /// <summary>
        /// 查看商城明细账已开发票单据
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns>List<Hashtable></returns>
        [OperationContract]
        List<System.Collections.Hashtable> SelectInvoicedDetailAccounts(THAccounts hAccounts);      

        /// <summary>
        /// 查询已开发票的汇总账单
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns>List<Hashtable></returns>
        [OperationContract]
        List<System.Collections.Hashtable> SelectInvoicedSummaryAccounts(THAccounts hAccounts);

        /// <summary>
        /// This operation and IsOemVesion take no arguments and return bool flags.
        /// </summary>
        [OperationContract]
        bool IsLinkHotelVesion();
        [OperationContract]
        bool IsSetThirdMember();
        /// <summary>
        /// Member resolves through the alias to the ThirdMember type.
        /// </summary>
        [OperationContract]
        Member GetMemCardByBigMember(string cardcode);
        /// <summary>
        /// Amounts travel as double; both balance operations return MemberByBlance, and the point
        /// change also takes a BigMemberTypeByIntegal.Type.
        /// </summary>
        [OperationContract]
        MemberByBlance ChangeMemberMoney(string orderno, string cardno, double money);
        [OperationContract]
        MemberByBlance ChangeMemberPoint(string orderno, string cardno, double point, BigMemberTypeByIntegal.Type type);

        /// <summary>
        /// Returns a string for the ApiPoliceType setting.
        /// </summary>
        [OperationContract]
        string ThirdSetsetApiPoliceType(ApiPoliceType apiPoliceType);
        /// <summary>
        /// 单位挂账转预定
        /// </summary>
        /// <param name="acclist"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateUnitAccBookCode(ObservableCollection<UnitResultPara> acclist, string bookcode);
        /// <summary>
        /// 单位账簿预定转挂账
        /// </summary>
        /// <param name="acclist"></param>
        /// <param name="bookcode"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateHUnitBookCodeToNull(ObservableCollection<UnitResultPara> acclist, string bookcode);
        /// <summary>
        /// 账簿已结转不可再修改 结账修改
        /// </summary>
        /// <param name="thbook"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateHUnitAccState(THAccountBook thbook);

        [OperationContract]
        bool IsOemVesion();
    }
}
