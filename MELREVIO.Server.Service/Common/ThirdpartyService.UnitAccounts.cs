/*
 * Handles five XML string operations that third parties call to query and update unit and
 * intermediary accounts and to register intermediary records. Each method loads its input into a
 * DataSet with external entity resolution switched off, then reads values from the first row of
 * the table named SUVERL. Most methods then check required fields, and the three write operations
 * also check the caller's source with IsThirdSource. Each method gets its service or business
 * object by name from SpringContextHolder and builds a Context/Msg reply by joining strings. Any
 * exception, from parsing through the service call, is caught and returned as a Msg with ID="ERR"
 * instead of being thrown, and the methods share no state.
 */
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Security;

using System.ServiceModel;
using MELREVIO.Server.Service.User;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Business.Hotel;
using System.Collections;
using MELREVIO.Server.Models.User;
using System.Collections.Generic;
using MELREVIO.Server.Business.User;
using MELREVIO.Server.Service.Hotel;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Service.Common
{
    /// <summary>
    /// 第三方对外服务类
    /// </summary>
    public partial class ThirdpartyService : BaseService, IThirdpartyService
    {


        #region 1.2.21.单位账户余额查询 

        /// <summary>
        /// 单位账户余额查询
        /// GetUnitAccount
        /// </summary>
        /// <param name="message">例：<!--单位账户余额查询参数-->
        ///<SUVERL>
        ///     <CustomType>1</CustomType>
        ///     <MediCode>HT25</MediCode>
        ///     <UnitName>上海</UnitName>
        ///     <TypeCode>24</TypeCode>
        ///</SUVERL>
        ///<!--CustomType 1：单位/2：中介-->
        /// </param>
        /// <returns>返回单位账户余额查询<?xml version="1.0" encoding="UTF-8"?>
        ///<Context>
        ///     <Msg ID="OK">成功</Msg>
        ///     <Body>
        ///         <SUVERL>
        ///             <medi_code>HT25</medi_code>
        ///             <medi_name>上海</medi_name>
        ///             <custom_type>1</custom_type>
        ///             <archives_no>A0061552</archives_no>
        ///             <name>上海</name>
        ///             <medi_attach_amount>500000</medi_attach_amount>
        ///             <arch_mode>0</arch_mode>
        ///             <ratio>0.1000</ratio>
        ///             <unit_attach_amount>50000</unit_attach_amount>
        ///             <yskxj>0.00</yskxj>
        ///             <yskyhk>-20250.00</yskyhk>
        ///             <yskzp>0.00</yskzp>
        ///             <jsysk>-20250.00</jsysk>
        ///             <zjgz>5.00</zjgz>
        ///             <dwgz>495.00</dwgz>
        ///             <xj>0.00</xj>
        ///             <yhk>-20250.00</yhk>
        ///             <zp>0.00</zp>
        ///             <md>0.00</md>
        ///             <zjfy>0.00</zjfy>
        ///             <dwwjsze>0.00</dwwjsze>
        ///             <wjsze>0.00</wjsze>
        ///         </SUVERL>
        ///     </Body>
        ///</Context>/返回单位账户余额查询></returns>
        /// 0.05、更新时间:2015-09-18 16:05:00 原方法名:U3_GetUnitAccountBalance 
        public string GetUnitAccount(string message)
        {
            // Both paths overwrite this value: the success path builds the full reply, and the
            // catch block replaces whatever part of the reply was built so far.
            string result = "";
            try
            {
                DataSet dataSet = new DataSet();
                StringReader stream = new StringReader(message);
                XmlTextReader reader = new XmlTextReader(stream);
                // Setting XmlResolver to null stops the reader from fetching external DTDs or
                // entities named in the caller's XML. Every method in this class does this before
                // calling ReadXml.
                reader.XmlResolver = null;
                // ReadXml infers the schema. A SUVERL element whose children are simple elements
                // becomes a table named SUVERL with one column per child. If SUVERL is missing,
                // Tables["SUVERL"] is null and the next line throws; the catch block turns that
                // into an ERR reply.
                dataSet.ReadXml(reader);

                // Only Rows[0] is read, so any extra SUVERL elements are ignored. If one of these
                // four elements is absent, its column does not exist, the indexer throws, and the
                // caller gets an ERR reply carrying that message. None of the four values is
                // checked for emptiness here.
                string custom_type = dataSet.Tables["SUVERL"].Rows[0]["CustomType"].ToString();
                string mediCode = dataSet.Tables["SUVERL"].Rows[0]["MediCode"].ToString();
                string unitName = dataSet.Tables["SUVERL"].Rows[0]["UnitName"].ToString();
                string typeCode = dataSet.Tables["SUVERL"].Rows[0]["TypeCode"].ToString();

                // The service is looked up by the name "UserService". The same lookup is used
                // again when SetMediPotolCol saves records.
                IUnitMediService service = SpringContextHolder<IUnitMediService>.GetObject("UserService");
                // short.Parse throws on an empty or non-numeric CustomType, and also on a value
                // outside -32768..32767 such as 40000. In each case the catch block returns ERR
                // before any query runs.
                var list = service.QueryUMedi(new TUMedi { CustomType = (short)short.Parse(custom_type), MediCode = mediCode, UnitName = unitName, TypeCode = typeCode });

                // The reply is only started after the query returns. An empty list still gives a
                // valid OK reply with an empty Body.
                result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                result += "<Msg ID=\"OK\">成功</Msg>";
                result += "<Body>";
                // Each item is cast to Hashtable. An item of any other type throws
                // InvalidCastException, which ends as an ERR reply. A key missing from the
                // Hashtable reads as null and is written as an empty element.
                foreach (Hashtable t in list)
                {
                    result += "<SUVERL>";
                    // The text fields pass through SecurityElement.Escape, which replaces <, >, &,
                    // " and ' with entities. Convert.ToString turns null into an empty string
                    // first, so a null name still gives <medi_code></medi_code>.
                    result += "<medi_code>" + SecurityElement.Escape(Convert.ToString(t["medi_code"])) + "</medi_code>";
                    result += "<medi_name>" + SecurityElement.Escape(Convert.ToString(t["medi_name"])) + "</medi_name>";
                    result += "<custom_type>" + SecurityElement.Escape(Convert.ToString(t["custom_type"])) + "</custom_type>";
                    result += "<archives_no>" + SecurityElement.Escape(Convert.ToString(t["archives_no"])) + "</archives_no>";
                    result += "<name>" + SecurityElement.Escape(Convert.ToString(t["name"])) + "</name>";
                    // Amount, mode and ratio values are added without escaping. String
                    // concatenation calls each object's ToString, so decimals appear as the stored
                    // value formats them under the current culture, for example 0.1000 or
                    // -20250.00.
                    result += "<medi_attach_amount>" + t["medi_attach_amount"] + "</medi_attach_amount>";
                    result += "<arch_mode>" + t["arch_mode"] + "</arch_mode>";
                    result += "<ratio>" + t["ratio"] + "</ratio>";
                    result += "<unit_attach_amount>" + t["unit_attach_amount"] + "</unit_attach_amount>";
                    result += "<yskxj>" + t["yskxj"] + "</yskxj>";
                    result += "<yskyhk>" + t["yskyhk"] + "</yskyhk>";
                    result += "<yskzp>" + t["yskzp"] + "</yskzp>";
                    result += "<jsysk>" + t["jsysk"] + "</jsysk>";

                    result += "<zjgz>" + t["zjgz"] + "</zjgz>";
                    // The space before the closing bracket in an end tag is allowed in XML, so
                    // "</dwgz >" still closes dwgz. The leading spaces become whitespace text
                    // between elements.
                    result += " <dwgz>" + t["dwgz"] + "</dwgz > ";
                    result += "<xj>" + t["xj"] + "</xj >";
                    result += "<yhk>" + t["yhk"] + "</yhk >";
                    result += " <zp>" + t["zp"] + "</zp > ";

                    result += "<md>" + t["md"] + "</md > ";
                    result += "<zjfy>" + t["zjfy"] + "</zjfy >";
                    result += " <dwwjsze>" + t["dwwjsze"] + "</dwwjsze > ";
                    result += "<wjsze>" + t["wjsze"] + "</wjsze >";
                    result += "</SUVERL>";
                }
                result += "</Body></Context>"; 
            }
            catch (Exception exception)
            {
                // This discards any partial Body built before the exception. The reply has only a
                // Msg whose text is the fixed failure prefix followed by the exception message.
                result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                result += "<Msg ID=\"ERR\">失败" + exception.Message + "</Msg>";
                result += "</Context>";
            }
            return result;
        }
        #endregion

        #region 1.2.24.单位集消费 
        /// <summary>
        /// 单位集消费
        /// SetUnitCollection
        /// </summary>
        /// <param name="message">**例**
        ///<!--第三方客户集消费-->
        ///<UNICOMRL>
        ///    <SUVERL>
        ///        <business_type>1</business_type>
        ///        <business_detail>第三方挂账</business_detail>
        ///        <money>100.2</money>
        ///        <custom_acc>HTTEST</custom_acc>
        ///        <Source>HKN1</Source>
        ///        <hotel_code>000</hotel_code>
        ///        <custom_type>1</custom_type>        
        ///    </SUVERL>
        ///</UNICOMRL><!--custom_type参数（1：单位，2：中介）-->
        ///</param>
        ///<returns> <?xml version="1.0" encoding="UTF-8"?>
        ///<Context>
        ///     <Msg ID="ERR">失败该第三方未授权请咨询授权</Msg>
        ///</Context></returns>
        public string SetUnitCollection(string message)
        {
            // There is no shared result variable here. Each branch builds and returns its own
            // reply, and the catch block does the same.
            try
            {
                DataSet dataSet = new DataSet();
                StringReader stream = new StringReader(message);
                XmlTextReader reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                dataSet.ReadXml(reader);
                // All seven elements must be present as columns, or the indexer throws before any
                // check below runs. So a missing element gives a column error, while an empty
                // element gives the matching required-field message.
                string businessType = dataSet.Tables["SUVERL"].Rows[0]["business_type"].ToString();//业务类型（1：挂账）
                string businessDetail = dataSet.Tables["SUVERL"].Rows[0]["business_detail"].ToString();//业务详情
                string money = dataSet.Tables["SUVERL"].Rows[0]["money"].ToString();//金额
                string creater = dataSet.Tables["SUVERL"].Rows[0]["Source"].ToString();//操作来源
                string customAcc = dataSet.Tables["SUVERL"].Rows[0]["custom_acc"].ToString();//客户账号信息
                string hotelCode = dataSet.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();//宾馆代码
                string customType = dataSet.Tables["SUVERL"].Rows[0]["custom_type"].ToString();//客户类型
                // The source is checked first and must pass IsThirdSource before any other field
                // is examined. An unauthorised caller gets the authorisation message even when
                // business_type or money is also empty.
                if (string.IsNullOrEmpty(creater))//为空则提示
                {
                    throw new Exception("来源不能为空:必填！");
                }
                if (!IsThirdSource(creater))
                {
                    throw new Exception("该第三方未授权请咨询授权");
                }
                // hotel_code and business_detail are not checked, so either may reach the service
                // as an empty string.
                if (string.IsNullOrEmpty(businessType))
                {
                    throw new Exception("业务类型不能尅空:必填！");
                }
                if (string.IsNullOrEmpty(money))
                {
                    throw new Exception("金额不能为空:必填！");
                }
                if (string.IsNullOrEmpty(customAcc))
                {
                    throw new Exception("客户账号不能为空:必填！");
                }
                if (string.IsNullOrEmpty(customType))
                {
                    throw new Exception("客户类型不能为空:必填！");
                }
                // The account service is looked up by the name "HotelService". SetUnitAccount
                // resolves the same name.
                IHUnitAccountService service = SpringContextHolder<IHUnitAccountService>.GetObject("HotelService");
                // float.Parse throws on text such as "abc" and short.Parse throws on a non-numeric
                // custom_type, and both end as ERR. Creater receives the raw source code, while
                // Source receives what GetThirdChinese returns for that same code.
                String result = service.UpdateorAddHUnitAccount(new THUnitAccount
                {
                    BusinessType = businessType, BusinessDetail = businessDetail,
                    Money = (float)float.Parse(money),
                    Creater = creater,
                    CustomAcc = customAcc,
                    HotelCode = hotelCode,
                    CustomType = short.Parse(customType),
                    Source = GetThirdChinese(creater),
                });
                // Success here means the service string starts with Constants.SUCCESS, and the
                // whole service string is appended after the OK text. SetUnitAccount and
                // SetMediPotolCol instead require an exact match. A null return would throw at
                // StartsWith and become an ERR reply.
                if (result.StartsWith(Constants.SUCCESS))
                {
                    string returnValue = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                    returnValue += "<Msg ID=\"OK\">成功" + result + "</Msg>";
                    returnValue += "</Context>";
                    return returnValue;
                }
                else
                {
                    // Any other service text is sent back unchanged as the failure reason after
                    // the fixed prefix.
                    string returnValue = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                    returnValue += "<Msg ID=\"ERR\">失败" + result + "</Msg>";
                    returnValue += "</Context>";
                    return returnValue;
                }

            }
            catch (Exception exception)
            {
                string result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                result += "<Msg ID=\"ERR\">失败" + exception.Message + "</Msg>";
                result += "</Context>";
                return result;
            }
        }
        #endregion

        #region 1.2.26.第三方结账 
        /// <summary>
        /// 第三方结账
        /// SetUnitAccount
        /// </summary>
        /// <param name="dcmessage">标签参照“1.2.7.1 计算得到R账务数据”，
        /// 入参集合标签“UNICOMRL”，参数标签参照“1.2.8.1 余额消费接口_入参_入账集合”
        ///<?xml version="1.0" encoding="UTF-8"?>
        ///<Context>
        ///    <Head Ver="1.0">    
        ///        <TradeType>M</TradeType>    
        ///        <TransID>ssss</TransID>    
        ///        <MerchantID>HT102</MerchantID>    
        ///        <TerminalID>85885</TerminalID>    
        ///        <BatchNo>XX</BatchNo>    
        ///        <VeriCode>XX</VeriCode>    
        ///        <Sign>XX</Sign>    
        ///        <ErrorID/>    
        ///        <ErrorContext/>    
        ///    </Head>  
        ///    <UNICOMRL> 
        ///    <SUVERL>
        ///        <hotel_code>HT102</hotel_code>
        ///        <custom_acc>HTdzzh_11</custom_acc>
        ///        <custom_type>1</custom_type>
        ///        <card_no>123123</card_no>
        ///        <businesstype>4</businesstype>
        ///        <business_detail>签名账单RFKDZDD4202209190045249773PM</business_detail>
        ///        <order_no>RFKDZDD4202209190045249773PM</order_no>
        ///        <third>签名测试</third>
        ///        <time>2009-09-21</time>
        ///        <Source>ID0</Source>
        ///        <money>1</money>
        ///        <u_remark>单位结账-签名账单RFKDZDD4202209190045249773PM</u_remark>
        ///        <red>0</red>
        ///        <rich_id>143475</rich_id>
        ///        <voucher_no>RFKDZDD4202209190045249773PM</voucher_no>
        ///       <is_setlle>0</is_setlle>
        ///       <settle_time>1970-01-01</settle_time>
        ///    </SUVERL>
        ///</UNICOMRL>
        ///<!--custom_type参数说明1：单位，2：中介-->       
        /// </param> 
        /// <param name="jsmessage">“PU006 单位账务数据录入_入参_挂账主信息”（详见文档）</param>
        /// <returns>结果参照“1.2.10.1公共返回参数-返回字段列表_设置挂账类业务”，
        /// 返回标签“Msg”，参数标签与接口“1.2.8.1 余额消费接口_入参_入账集合”一致
        /// 成功：
        ///<?xml version="1.0" encoding="UTF-8"?>
        ///<Context>
        ///    <Msg ID="OK">成功</Msg>
        ///</Context>
        ///失败：
        ///<?xml version="1.0" encoding="UTF-8"?>
        ///<Context>
        ///    <Msg ID="ERR">失败账单已经结算</Msg>
        ///</Context>
        ///</returns>
        public string SetUnitAccount(string dcmessage, string jsmessage)
        {
            // Both messages are fully parsed and turned into entities before the service is
            // called. A parse error in either message returns ERR without touching any account.
            try
            {
                // dataSet holds dcmessage. It is disposed when the using block ends, after the
                // reply string has been built.
                using (DataSet dataSet = new DataSet())//R账务数据
                {
                    // This list holds the single entity built from jsmessage. It becomes the
                    // second argument to AccountsClear_Third.
                    List<THUnitAccount> list = new List<THUnitAccount>();
                    StringReader stream = new StringReader(dcmessage);
                    XmlTextReader reader = new XmlTextReader(stream);
                    reader.XmlResolver = null;
                    dataSet.ReadXml(reader);

                    using (DataSet dataSet2 = new DataSet())
                    {
                        // The stream and reader variables are reused for the second message.
                        // jsmessage is read into dataSet2 and parsed before dcmessage is
                        // validated, so a bad jsmessage fails first.
                        stream = new StringReader(jsmessage);
                        reader = new XmlTextReader(stream);
                        reader.XmlResolver = null;
                        dataSet2.ReadXml(reader);
                        // jsmessage must supply all seventeen elements read here, including
                        // businesstype without an underscore (SetUnitCollection reads
                        // business_type). No emptiness or authorisation check is applied to this
                        // message.
                        string hotel_code = dataSet2.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();//宾馆代码
                        string custom_acc = dataSet2.Tables["SUVERL"].Rows[0]["custom_acc"].ToString();//客户账号信息
                        string custom_type = dataSet2.Tables["SUVERL"].Rows[0]["custom_type"].ToString();//客户类型（1单位，2中介）
                        string card_no = dataSet2.Tables["SUVERL"].Rows[0]["card_no"].ToString();//会员卡号
                        string businesstype = dataSet2.Tables["SUVERL"].Rows[0]["businesstype"].ToString();//转入方式
                        string business_detail = dataSet2.Tables["SUVERL"].Rows[0]["business_detail"].ToString();
                        string order_no = dataSet2.Tables["SUVERL"].Rows[0]["order_no"].ToString();//结账账单号
                        string third = dataSet2.Tables["SUVERL"].Rows[0]["third"].ToString();//授权人
                        string time = dataSet2.Tables["SUVERL"].Rows[0]["time"].ToString();//时间
                        string source = dataSet2.Tables["SUVERL"].Rows[0]["Source"].ToString();//主机编号
                        string money = dataSet2.Tables["SUVERL"].Rows[0]["money"].ToString();//转入金额
                        string u_remark = dataSet2.Tables["SUVERL"].Rows[0]["u_remark"].ToString();//备注
                        string red = dataSet2.Tables["SUVERL"].Rows[0]["red"].ToString();
                        string rich_id = dataSet2.Tables["SUVERL"].Rows[0]["rich_id"].ToString();
                        string voucher_no = dataSet2.Tables["SUVERL"].Rows[0]["voucher_no"].ToString();//结账账单号
                        string is_setlle = dataSet2.Tables["SUVERL"].Rows[0]["is_setlle"].ToString();// 1: 已经结算，0：未结算
                        string settle_time = dataSet2.Tables["SUVERL"].Rows[0]["settle_time"].ToString();

                        THUnitAccount entityUnitAccount = new THUnitAccount();
                        entityUnitAccount.HotelCode = hotel_code;
                        entityUnitAccount.CardNo = card_no;
                        entityUnitAccount.CustomAcc = custom_acc;
                        // Although no check runs on this message, custom_type, time, money, red,
                        // rich_id, is_setlle and settle_time are all parsed. An empty or malformed
                        // value in any of them throws and gives an ERR reply, so they are required
                        // in practice.
                        entityUnitAccount.CustomType = short.Parse(custom_type);
                        entityUnitAccount.BusinessType = businesstype;
                        entityUnitAccount.BusinessDetail = business_detail;
                        entityUnitAccount.OrderNo = order_no;
                        entityUnitAccount.Third = third;
                        // DateTime.Parse accepts ISO dates such as 2009-09-21 in any culture.
                        // Other layouts depend on the server's current culture.
                        entityUnitAccount.Time = DateTime.Parse(time);
                        entityUnitAccount.Creater = source;
                        entityUnitAccount.Money = (float)float.Parse(money);
                        entityUnitAccount.Remark = u_remark;
                        entityUnitAccount.Red = short.Parse(red);
                        // rich_id is parsed as a 64-bit integer, so values beyond int range, such
                        // as 5000000000, are accepted.
                        entityUnitAccount.RichId = (long)Int64.Parse(rich_id);
                        entityUnitAccount.VoucherNo = voucher_no;
                        entityUnitAccount.IsSettle = short.Parse(is_setlle);
                        entityUnitAccount.SettleTime = DateTime.Parse(settle_time);
                        // In this method both Creater and Source take the raw source text.
                        // SetUnitCollection instead maps Source through GetThirdChinese.
                        entityUnitAccount.Source = source;
                        list.Add(entityUnitAccount);

                    }
                    // The same seventeen elements are read from dcmessage. All validation in this
                    // method applies only to these values.
                    string hotel_code2 = dataSet.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();//宾馆代码
                    string custom_acc2 = dataSet.Tables["SUVERL"].Rows[0]["custom_acc"].ToString();//客户账号信息
                    string custom_type2 = dataSet.Tables["SUVERL"].Rows[0]["custom_type"].ToString();//客户类型（1单位，2中介）
                    string card_no2 = dataSet.Tables["SUVERL"].Rows[0]["card_no"].ToString();//会员卡号
                    string businesstype2 = dataSet.Tables["SUVERL"].Rows[0]["businesstype"].ToString();//转入方式
                    string business_detail2 = dataSet.Tables["SUVERL"].Rows[0]["business_detail"].ToString();
                    string order_no2 = dataSet.Tables["SUVERL"].Rows[0]["order_no"].ToString();//结账账单号
                    string third2 = dataSet.Tables["SUVERL"].Rows[0]["third"].ToString();//授权人
                    string time2 = dataSet.Tables["SUVERL"].Rows[0]["time"].ToString();//时间
                    string source2 = dataSet.Tables["SUVERL"].Rows[0]["Source"].ToString();//主机编号
                    string money2 = dataSet.Tables["SUVERL"].Rows[0]["money"].ToString();//转入金额
                    string u_remark2 = dataSet.Tables["SUVERL"].Rows[0]["u_remark"].ToString();//备注
                    string red2 = dataSet.Tables["SUVERL"].Rows[0]["red"].ToString();
                    string rich_id2 = dataSet.Tables["SUVERL"].Rows[0]["rich_id"].ToString();
                    string voucher_no2 = dataSet.Tables["SUVERL"].Rows[0]["voucher_no"].ToString();//结账账单号
                    string is_setlle2 = dataSet.Tables["SUVERL"].Rows[0]["is_setlle"].ToString();// 1: 已经结算，0：未结算
                    string settle_time2 = dataSet.Tables["SUVERL"].Rows[0]["settle_time"].ToString();

                    // Eight emptiness checks run in order, and the first empty field decides the
                    // message. The source is checked last and only then tested with IsThirdSource.
                    // card_no, third, u_remark, voucher_no, red, rich_id, is_setlle and
                    // settle_time are not checked for emptiness, though the parses below still
                    // reject empty numeric and date values.
                    if (string.IsNullOrEmpty(hotel_code2))//为空则提示
                    {
                        throw new Exception("酒店代码不能为空:必填！");
                    }
                    if (string.IsNullOrEmpty(custom_acc2))
                    {
                        throw new Exception("客户账号不能为空:必填！");
                    }
                    if (string.IsNullOrEmpty(custom_type2))
                    {
                        throw new Exception("客户类型不能为空:必填！");
                    }
                    if (string.IsNullOrEmpty(businesstype2))
                    {
                        throw new Exception("业务类型不能为空:必填！");
                    }
                    if (string.IsNullOrEmpty(business_detail2))
                    {
                        throw new Exception("业务详情不能为空:必填！");
                    }
                    if (string.IsNullOrEmpty(order_no2))
                    {
                        throw new Exception("订单号不能为空:必填！");
                    }
                    if (string.IsNullOrEmpty(money2))
                    {
                        throw new Exception("金额不能为空:必填！");
                    }

                    if (string.IsNullOrEmpty(source2))
                    {
                        throw new Exception("客户来源不能为空:必填！");
                    }
                    if (!IsThirdSource(source2))
                    {
                        throw new Exception("该第三方没有授权请咨询授权");
                    }

                    //更新单位账户

                    THUnitAccount unitAccount = new THUnitAccount();
                    // This entity is built from dcmessage in the same field order as the jsmessage
                    // entity, so the two records differ only in their source message.
                    unitAccount.HotelCode = hotel_code2;
                    unitAccount.CardNo = card_no2;
                    unitAccount.CustomAcc = custom_acc2;
                    unitAccount.CustomType = short.Parse(custom_type2);
                    unitAccount.BusinessType = businesstype2;
                    unitAccount.BusinessDetail = business_detail2;
                    unitAccount.OrderNo = order_no2;
                    unitAccount.Third = third2;
                    unitAccount.Time = DateTime.Parse(time2);
                    unitAccount.Creater = source2;
                    unitAccount.Money = (float)float.Parse(money2);
                    unitAccount.Remark = u_remark2;
                    unitAccount.Red = short.Parse(red2);
                    unitAccount.RichId = (long)Int64.Parse(rich_id2);
                    unitAccount.VoucherNo = voucher_no2;
                    unitAccount.Source = source2;
                    unitAccount.IsSettle = short.Parse(is_setlle2);
                    unitAccount.SettleTime = DateTime.Parse(settle_time2);

                    // list2 holds the single dcmessage entity and is passed first to
                    // AccountsClear_Third. Swapping the two lists would swap the roles of the two
                    // messages.
                    List<THUnitAccount> list2 = new List<THUnitAccount>();
                    list2.Add(unitAccount);


                    IHUnitAccountService service = SpringContextHolder<IHUnitAccountService>.GetObject("HotelService");
                    // The service receives both lists in one call. This method does not itself
                    // decide which record is updated or how the settlement flag is applied.
                    String result = service.AccountsClear_Third(list2, list);
                    // Only an exact match with Constants.SUCCESS counts as success, and the OK
                    // reply does not echo the service text. Any other string, including one that
                    // only starts with the constant, is returned as the failure reason.
                    if (Constants.SUCCESS.Equals(result))
                    {
                        string result2 = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                        result2 += "<Msg ID=\"OK\">成功</Msg>";
                        result2 += "</Context>";
                        return result2;
                    }
                    else
                    {
                        string result2 = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                        result2 += "<Msg ID=\"ERR\">失败" + result + "</Msg>";
                        result2 += "</Context>";
                        return result2;
                    }
                }
            }
            catch (Exception exception)
            {
                // Parse, format and validation exceptions all come back here as ERR with the
                // exception message.
                string result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                result = result + "<Msg ID=\"ERR\">失败" + exception.Message + "</Msg>";
                result += "</Context>";
                return result;
            }
        }
        #endregion


        #region P1.单位协议单位数据查询（第三方查询）

        /// <summary>
        /// 单位协议单位数据查询（第三方查询）//主机前端
        /// GetUnitPotoCol  
        /// </summary>
        /// <param name="message">入参集合：<!--单位协议单位基本信息查询-->
        ///<SUVERL>
        ///<hotel_code>HT25</hotel_code>
        ///<name/> 
        ///<mode>1</mode>
        ///<!--查询：不传或者都传参数人数较多查询查询程序运行很久-->
        ///<!--mode:1:精确地查询，不传为模糊查询-->
        ///</SUVERL></param>//主机前端
        /// <returns>返回集合：<?xml version="1.0" encoding="UTF-8"?>
        ///<Context>
        ///     <Msg ID="OK">成功</Msg>
        ///     <Body>
        ///         <SUVERL>
        ///             <hotel_code>HT25</hotel_code>
        ///             <archives_no>A0010949</archives_no>
        ///             <name />
        ///             <link_man>aaa</link_man>
        ///             <mobile />
        ///             <tel />
        ///             <fax>3333</fax>
        ///             <email>1111</email>
        ///             <addr>1111</addr>
        ///             <attach_amount>20</attach_amount>
        ///             <balance>-4.00</balance>
        ///             <contract_no>666</contract_no>
        ///             <contract_begin>2015-09-15T17:09:36</contract_begin>
        ///             <contract_end>2016-09-15T17:09:36</contract_end>
        ///             <user_id>3</user_id>
        ///             <creater>HT25</creater>
        ///             <create_time>2015-09-15T17:09:36</create_time>
        ///             <source>HT25_ID0</source>
        ///         </SUVERL>
        ///     </Body>
        ///</Context>返回集合</returns>
        /// 0.01、更新时间:2015-09-17 16:53:00	原方法名:U3_QueryUnitInfo
        public string GetUnitPotoCol(string message)
        {
            string result = "";
            try
            {
                // The using block disposes the DataSet once the reply is built or the exception
                // has been turned into an ERR reply.
                using (DataSet dataSet = new DataSet())
                {
                    StringReader stream = new StringReader(message);
                    XmlTextReader reader = new XmlTextReader(stream);
                    reader.XmlResolver = null;
                    // hotel_code, name and mode must each exist as elements. ToString gives an
                    // empty string for an empty element such as <name/>, whether the stored value
                    // is empty text or DBNull.
                    dataSet.ReadXml(reader);

                    //宾馆代码
                    string hotelCode = dataSet.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                    //姓名
                    string name = dataSet.Tables["SUVERL"].Rows[0]["name"].ToString();
                    //模式
                    string mode = dataSet.Tables["SUVERL"].Rows[0]["mode"].ToString();

                    // Only the hotel code is required. An empty name and an empty mode are both
                    // passed on to the search.
                    if (string.IsNullOrEmpty(hotelCode))//为空则提示
                    {
                        throw new Exception("宾馆代码不能为空:必填!");
                    }
                    // The business object is looked up by the name "UProtocolUnitBusiness", not
                    // through a service interface.
                    IUProtocolUnitBusiness service = SpringContextHolder<IUProtocolUnitBusiness>.GetObject("UProtocolUnitBusiness");
                    List<TUProtocolUnit> list = new List<TUProtocolUnit>();
                    // Only the exact string "1" puts the text into Name. Any other mode, including
                    // an empty one or "1" with spaces around it, puts the same text into Spells.
                    // Both branches filter on IsDisable = 0.
                    if (mode == "1")
                    {
                        list = service.SearchUProtocolUnit_third(new TUProtocolUnit { HotelCode = hotelCode, Name = name, IsDisable = 0 });
                    }
                    else
                    {
                        list = service.SearchUProtocolUnit_third(new TUProtocolUnit { HotelCode = hotelCode, Spells = name, IsDisable = 0 });
                    }
                    result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                    result += "<Msg ID=\"OK\">成功</Msg>";
                    result += "<Body>";
                    // A null list from the search would throw here and be returned as ERR. An
                    // empty list gives an OK reply with an empty Body.
                    foreach (TUProtocolUnit model in list)
                    {
                        result += "<SUVERL>";
                        result += "<hotel_code>" + SecurityElement.Escape(Convert.ToString(model.HotelCode)) + "</hotel_code>";
                        result += "<archives_no>" + SecurityElement.Escape(Convert.ToString(model.ArchivesNo)) + "</archives_no>";
                        result += "<name>" + SecurityElement.Escape(Convert.ToString(model.Name)) + "</name>";
                        // The leading space is whitespace between elements and does not change
                        // link_man's value.
                        result += " <link_man>" + SecurityElement.Escape(Convert.ToString(model.Linkman)) + "</link_man>";
                        result += "<mobile>" + SecurityElement.Escape(Convert.ToString(model.Mobile)) + "</mobile>";
                        result += "<tel>" + SecurityElement.Escape(Convert.ToString(model.Tel)) + "</tel>";
                        result += "<fax>" + SecurityElement.Escape(Convert.ToString(model.Fax)) + "</fax>";
                        result += "<email>" + SecurityElement.Escape(Convert.ToString(model.Email)) + "</email>";
                        result += "<addr>" + SecurityElement.Escape(Convert.ToString(model.Addr)) + "</addr>";
                        // Amounts, balance, contract dates, user id and creation time are added
                        // without escaping. DateTime values use ToString with the current
                        // culture's format, and a null nullable value gives an empty element.
                        result += "<attach_amount>" + model.AttachAmount + "</attach_amount>";
                        result += "<balance>" + model.Balance + "</balance>";
                        result += "<contract_no>" + SecurityElement.Escape(Convert.ToString(model.ContractNo)) + "</contract_no>";
                        result += "<contract_begin>" + model.ContractBegin + "</contract_begin>";
                        result += "<contract_end>" + model.ContractEnd + "</contract_end>";
                        result += "<user_id>" + model.UserId + "</user_id>";
                        result += "<creater>" + SecurityElement.Escape(Convert.ToString(model.Creater)) + "</creater>";
                        result += "<create_time>" + model.CreateTime + "</create_time>";
                        result += "<source>" + SecurityElement.Escape(Convert.ToString(model.Source)) + "</source>";
                        result += "</SUVERL>";
                    }
                    result += "</Body></Context>";
                }
            }
            catch (Exception ex)
            {
                // Unlike the write methods, the query error replies put a colon after the failure
                // prefix.
                result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
                result += "<Context>";
                result = result + "<Msg ID=\"ERR\">失败:" + ex.Message + "</Msg>";
                result += "</Context>";
            }
            return result;
        }
        #endregion


        #region P2.单位协议个人数据查询（第三方查询）

        /// <summary>
        /// 单位协议个人数据查询（第三方查询）
        /// GetMediPotoCol 
        /// </summary>
        /// <param name="message">入参集合：<!--单位协议个人数据查询-->
        ///<SUVERL>
        ///<hotel_code>HT25</hotel_code>
        ///<name /> 
        ///</SUVERL></param>
        /// <returns>返回集合:<?xml version="1.0" encoding="UTF-8"?>
        ///<Context>
        ///     <Msg ID="OK">成功</Msg>
        ///     <Body>
        ///         <SUVERL>
        ///             <hotel_code>HT25</hotel_code>
        ///             <medi_code>MEDI1372153228542</medi_code>
        ///             <medi_name>中介</medi_name>
        ///             <fax />
        ///             <link_man>硕大</link_man>
        ///             <mobile />
        ///             <tel />
        ///             <email />
        ///             <attach_amount>30000</attach_amount>
        ///             <balance>4390.47</balance>
        ///             <contract_no>HTHT147</contract_no>
        ///             <contract_begin>2013-09-23 17:57:51.000</contract_begin>
        ///             <contract_end>2014-09-23 17:57:51.000</contract_end>
        ///             <user_id>3</user_id>
        ///             <creater>HT</creater>
        ///             <create_time>2013-09-23 00:00:00.000</create_time>
        ///             <source>ID0</source>
        ///         </SUVERL>
        ///    </Body>
        /// </Context></returns>
        /// 0.01、更新时间:2015-09-25 09:39:00
        public string GetMediPotoCol(string message)
        {
            string result = "";
            try
            {
                // This follows the same parse, single-row read, query and join pattern as
                // GetUnitPotoCol, but without a mode switch.
                using (DataSet dataSet = new DataSet())
                {
                    StringReader stream = new StringReader(message);
                    XmlTextReader reader = new XmlTextReader(stream);
                    reader.XmlResolver = null;
                    dataSet.ReadXml(reader);
                    //宾馆代码
                    string hotelCode = dataSet.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                    //姓名
                    string name = dataSet.Tables["SUVERL"].Rows[0]["name"].ToString();

                    // hotel_code is the only required field. An empty name is passed through as
                    // MediName.
                    if (string.IsNullOrEmpty(hotelCode))//为空则提示
                    {
                        throw new Exception("宾馆代码不能为空:必填！");
                    }

                    // The object is looked up by the name "UMediBusiness". The search always adds
                    // IsDisable = 0, so only records with that value can be returned.
                    IUMediBusiness service = SpringContextHolder<IUMediBusiness>.GetObject("UMediBusiness");
                    List<TUMedi> list = service.SearchUMedi(new TUMedi { HotelCode = hotelCode, MediName = name, IsDisable = 0 });

                    result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                    result += "<Msg ID=\"OK\">成功</Msg>";
                    result += "<Body>";
                    // The fields are written in the order hotel, code, name, fax, then contact
                    // fields. Text values are escaped, while amounts, dates and user id are
                    // written as ToString output.
                    foreach (TUMedi model in list)
                    {
                        result += "<SUVERL>";
                        result += "<hotel_code>" + SecurityElement.Escape(Convert.ToString(model.HotelCode)) + "</hotel_code>";
                        result += "<medi_code>" + SecurityElement.Escape(Convert.ToString(model.MediCode)) + "</medi_code>";
                        result += "<medi_name>" + SecurityElement.Escape(Convert.ToString(model.MediName)) + "</medi_name>";                       
                        result += "<fax>" + SecurityElement.Escape(Convert.ToString(model.Fax)) + "</fax>";
                        result += "<link_man>" + SecurityElement.Escape(Convert.ToString(model.LinkMan)) + "</link_man>";
                        result += "<mobile>" + SecurityElement.Escape(Convert.ToString(model.Mobile)) + "</mobile>";
                        result += "<tel>" + SecurityElement.Escape(Convert.ToString(model.Tel)) + "</tel>";
                        result += "<email>" + SecurityElement.Escape(Convert.ToString(model.Email)) + "</email>";
                        result += "<attach_amount>" + model.AttachAmount + "</attach_amount>";
                        result += "<balance>" + model.Balance + "</balance>";
                        result += "<contract_no>" + SecurityElement.Escape(Convert.ToString(model.ContractNo)) + "</contract_no>";
                        result += "<contract_begin>" + model.ContractBegin + "</contract_begin>";
                        result += "<contract_end>" + model.ContractEnd + "</contract_end>";
                        result += "<user_id>" + model.UserId + "</user_id>";
                        result += "<creater>" + SecurityElement.Escape(Convert.ToString(model.Creater)) + "</creater>";
                        result += "<create_time>" + model.CreateTime + "</create_time>";
                        result += "<source>" + SecurityElement.Escape(Convert.ToString(model.Source)) + "</source>";
                        result += "</SUVERL>";
                    }
                    result += "</Body>";
                    result += "</Context>";                  
                }
            }
            catch (Exception ex)
            {
                // This discards any partly built Body and replies with ERR and the exception
                // message.
                result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
                result += "<Context>";
                result = result + "<Msg ID=\"ERR\">失败:" + ex.Message + "</Msg>";
                result += "</Context>";
            }
            return result;
        }
        #endregion

        #region P3.单位协议个人数据注册（第三方注册）

        /// <summary>
        /// 单位协议个人数据注册（第三方注册）
        /// SetMediPotolCol 
        /// </summary>
        /// <param name="message">入参集合
        ///<SUVERL>
        ///    <name>标准</name>    
        ///    <link_man>火星</link_man>    
        ///    <mobile>64777777777</mobile>    
        ///    <AttachItem>2000000</AttachItem>   
        ///    <Tel>7777</Tel>    
        ///    <ContractNo>777</ContractNo>    
        ///    <Fax>3707</Fax>    
        ///    <Email>3707</Email>    
        ///    <ContractDate>1970-01-01</ContractDate>    
        ///    <CheckInStand>通通</CheckInStand>    
        ///    <Remark>2013-09-26 18:05:00</Remark>   
        ///    <BankCard>456</BankCard>    
        ///    <Ticket>888</Ticket>   
        ///    <SalesMan>am</SalesMan>    
        ///    <Remark>7777</Remark>    
        ///    <Source>1</Source>  
        ///    <hotel_code>HT25</hotel_code>
        ///    <Is_diabled>0</Is_diabled>
        ///</SUVERL></param>
        /// <returns><?xml version="1.0" encoding="UTF-8"?>
        ///<Context>
        ///     <Msg ID="OK">成功</Msg>
        ///</Context></returns>
        public string SetMediPotolCol(string message)
        {
            try
            {
                using (DataSet dataSet = new DataSet())
                {
                    StringReader stream = new StringReader(message);
                    XmlTextReader reader = new XmlTextReader(stream);
                    reader.XmlResolver = null;
                    // Every element read below must be present, or the column lookup throws. That
                    // includes optional ones such as Tel, Fax, BankCard, Ticket, SalesMan and
                    // Is_diabled, even when their values may be empty.
                    dataSet.ReadXml(reader);

                    //姓名
                    string name = dataSet.Tables["SUVERL"].Rows[0]["name"].ToString();
                    //联系人
                    string linkMan = dataSet.Tables["SUVERL"].Rows[0]["link_man"].ToString();
                    //手机
                    string mobile = dataSet.Tables["SUVERL"].Rows[0]["mobile"].ToString();
                    //挂账额度
                    string attachItem = dataSet.Tables["SUVERL"].Rows[0]["AttachItem"].ToString();
                    //电话
                    string tel = dataSet.Tables["SUVERL"].Rows[0]["Tel"].ToString();
                    //合同号
                    string contractNo = dataSet.Tables["SUVERL"].Rows[0]["ContractNo"].ToString();
                    //传真
                    string fax = dataSet.Tables["SUVERL"].Rows[0]["Fax"].ToString();
                    //email
                    string email = dataSet.Tables["SUVERL"].Rows[0]["Email"].ToString();
                    //合同期限
                    string contractDate = dataSet.Tables["SUVERL"].Rows[0]["ContractDate"].ToString();
                    //入住标准
                    string checkInStand = dataSet.Tables["SUVERL"].Rows[0]["CheckInStand"].ToString();
                    //开户行账号
                    string bankCard = dataSet.Tables["SUVERL"].Rows[0]["BankCard"].ToString();
                    //早餐人数
                    string ticket = dataSet.Tables["SUVERL"].Rows[0]["Ticket"].ToString();
                    //销售员
                    string salesMan = dataSet.Tables["SUVERL"].Rows[0]["SalesMan"].ToString();
                    //备注
                    string remark = dataSet.Tables["SUVERL"].Rows[0]["Remark"].ToString();
                    //第三方名称字段
                    string source = dataSet.Tables["SUVERL"].Rows[0]["Source"].ToString();
                    //宾馆编码
                    string hotelCode = dataSet.Tables["SUVERL"].Rows[0]["hotel_code"].ToString();
                    //传过来是否禁用
                    short IS_diabled = string.IsNullOrEmpty(dataSet.Tables["SUVERL"].Rows[0]["Is_diabled"].ToString()) ? (short)short.Parse("0") : (short)short.Parse(dataSet.Tables["SUVERL"].Rows[0]["Is_diabled"].ToString());

                    // Five fields must be non-empty, and Source is checked last, followed by
                    // IsThirdSource. hotel_code, Tel, ContractNo and the other remaining fields
                    // may be empty. Is_diabled, if present but empty, defaults to 0 through the
                    // expression above.
                    if (string.IsNullOrEmpty(name))//为空则提示
                    {
                        throw new Exception("姓名不能为空:必填!");
                    }
                    if (string.IsNullOrEmpty(linkMan))//为空则提示
                    {
                        throw new Exception("联系人不能为空:必填!");
                    }
                    if (string.IsNullOrEmpty(mobile))//为空则提示
                    {
                        throw new Exception("手机号不能为空:必填!");
                    }
                    if (string.IsNullOrEmpty(attachItem))//为空则提示
                    {
                        throw new Exception("挂账额度不能为空:必填!");
                    }
                    if (string.IsNullOrEmpty(checkInStand))//为空则提示
                    {
                        throw new Exception("入住标准不能为空:必填!");
                    }
                    if (string.IsNullOrEmpty(source))
                    {
                        throw new Exception("操作来源不能为空:必填!");
                    }
                    if (!IsThirdSource(source))
                    {
                        throw new Exception("该第三方没有授权请咨询授权!");
                    }

                    // A new intermediary code is taken from the serial number business using
                    // Constants.MEDI before saving. The code is used as MediCode but is not
                    // returned in the reply.
                    ISerialNoBusiness businessSerialNo = SpringContextHolder<ISerialNoBusiness>.GetObject("SerialNoBusiness");
                    string medicode = businessSerialNo.GetSerialNo(Constants.MEDI);
                    IUnitMediService unitMediService = SpringContextHolder<IUnitMediService>.GetObject("UserService");
                    // AttachItem must parse as float, or the call throws before saving. An empty
                    // ContractDate gives a null ContractEnd, and an empty Ticket gives a null
                    // BreakfastNum. CheckInStand is stored as Standard, and Source is stored as
                    // the GetThirdChinese result rather than the raw code. The second argument is
                    // null.
                    string result = unitMediService.UpdateorAddUMedi(new TUMedi
                    {
                        HotelCode = hotelCode,
                        IsDisable = IS_diabled,
                        Source = GetThirdChinese(source),
                        MediName = name,
                        LinkMan = linkMan,
                        MediCode = medicode,
                        Mobile = mobile,
                        AttachAmount = (float)float.Parse(attachItem),
                        Standard = checkInStand,
                        Tel = tel,
                        ContractNo = contractNo,
                        Fax = fax,
                        Email = email,
                        ContractEnd = string.IsNullOrEmpty(contractDate) ? (DateTime?)null : DateTime.Parse(contractDate),
                        BankAccount = bankCard,
                        Remark = remark,
                        BreakfastNum = string.IsNullOrEmpty(ticket) ? (int?)null : Int32.Parse(ticket)
                    }, null);
                    // Success requires the service to return exactly Constants.SUCCESS. Any other
                    // text is sent back as the failure reason.
                    if (Constants.SUCCESS.Equals(result))
                    {
                        string returnValue = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                        returnValue += "<Msg ID=\"OK\">成功</Msg>";
                        returnValue += "</Context>";
                        return returnValue;
                    }
                    else
                    {
                        string returnValue = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                        returnValue += "<Msg ID=\"ERR\">失败" + result + "</Msg>";
                        returnValue += "</Context>";
                        return returnValue;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure above, from XML parsing to the number parses to the service call,
                // ends here as an ERR reply carrying the exception message.
                string result = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Context>";
                result = result + "<Msg ID=\"ERR\">失败" + exception.Message + "</Msg>";
                result += "</Context>";
                return result;
            }
        }
        #endregion



    }
}
