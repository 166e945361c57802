/*
 * Plain data holders for the reception account, order, invoice and business log screens, plus one
 * helper that fills in an account line's display name and its debit or credit column from its
 * business type code. The helper changes the Accounts object it is given in place and returns
 * nothing.
 */
using System;
using Common;
using Model.HotelModels;

namespace Reception.ViewModel
{
    /// <summary>
    /// 团队信息(账务处理界面显示)
    /// </summary>
    public class TeamInfo
    {
        public string TeamName { get; set; }
        public string MalePayType { get; set; }
        public string Customer { get; set; }
        public string CustomerSource { get; set; }
        public string Channel { get; set; }
        public string MaleCode { get; set; }
    }

    /// <summary>
    /// 订单查询: 入住标准
    /// </summary>
    public class OrderInquiryStandardType
    {
        public string StandardCode { get; set; }
        public string StandardName { get; set; }
    }

    /// <summary>
    /// 发票查询: 发票类型
    /// </summary>
    public class InvoiceTypeModel
    {
        public string InvoiceType { get; set; }
    }

    /// <summary>
    /// 营业日志一行
    /// </summary>
    public class BusinessLogModels
    {
        public DateTime? StarTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string Orderno { get; set; }
        public string UserName { get; set; }
        public DateTime? CreatDate { get; set; }
        public string Creater { get; set; }
        public string BusinessType { get; set; }
        public string BusinessDail { get; set; }
        public string RoomNo { get; set; }
    }

    /// <summary>
    /// 账务明细按业务类型补全显示信息
    /// </summary>
    public class OrderInfoProcess
    {
        /// <summary>
        /// 业务名称取自业务类型编码; 收入(YW-SR)记借方(消费), 结算(YW-JS)记贷方(收款)
        /// </summary>
        public void SetAccountsInfoByBusinessType(Accounts account)
        {
            // A null account or an empty type returns at once, so BusinessName, Debit and Credit
            // keep whatever values they already had.
            if (account == null || string.IsNullOrEmpty(account._business_type))
            {
                return;
            }
            account.BusinessName = Tools.doConvertBusinessTypeToText(account._business_type);
            // This is a prefix match: a code beginning with YW-SR and _money 100 ends with Debit
            // 100 and Credit null.
            if (account._business_type.StartsWith("YW-SR"))
            {
                account.Debit = account._money;
                account.Credit = null;
            }
            else if (account._business_type.StartsWith("YW-JS"))
            {
                account.Debit = null;
                account.Credit = account._money;
            }
        }
    }
}
