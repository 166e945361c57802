using System.Collections;
using System.Collections.Generic;

using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.ServiceModel.Syndication;

using MELREVIO.Server.DataAccess;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.NewModel.Common;
using MELREVIO.Server.NewModel.Hotel;
using MELREVIO.Server.NewModel.Member;


namespace MELREVIO.Server.Service.Hotel
{
    /// <summary>
    /// Amount types differ between operations: double? in the collection and refund calls, float in
    /// SaveConllection_third and ZhongHuiOrderFlashCheckOut, and long in CreditCheckInSettle.
    /// Callers must match each signature, and a null amount can be sent where double? is used.
    /// </summary>
    [ServiceContract]
    public interface IHAccounts
    {
        /// <summary>
        /// 消费查询
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        [OperationContract]
        List<THAccounts> SearchHAccounts(THAccounts hAccounts);

        /// <summary>
        /// 预消费
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        [OperationContract]
        List<THAccounts> QueryConRoomTHAccounts(THAccounts hAccounts);

        /// <summary>
        /// 消费按业务类型查询
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        [OperationContract]
        Page<Hashtable> QueryHAccountsByBusinessTypePage(THAccounts hAccounts, PageUtil pageUtil);

        /// <summary>
        /// 消费按订单查询
        /// </summary>
        [OperationContract]
        Page<Hashtable> QueryHAccountsByOrderPage(THAccounts hAccounts, PageUtil pageUtil);

        /// <summary>
        /// 查询,帐务处理界面,没有分页
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        [OperationContract]
        IList<Hashtable> QueryHAccounts(THAccounts hAccounts);

        /// <summary>
        /// 查询,帐务处理界面,没有分页
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        [OperationContract]
        IList<Hashtable> LS_QueryHAccounts(THAccounts hAccounts);

        /// <summary>
        /// Unpaged, so the whole result set goes back in one reply message.
        /// </summary>
        [OperationContract]
        IList<Hashtable> SelectAllConsumption(THAccounts hAccounts);

        /// <summary>
        /// 查询,帐务处理界面, 分页
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        Page<Hashtable> QueryHAccountsPage(THAccounts hAccounts, PageUtil pageUtil);

        /// <summary>
        /// 查询,帐务处理界面, 分页
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        Page<Hashtable> LS_QueryHAccountsPage(THAccounts hAccounts, PageUtil pageUtil);
        /// <summary>
        /// 取汇总信息
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        [OperationContract]
        Hashtable GetHAccountsAggregated(THAccounts hAccounts);

        /// <summary>
        /// Save and Update return bool, while most posting operations in this contract return a
        /// string.
        /// </summary>
        [OperationContract]
        bool SaveHAccounts(THAccounts hAccounts);



        [OperationContract]
        bool UpdateHAccounts(THAccounts hAccounts);

        /// <summary>
        /// Returns a string, not a bool like Save and Update above.
        /// </summary>
        [OperationContract]
        string UpdateorAddHAccounts(THAccounts obj);

        /// <summary>
        /// 押金余额查询
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        [OperationContract]
        IList<Hashtable> SelectHAccountsYuee(THAccounts hAccounts);

        /// <summary>
        /// The Balance wrapper and its Hashtable rows must both be serializable for the reply to be
        /// sent.
        /// </summary>
        [OperationContract]
        Balance<Hashtable> SearchHAccountsAndBalance(THAccounts hAccounts);
        /// <summary>
        /// 支付宝条码收款,单位也可以
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="uMember"></param>
        /// <param name="authCode"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        [OperationContract]
        string AliF2FCollection(THAccounts hAccounts,TUMember uMember, string authCode, double? amount);

        /// <summary>
        /// 微信条码收款,单位也可以
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="uMember"></param>
        /// <param name="authCode"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        [OperationContract]
        string WeChatMicroPayCollection(THAccounts hAccounts, TUMember uMember, string authCode, double? amount);
        /// <summary>
        /// 支付宝条码收款,单位
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="authCode"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        [OperationContract]
        string UnitAliF2FCollection(THUnitAccount hAccounts, string authCode, double? amount);

        /// <summary>
        /// 微信条码收款,单位
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="authCode"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        [OperationContract]
        string UnitWeChatMicroPayCollection(THUnitAccount hAccounts, string authCode, double? amount);


        /// <summary>
        /// 微信退款
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="amount"></param>
        /// <param name="remark"></param>
        /// <returns></returns>
        [OperationContract]
        string WeChatPayRefund(THAccounts hAccounts, double? amount, string remark);

        /// <summary>
        /// 支付宝退款
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="amount"></param>
        /// <param name="remark"></param>
        /// <returns></returns>
        [OperationContract]
        string AliPayRefund(THAccounts hAccounts, double? amount, string remark);
        
        
        /// <summary>
        /// 收款保存
        /// </summary>
        /// <param name="hAccounts"></param>
        [OperationContract]
        string SaveCollectionHAccounts(THAccounts hAccounts, TUMember uMember);

        /// <summary>
        /// 会员充值保存[提供给第三方RESERVATION 159预订中心系统使用] [提供给第三方CRP系统使用]
        /// </summary>
        /// <param name="member"></param>[会员充值保存]
        /// <param name="money"></param>[会员充值money]
        /// <param name="score"></param>[积分分数值]
        /// <param name="third_order"></param>[第三方订单号，RESERVATION 第三方OTA预订中心]
        [OperationContract]
        string SaveConllection_third(TUMember member, float money, int score, string third_order);

        /// <summary>
        /// 会员充值保存[提供给第三方CRP系统使用]
        /// </summary>
        /// <param name="members"></param>[会员充值保存]
        [OperationContract]
        string SaveConllection_thirds(List<TUMember> members);

        /// <summary>
        /// 会员转名/挂失[提供给第三方RESERVATION 159预订中心系统使用]
        /// </summary>
        /// <param name="member"></param>
        /// <param name="newcardno"></param>
        /// <param name="remark"></param>
        /// <param name="newpassword"></param>
        [OperationContract]
        string UpdateChangeMember_third(TUMember member, string newcardno,string remark,string newpassword);

        /// <summary>
        /// Takes a single THAccounts and returns a string result.
        /// </summary>
        [OperationContract]
        string SaveRefundHAccounts(THAccounts hAccounts);
        /// <summary>
        /// Same shape as SaveRefundHAccounts: one THAccounts in, a string out.
        /// </summary>
        [OperationContract]
        string SaveYjAccounts(THAccounts hAccounts);

        /// <summary>
        /// 自动扣房费
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        string SaveDjAccounts(THAccounts hAccounts);

        /// <summary>
        /// 迷你吧
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        [OperationContract]
        string SaveMinibarHAccounts(IList<THAccounts> hAccounts);

        /// <summary>
        /// 账务挂账
        /// </summary>
        /// <param name="hAccounts"></param>
        [OperationContract]
        string SaveGuaHAccounts(THAccounts hAccounts, THUnitAccount hUnitAccount, THAccounts hAccounts_paid);

        /// <summary>
        /// 充值-单位支付宝扫码充值后对接第3方系统【充值记录生成和挂账账款处理】
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        [OperationContract]
        string SaveGuaFAccounts_third(THUnitAccount hAccounts);

        /// <summary>
        /// 财务折扣和客房免单 
        /// </summary>
        /// <param name="hAccounts"></param>
        [OperationContract]
        string SaveRichHAccounts(THAccounts hAccounts, string flag, string info);

        /// <summary>
        /// 账务免单
        /// </summary>
        /// <param name="hAccounts"></param>
        [OperationContract]
        string SaveFreeHAccounts(THAccounts hAccounts);

        /// <summary>
        /// 账务冲账&rarr;其他方式
        /// </summary>
        /// <param name="hAccounts"></param>
        [OperationContract]
        string SaveOtherHAccounts(THAccounts hAccounts);

        /// <summary>
        /// 查询担保金
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        [OperationContract]
        float SelectGuaranteeMoney(THAccounts hAccounts);
        /// <summary>
        /// 去发票
        /// </summary>
        /// <param name="uOrderRela"></param>
        /// <param name="Order"></param>
        /// <param name="Room"></param>
        /// <param name="historyOrder"></param>
        /// <returns></returns>
        [OperationContract]
        string SaveGoInvoic(TUOrderRela uOrderRela, TUOrder Order, TRRoom Room,TUHistoryOrder historyOrder);

        /// <summary>
        /// 去发票
        /// </summary>
        /// <param name="uOrderRela"></param>
        /// <param name="Order"></param>
        /// <param name="Room"></param>
        /// <param name="historyOrder"></param>
        /// <returns></returns>
        [OperationContract]
        string SaveOut(TUOrderRela uOrderRela, TUOrder Order, TRRoom Room, TUHistoryOrder historyOrder);

        /// <summary>
        /// 外宾退房
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="rela_code"></param>
        /// <param name="historyOrder"></param>
        /// <param name="relatedOrderNo"></param>
        /// <returns></returns>
        [OperationContract]
       string SaveFCheckOut(List<THAccounts> hAccounts, string rela_code, TUHistoryOrder historyOrder, string relatedOrderNo);

        /// <summary>
        /// 临时退房
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <param name="flag"></param>
        /// <param name="uOrderRela"></param>
        /// <returns></returns>
        [OperationContract]
        string SaveTemporary(List<THAccounts> hAccounts, string flag, TUOrderRela uOrderRela);

        /// <summary>
        /// The account list and the order relation arrive together in one message.
        /// </summary>
        [OperationContract]
        string SaveInvoicing(List<THAccounts> hAccounts, TUOrderRela uOrderRela);

        /// <summary>
        /// 平账之后的单子再开账
        /// </summary>
        /// <param name="hAccounts"></param>
        /// <returns></returns>
        [OperationContract]
        string SaveInvoicingAddAccount(List<THAccounts> hAccounts);

        /// <summary>
        /// 回退团单结账账务
        /// </summary>
        /// <param name="orderRela"></param>
        /// <param name="order"></param>
        /// <param name="groupMark">原来的团队标记字段</param>
        [OperationContract]
        bool RoolBackCheckOut(string orderRela, TUOrder order, string groupMark);

        /// <summary>
        /// 撤销入账
        /// </summary>
        [OperationContract]
        string SaveUndoCharge(string orderNo);

        /// <summary>
        /// 信用住房入户消费结算
        /// </summary>
        /// <param name="tuOrder"></param>
        /// <param name="totalRoomFee">房费总计</param>
        /// <param name="otherFee">其他消费总计</param>
        /// <returns></returns>
        [OperationContract]
        string CreditCheckInSettle(TUOrder tuOrder, long totalRoomFee, long otherFee);

        /// <summary>
        /// 信用住房入户消费结算\撤销
        /// </summary>
        /// <param name="tid"></param>
        /// <param name="richReason"></param>
        /// <returns></returns>
        [OperationContract]
        string CreditCheckInSettleCancel(long tid, string richReason);


        /// <summary>
        /// Takes the account list and the order number together; SaveNoShowAliCreditOrder below
        /// takes only the order number.
        /// </summary>
        [OperationContract]
        string SaveNoShow(List<THAccounts> hAccounts, string orderNo);

        /// <summary>
        /// Only the order number is sent; no account rows travel with this call.
        /// </summary>
        [OperationContract]
        string SaveNoShowAliCreditOrder(string orderNo);

        /// <summary>
        /// 去哪儿客户结算
        /// </summary>
        /// <param name="uOrderRela"></param>
        /// <param name="Order"></param>
        /// <returns></returns>
        [OperationContract]
        string QunarCheckOut(TUOrderRela uOrderRela, TUOrder Order);

        /// <summary>
        /// 中辉订单闪住退房结算
        /// </summary>
        /// <param name="tuorders"></param>
        /// <param name="xftotalcout"></param>
        /// <returns></returns>
        [OperationContract]
        string ZhongHuiOrderFlashCheckOut(List<TUOrder> tuorders, float xftotalcout);

        /// <summary>
        /// 查询所有消费记录
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        Balance<Hashtable> SearchAllHAccountsList(THAccounts hAccounts);

        /// <summary>
        /// The four QueryAnalysis reports share the THAccounts filter and return List of Hashtable,
        /// but each is a separate operation.
        /// </summary>
        [OperationContract]
        List<Hashtable> QueryAnalysisByGuestRpt(THAccounts hAccounts);

        [OperationContract]
        List<Hashtable> QueryAnalysisByMemberRpt(THAccounts hAccounts);

        [OperationContract]
        List<Hashtable> QueryAnalysisByUnitRpt(THAccounts hAccounts);

        [OperationContract]
        List<Hashtable> QueryAnalysisByMediRpt(THAccounts hAccounts);


        /// <summary>
        /// 查询营业日报-现金流量明细表数据
        /// </summary>
        [OperationContract]
        IList<CashFlowDetails> SelectCashFlowDetails(ReportInPutPar rip);
        /// <summary>
        /// 前台结算明细表-提示自由挂账和团队挂账明细信息
        /// </summary>
        /// <param name="rip"></param>
        /// <returns></returns>
        [OperationContract]
        IList<CashFlowDetails> SelectFrontSettlementDetails(ReportInPutPar rip);


        /// <summary>
        /// The out value is sent back in the same reply as the page. C# requires it to be assigned
        /// on every path that returns normally.
        /// </summary>
        [OperationContract]
        Page<Hashtable> QueryHAccountsPageByGuest(THAccounts hAccounts, PageUtil pageUtil, out HotelGuestAccounts totalsaccounts);

        /// <summary>
        /// 查询营业日报-营业员业绩统计表数据
        /// </summary>
        [OperationContract]
        IList<SalesStaffPerformance> SelectSalesStaffPerformance(ReportInPutPar rip);


        /// <summary>
        /// 查询营业日报-单位账务汇总表数据
        /// </summary>
        [OperationContract]
        IList<UnitBillSummary> SelectUnitBillSummary(ReportInPutPar rip);

        //查询营业日报--媒体账务汇总表
        [OperationContract]
        IList<UnitBillSummary> SelectMediBillSummary(ReportInPutPar rip);

        /// <summary>
        /// 查询营业日报-单位（会员）账务统计表数据
        /// </summary>
        [OperationContract]
        IList<MemberConsumptionRankingDetails> SelectUnitDetail(ReportInPutPar rip);


        /// <summary>
        /// 查询营业日报-单位消费统计表数据
        /// </summary>
        [OperationContract]
        IList<UnitConsumeSummary> SelectUnitConsumeSummary(ReportInPutPar rip);


        /// <summary>
        /// 查询营业日报-媒体消费统计表数据
        /// </summary>
        [OperationContract]
        IList<UnitConsumeSummary> SelectMediConsumeSummary(ReportInPutPar rip);

        /// <summary>
        /// 查询营业日报-佣金报表
        /// </summary>
        [OperationContract]
        IList<CommChildReport> SelectCommChildReport(ReportInPutPar rip);

        //查询营业日报-会员结算查询表
        [OperationContract]
        IList<MemberSettlementMonthReport> SelectMemberSettlementMonthReport(ReportInPutPar rip);


        /// <summary>
        /// Returns typed RedHaccounts rows rather than Hashtable.
        /// </summary>
        [OperationContract]
        List<RedHaccounts> SelectRedHaccounts(THAccounts acc);
    }
}
