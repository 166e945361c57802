/*
 * Turns a business record into an XML upload document and stores it as a pending upload row. The
 * seven-argument SaveHXmlUpdown is the entry point. It checks the two hotel codes and sets Flag,
 * Num and Yt. It then calls SaveHXml to get one <obj> element per data row, wraps those in an
 * <upload><objs> envelope and persists the result through the one-argument SaveHXmlUpdown.
 * SaveHXml reads column-mapping rows for the business type, fetches data rows through a
 * type-specific query, a synthetic row or a generic table query, and maps each column to a titled
 * <filed> element. The FzkDKF type skips that path and serializes event targets with XmlSerializer
 * instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using MELREVIO.Server.Common;
using MELREVIO.Server.Common.Utils;
using MELREVIO.Server.DataAccess;
using MELREVIO.Server.Models.Hotel;
using static MELREVIO.Server.Models.Hotel.Bussinesstype;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using log4net;

namespace MELREVIO.Server.Business.Hotel.Impl
{
    /// <summary>
    /// The base facade supplies DataAccessFacade and BusinessFacade. Every data read and write in
    /// this class goes through them, and the class keeps no state of its own between calls.
    /// </summary>
    public class HXmlUpdownBusiness : BusinessDataAccessFacade, IHXmlUpdownBusiness
    {

        /// <summary>
        /// Hands the filter object straight to HXmlUpdownDao. Any matching or paging is left to
        /// that DAO.
        /// </summary>
        public List<THXmlUpdown> SearchHXmlUpdown(THXmlUpdown hXmlUpdown)
        {
            return DataAccessFacade.HXmlUpdownDao.SearchHXmlUpdown(hXmlUpdown);
        }

        /// <summary>
        /// Same lookup as SearchHXmlUpdown, but the DAO returns untyped rows as Hashtables keyed by
        /// column name.
        /// </summary>
        public IList<Hashtable> QueryHXmlUpdown(THXmlUpdown hXmlUpdown)
        {
            return DataAccessFacade.HXmlUpdownDao.QueryHXmlUpdown(hXmlUpdown);
        }
        /// <summary>
        /// Thin pass-through. The bool result is whatever the DAO reports for the delete.
        /// </summary>
        public bool DeleteHXmlUpdown(THXmlUpdown hXmlUpdown)
        {
            return DataAccessFacade.HXmlUpdownDao.DeleteHXmlUpdown(hXmlUpdown);
        }

        /// <summary>
        /// Thin pass-through to the DAO update; nothing is validated here.
        /// </summary>
        public bool UpdateHXmlUpdown(THXmlUpdown hXmlUpdown)
        {
            return DataAccessFacade.HXmlUpdownDao.UpdateHXmlUpdown(hXmlUpdown);
        }

        /// <summary>
        /// Final persistence step. The seven-argument overload calls it only after SXml, Flag, Num
        /// and Yt have been filled in, so a direct call stores the object exactly as the caller
        /// left it.
        /// </summary>
        public bool SaveHXmlUpdown(THXmlUpdown hXmlUpdown)
        {
            return DataAccessFacade.HXmlUpdownDao.SaveHXmlUpdown(hXmlUpdown);
        }

        /// <summary>
        /// Returns the concatenated &lt;obj&gt; elements for one business type, or an empty string
        /// when the type has no mapping rows or the query yields no rows. whereid is a comma list
        /// of ids. The meaning of whereparame1 and whereparame2 changes per type: order numbers,
        /// states, shift kind and so on. islink set to "1" picks the link variants for types 6 and
        /// 9, and type 6 compares it with Equals, so islink must not be null there.
        /// </summary>
        public string SaveHXml(THXmlUpdown hXmlUpdown, BusinessType yt, string action, string whereid,
            string whereparame1, string whereparame2, string islink)
        {
            // The local code (hotelcode) drives every query filter. The other code (qlyhotelcode)
            // is only written into the output, through the final Replace and the type 46 override.
            string qlyhotelcode = hXmlUpdown.QlyHotelcode;
            string hotelcode = hXmlUpdown.Hotelcode;
            try
            {
                // Filter for the mapping lookup: Flag is set to 1 and Yt is set to the type
                // number, so only mapping rows with those values come back.
                THYserverClicent yserver = new THYserverClicent();
                yserver.Flag = 1;
                // ytStr is the numeric value of the enum as text. Every branch below compares
                // against it, not against the enum.
                string ytStr = Convert.ToString((int)yt);
                if (!string.IsNullOrEmpty(ytStr))
                {
                    // Types 151, 152 and 153 share the mapping rows stored under "15". For
                    // example, 152 looks up Yt "15", but ytStr stays "152", so branch selection
                    // below still sees 152 and lands in the generic query.
                    if (ytStr.Equals("151") ||
                        ytStr.Equals("152") ||
                        ytStr.Equals("153"))
                    {
                        yserver.Yt = "15";
                    }
                    else
                    {
                        yserver.Yt = ytStr;
                    }
                    // Each returned row describes one column. TableC and PkC are read from the
                    // first row only, so all rows for a type are expected to share them.
                    List<THYserverClicent> lsyserver = DataAccessFacade.HYserverClicentDao.SearchHYserverClicent(yserver);
                    string tableC = string.Empty;
                    string columnC = string.Empty;
                    string whereStr = string.Empty;
                    Hashtable hshTable = new Hashtable();
                    // Builds columnC as a comma list of source columns and hshTable as a map from
                    // source column (ColumnC) to output title (ColumnS). For example, rows with
                    // ColumnC "a" and "b" give columnC "a,b". A null ColumnC is keyed as "". Two
                    // rows with the same ColumnC make Hashtable.Add throw, and the catch turns
                    // that into a plain Exception.
                    if (lsyserver.Count > 0)
                    {
                        tableC = lsyserver[0].TableC;
                        foreach (THYserverClicent ygsyClicent in lsyserver)
                        {
                            columnC += (ygsyClicent.ColumnC + ",");
                            hshTable.Add(ygsyClicent.ColumnC??"", ygsyClicent.ColumnS);
                        }
                        // Drops the trailing comma. This runs only when at least one mapping row
                        // exists, so the length is never zero here.
                        columnC = columnC.Substring(0, columnC.Length - 1);
                    }
                    // Restricts by id list. For example, whereid "1,2" adds " and id in('1','2')"
                    // through SqlInList. whereStr is only consumed by the generic query branch.
                    if (!string.IsNullOrEmpty(whereid))
                    {
                        whereStr = whereStr + " and id in(" + SqlInList(whereid) + ")";
                    }
                    // No mapping rows means nothing to upload. The empty string tells the caller
                    // to skip saving. This return must come before any read of lsyserver[0].
                    if (lsyserver.Count == 0)
                    {
                        return string.Empty;//该业务没有上传字段：无可上传
                    }
                    // PkC names the key columns. If the first one contains "hotel", it is matched
                    // against the local hotelcode. Otherwise it is matched against whereparame1,
                    // unless that holds the one fixed label checked here.
                    string[] strings = lsyserver[0].PkC.Split(',');
                    if (strings.Length > 0)
                    {
                        if (strings[0].IndexOf("hotel") > -1)
                        {
                            whereStr = whereStr + " and " + strings[0] + "='" + SqlQuote(hotelcode) + "'";
                        }
                        else if (!string.IsNullOrEmpty(whereparame1) && whereparame1 != "酒店基础信息")
                        {
                            whereStr = whereStr + " and " + strings[0] + "='" + SqlQuote(whereparame1) + "'";
                        }
                    }
                    // The second key column is matched against whereparame2 only when that is
                    // given. For example, PkC "hotel_code,room_no", hotelcode "H1" and
                    // whereparame2 "101" give " and hotel_code='H1' and room_no='101'".
                    if (strings.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(whereparame2))
                        {
                            whereStr = whereStr + " and " + strings[1] + "='" + SqlQuote(whereparame2) + "'";
                        }
                    }
                    // Picks the source rows by type. Some types call a dedicated query with a
                    // HotelCode/Id filter, some build a single row from the parameters, and all
                    // remaining types fall back to the generic table query.
                    IList<Hashtable> lshtable = null;
                    // Type 6 reads the hotel row. The link variant is chosen when islink is "1";
                    // otherwise the normal query runs and the first row's hotelGroupCode is
                    // overwritten.
                    if ("6".Equals(ytStr))
                    {
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("HotelCode", hotelcode);
                        if (!string.IsNullOrEmpty(whereid))
                        {
                            hphtable.Add("Id", whereid);
                        }
                        if (islink.Equals("1"))
                        {
                            lshtable = DataAccessFacade.HHotelDao.QueryTHHotel_qlylink(hphtable);
                        }
                        else
                        {
                            lshtable = DataAccessFacade.HHotelDao.QueryHHotel_qly(hphtable);
                            if(lshtable.Count!=0)
                            {
                                 // Only the first row is touched, and the value written is the
                                 // four-letter text NULL, not a null reference.
                                 lshtable[0]["hotelGroupCode"] = "NULL";
                            }
                        }
                    }
                    else if ("3".Equals(ytStr))
                    {
                        // Type 3 adds orderno and relacode to the filter only when they are
                        // supplied, so empty parameters widen the query rather than matching
                        // blanks.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("HotelCode", hotelcode);
                        if (!string.IsNullOrEmpty(whereid))
                        {
                            hphtable.Add("Id", whereid);
                        }
                        if (!string.IsNullOrEmpty(whereparame1))
                        {
                            hphtable.Add("orderno", whereparame1);
                        }
                        if (!string.IsNullOrEmpty(whereparame2))
                        {
                            hphtable.Add("relacode", whereparame2);
                        }
                        lshtable = DataAccessFacade.UReserveRoomDao.SearchUReserveRoom_qly(hphtable);
                        if (lshtable.Count != 0)
                        {
                            // Swaps state 1 and 2 on the first row. room_state holds the original
                            // value, so a "2" turned into "1" is not flipped back by the second
                            // test. Any other state is left as it is. A missing state key makes
                            // ToString throw.
                            string room_state = lshtable[0]["state"].ToString();
                            if (room_state.Equals("2"))
                            {
                                lshtable[0]["state"] = "1";
                            }
                            if (room_state.Equals("1"))
                            {
                                lshtable[0]["state"] = "2";
                            }
                        }
                    }
                    else if ("5".Equals(ytStr))
                    {
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("HotelCode", hotelcode);
                        if (!string.IsNullOrEmpty(whereid))
                        {
                            hphtable.Add("Id", whereid);
                        }
                        lshtable = DataAccessFacade.UMemberDao.QueryTUMember_qly(hphtable);
                    }
                    else if ("10".Equals(ytStr))
                    {
                        // Type 10 runs the reservation query, then adds a prepayment figure to
                        // each row from that order's account entries.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("HotelCode", hotelcode);
                        if (!string.IsNullOrEmpty(whereid))
                        {
                            hphtable.Add("Id", whereid);
                        }
                        lshtable = DataAccessFacade.UReserveDao.QueryUReserve_qly(hphtable);
                        for (int i = 0; i < lshtable.Count(); i++)
                        {
                            // Looks up account entries for this hotel whose number equals the
                            // row's order_no and whose business type matches the "YW-JS-DJ"
                            // pattern. The row must have a non-null order_no.
                            List<THAccounts> x = this.BusinessFacade.HAccountsBusiness.SearchHAccounts(new THAccounts
                            {
                                HotelCode = hotelcode,
                                No = lshtable[i]["order_no"].ToString(),
                                BusinessTypeLike = "YW-JS-DJ"
                            }).ToList();
                            // Sums Money as float, counting null as 0. For example, entries 100
                            // and 50.5 give prepayment 150.5. Rows with no matching entries keep
                            // the prepayment value the query returned.
                            if (x.Count() > 0)
                            {
                                float yDj = 0;
                                x.ForEach(p => yDj += p.Money ?? 0);
                                lshtable[i]["prepayment"] = yDj;
                            }
                        }
                    }
                    else if ("13".Equals(ytStr))
                    {
                        // Type 13 always adds Id, even when whereid is empty.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("HotelCode", hotelcode);
                        hphtable.Add("Id", whereid);
                        // whereparame1 "1", "2" or "3" picks one of three shift queries. Any other
                        // value leaves lshtable null, so the later Count check throws and the
                        // catch reports it as an exception.
                        switch (whereparame1)
                        {
                            case "2":
                                lshtable = DataAccessFacade.HShiftDao.SelectYsShift_qly(hphtable);
                                break;
                            case "3":
                                lshtable = DataAccessFacade.HShiftDao.SelectSsShift_qly(hphtable);
                                break;
                            case "1":
                                lshtable = DataAccessFacade.HShiftDao.SelectXjShift_qly(hphtable);
                                break;
                            default:
                                break;
                        }
                    }
                    else if ("8".Equals(ytStr))
                    {
                        // Type 8 reads room rows by hotel and id. Their building and floor columns
                        // are resolved to names while fields are written.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("HotelCode", hotelcode);
                        hphtable.Add("Id", whereid);
                        lshtable = DataAccessFacade.RRoomDao.QueryRRoom_qly(hphtable);
                    }
                    else if ("2".Equals(ytStr))
                    {
                        // Type 2 reads order rows and stamps every row's third_order_no with
                        // whereparame1, replacing whatever the query returned.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("HotelCode", hotelcode);
                        hphtable.Add("Id", whereid);
                        lshtable = DataAccessFacade.UOrderDao.QueryTUOrder_qly(hphtable);
                        foreach (Hashtable hshxuorder in lshtable)
                        {
                            hshxuorder["third_order_no"] = whereparame1;
                        }
                    }
                    else if ("12".Equals(ytStr))
                    {
                        // Type 12 reads its rows through the accounts DAO by hotel and id. No row
                        // post-processing follows.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("HotelCode", hotelcode);
                        hphtable.Add("Id", whereid);
                        lshtable = DataAccessFacade.HAccountsDao.QueryBusinessReport_qly(hphtable);
                    }
                    else if ("18".Equals(ytStr))
                    {
                        // Type 18 reads history order rows. Later it shares the price-plan
                        // handling of types 2 and 3.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("HotelCode", hotelcode);
                        hphtable.Add("Id", whereid);
                        lshtable = DataAccessFacade.UHistoryOrderDao.QueryUHistoryOrder_qly(hphtable);
                    }
                    else if ("32".Equals(ytStr))
                    {
                        // From here on, several types skip the database and upload one synthetic
                        // row built from the parameters. Its keys only reach the XML if they
                        // exactly match a ColumnC value, because Hashtable key lookup is
                        // case-sensitive.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("third_order_no", whereparame1);
                        hphtable.Add("orderStatus", whereparame2);
                        lshtable = new List<Hashtable>();
                        lshtable.Add(hphtable);
                    }
                    else if ("33".Equals(ytStr))
                    {
                        // Type 33 carries the local hotelCode plus two order numbers taken from
                        // whereparame1 and whereparame2.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("hotelCode", hotelcode);
                        hphtable.Add("order_no", whereparame1);
                        hphtable.Add("third_order_no", whereparame2);
                        lshtable = new List<Hashtable>();
                        lshtable.Add(hphtable);
                    }
                    else if ("34".Equals(ytStr))
                    {
                        // Type 34 is like 33 but without a hotel code.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("orderno", whereparame1);//订单号
                        hphtable.Add("third_order_no", whereparame2);//网站订单号
                        lshtable = new List<Hashtable>();
                        lshtable.Add(hphtable);
                    }
                    else if ("35".Equals(ytStr))
                    {
                        // Type 35 uploads an order number and its state for the local hotel.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("hotelCode", hotelcode);
                        hphtable.Add("orderNumber", whereparame1);//订单号
                        hphtable.Add("orderState", whereparame2);
                        lshtable = new List<Hashtable>();
                        lshtable.Add(hphtable);
                    }
                    else if ("36".Equals(ytStr))
                    {
                        // Type 36 takes the order number from whereid, not from whereparame1, and
                        // puts the sub-order number and room state in the two parameters.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("hotelCode", hotelcode);
                        hphtable.Add("orderNumber", whereid);//orderNumber
                        hphtable.Add("childNumber", whereparame1);//子订单号
                        hphtable.Add("roomstate", whereparame2);//子订单状态
                        lshtable = new List<Hashtable>();
                        lshtable.Add(hphtable);
                    }
                    else if ("43".Equals(ytStr))
                    {
                        // Type 43 pairs whereid as orderId with whereparame1 as roomTypeId.
                        // whereparame2 is ignored.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("orderId", whereid);
                        hphtable.Add("roomTypeId", whereparame1);
                        lshtable = new List<Hashtable>();
                        lshtable.Add(hphtable);
                    }
                    else if ("45".Equals(ytStr))
                    {
                        // Type 45 sends a room code from whereid and a room state code from
                        // whereparame1.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("hotelCode", hotelcode);
                        hphtable.Add("roomCode", whereid);
                        hphtable.Add("roomStateCode", whereparame1);
                        lshtable = new List<Hashtable>();
                        lshtable.Add(hphtable);
                    }
                    else if ("41".Equals(ytStr))
                    {
                        // Type 41 sends an order number and state only.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("order_no", whereparame1);//订单号
                        hphtable.Add("state", whereparame2);//订单状态
                        lshtable = new List<Hashtable>();
                        lshtable.Add(hphtable);
                    }
                    else if ("42".Equals(ytStr))
                    {
                        // Type 42 reads the order row, then forces in_state and rela_code on the
                        // first row from the two parameters, adding the keys when the query did
                        // not return them.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("HotelCode", hotelcode);
                        hphtable.Add("Id", whereid);
                        lshtable = DataAccessFacade.UOrderDao.QueryTUOrder_Qunar_qly(hphtable);
                        if (lshtable.Count > 0)
                        {
                            if (lshtable[0].ContainsKey("in_state"))
                            {
                                lshtable[0]["in_state"] = whereparame1;
                            }
                            else
                            {
                                lshtable[0].Add("in_state", whereparame1);
                            }
                            if (lshtable[0].ContainsKey("rela_code"))
                            {
                                lshtable[0]["rela_code"] = whereparame2;
                            }
                            else
                            {
                                lshtable[0].Add("rela_code", whereparame2);
                            }
                        }
                    }
                    else if ("46".Equals(ytStr))
                    {
                        // Type 46 replaces the first row's hotelCode with qlyhotelcode rather than
                        // the local code, and sets source and relaCheckInNo from the parameters.
                        // Rows after the first keep their queried values.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("HotelCode", hotelcode);
                        hphtable.Add("Id", whereid);
                        lshtable = DataAccessFacade.HAccountsDao.SelectF2F_Qly(hphtable);
                        if (lshtable.Count > 0)
                        {
                            lshtable[0]["hotelCode"] = qlyhotelcode;
                            if (lshtable[0].ContainsKey("source"))
                            {
                                lshtable[0]["source"] = whereparame1;
                            }
                            else
                            {
                                lshtable[0].Add("source", whereparame1);
                            }
                            if (lshtable[0].ContainsKey("relaCheckInNo"))
                            {
                                lshtable[0]["relaCheckInNo"] = whereparame2;
                            }
                            else
                            {
                                lshtable[0].Add("relaCheckInNo", whereparame2);
                            }
                        }
                    }
                    else if ("47".Equals(ytStr))
                    {
                        // Type 47 uploads an order id and status built from the parameters.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("orderId", whereparame1);
                        hphtable.Add("status", whereparame2);
                        lshtable = new List<Hashtable>();
                        lshtable.Add(hphtable);
                    }
                    else if ("1".Equals(ytStr))
                    {
                        // Type 1 filters only by Id; no hotel code is added.
                        Hashtable hphtable = new Hashtable();
                        hphtable.Add("Id", whereid);
                        lshtable = DataAccessFacade.HLinkDao.QueryHLink_qly(hphtable);
                    }
                    else
                    {
                        // Generic path: queries tableC for the mapped columns with the accumulated
                        // whereStr. Types 151–153 and every unlisted type end up here.
                        lshtable = DataAccessFacade.HYserverClicentDao.Query(tableC, columnC, whereStr);
                        // Type 9 with islink "1" replaces hotel_code on every returned row with
                        // whereparame2.
                        if(ytStr.Equals("9") &&islink=="1")
                        {
                              for (int i = 0; i < lshtable.Count; i++)
                               {
                                   lshtable[i]["hotel_code"] = whereparame2;
                               }
                        }
                    }
                    string xmlStr = "";
                    string obj = "";
                    string desc = "";
                    // Turns "1", "2" or "3" into insert, delete or update. Any other text passes
                    // through unchanged and lands in the action attribute as is.
                    action = Getaction(action);
                    // With no rows, xmlStr stays empty and the caller stores nothing.
                    if (lshtable.Count > 0)
                    {
                        // The output object name and id attribute come from the first mapping
                        // row's TableS and PkS.
                        desc = lsyserver[0].TableS;
                        obj = lsyserver[0].PkS;
                        // Type 6 slices PkS: update keeps its first 9 characters and insert takes
                        // the 8 characters starting at index 10. PkS must be at least 18
                        // characters for insert, or Substring throws. Other actions keep the whole
                        // PkS.
                        if ("6".Equals(ytStr))
                        {
                            if (action == "update")
                                obj = lsyserver[0].PkS.Substring(0, 9);
                            if (action == "insert")
                                obj = lsyserver[0].PkS.Substring(10, 8);
                        }
                        // Emits one <obj> element per row. The desc attribute receives yt through
                        // string concatenation, which gives the enum member name, not the number.
                        foreach (Hashtable hssonstr in lshtable)
                        {
                            xmlStr += "<obj name=\"" + desc + "\" id=\"" + obj + "\" action=\"" + action + "\"    desc=\"" +
                                      yt + "\">";
                            // Type 11 gets a leading melrevio_hotelCode field holding the local
                            // code, which the final Replace turns into qlyhotelcode.
                            if("11".Equals(ytStr))
                            {
                                xmlStr+="<filed title=\"melrevio_hotelCode\"><![CDATA[" +
                                                    hotelcode + "]]></filed>";
                            }
                            // Walks the row's entries in Hashtable order, which is not defined, so
                            // field order in the XML can vary. Columns without a mapping entry are
                            // skipped, and each emitted field is titled with the mapped ColumnS.
                            foreach (DictionaryEntry VARIABLE in hssonstr)
                            {
                                if (hshTable.Contains(VARIABLE.Key))
                                {
                                    // Types 2, 18 and 3 resolve the two price-plan titles to
                                    // display names. Every other mapped column is written with the
                                    // date check.
                                    if (("2".Equals(ytStr)) || ("18".Equals(ytStr)) || ("3".Equals(ytStr)))
                                    {
                                        if ((!hshTable[VARIABLE.Key].Equals("melrevio_pricePlanCode") && (!hshTable[VARIABLE.Key].Equals("melrevio_pricePlan"))))
                                        {
                                            // First() always finds a row, because every hshTable
                                            // value came from a ColumnS in lsyserver.
                                            THYserverClicent lsCicent = lsyserver.Where(p => p.ColumnS == (string)hshTable[VARIABLE.Key]).First();
                                            if (VARIABLE.Value != null)
                                            {
                                                CultureInfo myCIintl = new CultureInfo("zh-CN", true);
                                                // For a datetime column, a value that parses as a
                                                // float is written raw. Anything else goes through
                                                // the "yyyy-MM-dd HH:mm:ss" pattern. That pattern
                                                // only changes DateTime-like values; a plain string
                                                // is not IFormattable, so it comes out unchanged.
                                                if (lsCicent.Datatype.Equals("datetime"))
                                                {
                                                    float f;
                                                    if (!float.TryParse(VARIABLE.Value.ToString(), out f))
                                                    {
                                                        xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                            string.Format("{0:yyyy-MM-dd HH:mm:ss}", VARIABLE.Value) + "]]></filed>";
                                                        continue;
                                                    }
                                                }
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }
                                            else if (ytStr.Equals("3"))
                                            {
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] +
                                                          "\"><![CDATA[NULL]]></filed>";
                                            }
                                            else
                                            {
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }
                                        }
                                        else
                                        {
                                            // Resolves a plan code to a name by trying member
                                            // types, then hour-room prices, then special-room
                                            // prices. The first non-empty name wins and the later
                                            // lookups are skipped. Each source query runs twice,
                                            // once for the count and once to read the name, and an
                                            // unknown code yields empty content.
                                            Hashtable lstUMenbertype = new Hashtable();
                                            lstUMenbertype.Add("HotelCode", hotelcode);
                                            lstUMenbertype.Add("plancode", VARIABLE.Value);
                                            string melrevio_pricePlan = string.Empty;
                                            if (DataAccessFacade.UMemberTypeDao.SelectTUMemberType_qly(lstUMenbertype).Count > 0)
                                            {
                                                melrevio_pricePlan =
                                                    DataAccessFacade.UMemberTypeDao.SelectTUMemberType_qly(lstUMenbertype)[
                                                        0]["name"].ToString();
                                            }
                                            if (string.IsNullOrEmpty(melrevio_pricePlan) &&
                                                DataAccessFacade.UMemberTypeDao.SelectTRHourRoomPrice_qly(lstUMenbertype)
                                                    .Count > 0)
                                            {
                                                melrevio_pricePlan =
                                                    DataAccessFacade.UMemberTypeDao.SelectTRHourRoomPrice_qly(
                                                        lstUMenbertype)[0]["name"].ToString();
                                            }
                                            if (string.IsNullOrEmpty(melrevio_pricePlan) &&
                                                DataAccessFacade.UMemberTypeDao.SelectTRSpecialRoomPrice_qly(
                                                    lstUMenbertype).Count > 0)
                                            {
                                                melrevio_pricePlan =
                                                    DataAccessFacade.UMemberTypeDao.SelectTRSpecialRoomPrice_qly(
                                                        lstUMenbertype)[0]["name"].ToString();
                                            }
                                            xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        melrevio_pricePlan + "]]></filed>";
                                        }
                                    }
                                    else if ("8".Equals(ytStr))
                                    {
                                        // Type 8 resolves both melrevio_title and melrevio_floor
                                        // through the building lookup on Code, taking Title from
                                        // the last match, or empty when none match. The value must
                                        // be non-null because ToString is called on it.
                                        if (hshTable[VARIABLE.Key].Equals("melrevio_title"))
                                        {
                                            string name = string.Empty;
                                            foreach (TRBuilding building in
                                                DataAccessFacade.RBuildingDao.SearchRBuilding(
                                                    new TRBuilding { Code = VARIABLE.Value.ToString() }))
                                            {
                                                name = building.Title;
                                            }
                                            xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                    name + "]]></filed>";
                                        }
                                        else if (hshTable[VARIABLE.Key].Equals("melrevio_floor"))
                                        {
                                            string floor = string.Empty;
                                            foreach (TRBuilding building in
                                                DataAccessFacade.RBuildingDao.SearchRBuilding(
                                                    new TRBuilding { Code = VARIABLE.Value.ToString() }))
                                            {
                                                floor = building.Title;
                                            }
                                            xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                    floor + "]]></filed>";
                                        }
                                        else if (hshTable[VARIABLE.Key].Equals("melrevio_pricePlanCode"))
                                        {
                                            // Same three-step plan-name lookup as for types 2, 18
                                            // and 3, keyed by the local hotel code.
                                            Hashtable hphtable = new Hashtable();
                                            hphtable.Add("HotelCode", hotelcode);
                                            hphtable.Add("plancode", VARIABLE.Value);
                                            string melrevio_pricePlan = string.Empty;
                                            if (DataAccessFacade.UMemberTypeDao.SelectTUMemberType_qly(hphtable).Count > 0)
                                            {
                                                melrevio_pricePlan = DataAccessFacade.UMemberTypeDao.SelectTUMemberType_qly(hphtable)[0]["name"].ToString();
                                            }
                                            if (string.IsNullOrEmpty(melrevio_pricePlan) && DataAccessFacade.UMemberTypeDao.SelectTRHourRoomPrice_qly(hphtable).Count > 0)
                                            {
                                                melrevio_pricePlan = DataAccessFacade.UMemberTypeDao.SelectTRHourRoomPrice_qly(hphtable)[0]["name"].ToString();
                                            }
                                            if (string.IsNullOrEmpty(melrevio_pricePlan) && DataAccessFacade.UMemberTypeDao.SelectTRSpecialRoomPrice_qly(hphtable).Count > 0)
                                            {
                                                melrevio_pricePlan = DataAccessFacade.UMemberTypeDao.SelectTRSpecialRoomPrice_qly(hphtable)[0]["name"].ToString();
                                            }
                                            xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                    melrevio_pricePlan + "]]></filed>";
                                        }
                                        else if (hshTable[VARIABLE.Key].Equals("melrevio_hotelCode"))
                                        {
                                            // Only an exact empty string counts as missing. It is
                                            // replaced with the local hotelcode, which the final
                                            // Replace then swaps for qlyhotelcode. A null value
                                            // takes the normal path and writes empty content.
                                            if ("".Equals(VARIABLE.Value))
                                            {
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        hotelcode + "]]></filed>";
                                                continue;
                                            }
                                            if (VARIABLE.Value != null)
                                            {
                                                CultureInfo myCIintl = new CultureInfo("zh-CN", true);
                                                if (lsyserver.Where(p => p.ColumnS == (string)hshTable[VARIABLE.Key]).First().Datatype.Equals("datetime"))
                                                {
                                                    float f;
                                                    if (!float.TryParse(VARIABLE.Value.ToString(), out f))
                                                    {
                                                        xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                            string.Format("{0:yyyy-MM-dd HH:mm:ss}", VARIABLE.Value) + "]]></filed>";
                                                        continue;
                                                    }
                                                }
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }
                                            else
                                            {
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }

                                        }
                                        else
                                        {
                                            // Any other room column gets the shared treatment: the
                                            // datetime formatting check when a value is present,
                                            // empty content when it is null.
                                            if (VARIABLE.Value != null)
                                            {
                                                CultureInfo myCIintl = new CultureInfo("zh-CN", true);
                                                if (lsyserver.Where(p => p.ColumnS == (string)hshTable[VARIABLE.Key]).First().Datatype.Equals("datetime"))
                                                {
                                                    float f;
                                                    if (!float.TryParse(VARIABLE.Value.ToString(), out f))
                                                    {
                                                        xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                            string.Format("{0:yyyy-MM-dd HH:mm:ss}", VARIABLE.Value) + "]]></filed>";
                                                        continue;
                                                    }
                                                }
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }
                                            else
                                            {
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }
                                        }
                                    }

                                    else if ("4".Equals(ytStr))
                                    {
                                        // Type 4 turns the anomaly type code into a display label
                                        // through YdByChinese. A null value would throw on
                                        // ToString.
                                        if (hshTable[VARIABLE.Key].Equals("melrevio_anomalyTypeCode"))
                                        {
                                            xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                    YdByChinese(VARIABLE.Value.ToString()) + "]]></filed>";
                                        }
                                        else if (hshTable[VARIABLE.Key].Equals("melrevio_hotelCode"))
                                        {
                                            if ("".Equals(VARIABLE.Value))
                                            {
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        hotelcode + "]]></filed>";
                                                continue;
                                            }
                                            if (VARIABLE.Value != null)
                                            {
                                                CultureInfo myCIintl = new CultureInfo("zh-CN", true);
                                                if (lsyserver.Where(p => p.ColumnS == (string)hshTable[VARIABLE.Key]).First().Datatype.Equals("datetime"))
                                                {
                                                    float f;
                                                    if (!float.TryParse(VARIABLE.Value.ToString(), out f))
                                                    {
                                                        xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                            string.Format("{0:yyyy-MM-dd HH:mm:ss}", VARIABLE.Value) + "]]></filed>";
                                                        continue;
                                                    }
                                                }
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }
                                            else
                                            {
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }

                                        }
                                        else
                                        {
                                            // Remaining type 4 columns follow the shared datetime
                                            // and null rules.
                                            if (VARIABLE.Value != null)
                                            {
                                                CultureInfo myCIintl = new CultureInfo("zh-CN", true);
                                                if (lsyserver.Where(p => p.ColumnS == (string)hshTable[VARIABLE.Key]).First().Datatype.Equals("datetime"))
                                                {
                                                    float f;
                                                    if (!float.TryParse(VARIABLE.Value.ToString(), out f))
                                                    {
                                                        xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                            string.Format("{0:yyyy-MM-dd HH:mm:ss}", VARIABLE.Value) + "]]></filed>";
                                                        continue;
                                                    }
                                                }
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }
                                            else
                                            {
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }
                                        }
                                    }
                               else if ("10".Equals(ytStr))
                                    {
                                        // A channel that is null or empty is written as a fixed
                                        // default label; any other value is written as text.
                                        if (hshTable[VARIABLE.Key].Equals("melrevio_channel"))
                                        {
                                            string channel = VARIABLE.Value != null ? !VARIABLE.Value.Equals("")?VARIABLE.Value.ToString():"本地" : "本地";
                                            xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" + channel + "]]></filed>";
                                        }
                                        else if (hshTable[VARIABLE.Key].Equals("melrevio_hotelCode"))
                                        {
                                            // Reservation rows get the same hotel code
                                            // substitution and date handling as types 8 and 4.
                                            if ("".Equals(VARIABLE.Value))
                                            {
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        hotelcode + "]]></filed>";
                                                continue;
                                            }
                                            if (VARIABLE.Value != null)
                                            {
                                                CultureInfo myCIintl = new CultureInfo("zh-CN", true);
                                                if (lsyserver.Where(p => p.ColumnS == (string)hshTable[VARIABLE.Key]).First().Datatype.Equals("datetime"))
                                                {
                                                    float f;
                                                    if (!float.TryParse(VARIABLE.Value.ToString(), out f))
                                                    {
                                                        xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                            string.Format("{0:yyyy-MM-dd HH:mm:ss}", VARIABLE.Value) + "]]></filed>";
                                                        continue;
                                                    }
                                                }
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }
                                            else
                                            {
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }

                                        }
                                        else
                                        {
                                            // Remaining type 10 columns, including the computed
                                            // prepayment, follow the shared datetime and null
                                            // rules.
                                            if (VARIABLE.Value != null)
                                            {
                                                CultureInfo myCIintl = new CultureInfo("zh-CN", true);
                                                if (lsyserver.Where(p => p.ColumnS == (string)hshTable[VARIABLE.Key]).First().Datatype.Equals("datetime"))
                                                {
                                                    float f;
                                                    if (!float.TryParse(VARIABLE.Value.ToString(), out f))
                                                    {
                                                        xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                            string.Format("{0:yyyy-MM-dd HH:mm:ss}", VARIABLE.Value) + "]]></filed>";
                                                        continue;
                                                    }
                                                }
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }
                                            else
                                            {
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Every other type substitutes an empty hotel code but
                                        // writes a non-empty one without the datetime check.
                                        if (hshTable[VARIABLE.Key].Equals("melrevio_hotelCode"))
                                        {
                                            if ("".Equals(VARIABLE.Value))
                                            {
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        hotelcode + "]]></filed>";
                                                continue;
                                            }
                                            xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                    VARIABLE.Value + "]]></filed>";
                                        }
                                        else
                                        {
                                            // Non-hotel-code columns for these types use the
                                            // shared float-or-date formatting, and a null value
                                            // writes empty CDATA.
                                            if (VARIABLE.Value != null)
                                            {
                                                CultureInfo myCIintl = new CultureInfo("zh-CN", true);
                                                if (lsyserver.Where(p => p.ColumnS == (string)hshTable[VARIABLE.Key]).First().Datatype.Equals("datetime"))
                                                {
                                                    float f;
                                                    if (!float.TryParse(VARIABLE.Value.ToString(), out f))
                                                    {
                                                        xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                            string.Format("{0:yyyy-MM-dd HH:mm:ss}", VARIABLE.Value) + "]]></filed>";
                                                        continue;
                                                    }
                                                }
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }
                                            else
                                            {
                                                xmlStr += "<filed title=\"" + hshTable[VARIABLE.Key] + "\"><![CDATA[" +
                                                                        VARIABLE.Value + "]]></filed>";
                                            }
                                        }
                                    }
                                }
                            }
                            // Closes the element for this row before the next row starts its own
                            // <obj>.
                            xmlStr += "</obj>";
                        }
                    }
                    // Swaps the local code for the other code in every melrevio_hotelCode field.
                    // The match is exact: with hotelcode "H1" and qlyhotelcode "Q9", a field
                    // holding H1 becomes Q9, while a field holding any other code is left alone.
                    xmlStr = xmlStr.Replace("<filed title=\"melrevio_hotelCode\"><![CDATA[" +
                                                                        hotelcode + "]]></filed>", "<filed title=\"melrevio_hotelCode\"><![CDATA[" +
                                                                      qlyhotelcode + "]]></filed>");
                    return xmlStr;
                }
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception carrying only the original message; the
                // original exception type and stack trace are not kept.
                throw new Exception(ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Doubles each single quote, so O'Brien becomes O''Brien. A null input returns null, which
        /// concatenation turns into nothing between the quotes.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Trims spaces and surrounding single quotes from each item, then re-quotes it. For
        /// example, "1, '2',3" becomes "'1','2','3'", and an empty item becomes ''. ids must not be
        /// null.
        /// </summary>
        private static string SqlInList(string ids)
        {
            return string.Join(",", ids.Split(',').Select(id => "'" + SqlQuote(id.Trim().Trim('\'')) + "'").ToArray());
        }

        /// <summary>
        /// Maps the numeric action codes to the words used in the action attribute and in the
        /// serialized target upload. action must be non-null.
        /// </summary>
        private static string Getaction(string action)
        {
            if (action.Equals("1"))
            {
                action = "insert";
            }
            else if (action.Equals("2"))
            {
                action = "delete";
            }
            else if (action.Equals("3"))
            {
                action = "update";
            }
            return action;
        }
        /// <summary>
        /// Returns fixed labels for the three listed anomaly codes. Any other input, including an
        /// empty string, falls through to the default label.
        /// </summary>
        private string YdByChinese(string lx)
        {
            string ydname = string.Empty;
            switch (lx)
            {
                case "YD-HF":
                    ydname = "换房";
                    break;
                case "YD-FJ":
                    ydname = "改房价";
                    break;
                case "YD-LXF":
                    ydname = "零消费退房";
                    break;
                default:
                    ydname = "续住";
                    break;
            }
            return ydname;
        }
        /// <summary>
        /// The empty prefix mapped to the empty namespace keeps XmlSerializer from writing its
        /// default xsi and xsd declarations on the root element.
        /// </summary>
        public static string Serializer(Type type, object obj)
        {
            MemoryStream mStream = new MemoryStream();
            XmlSerializer serializer = new XmlSerializer(type);
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            serializer.Serialize(mStream, obj, ns);
            // Rewinds the stream after writing; without this, ReadToEnd would start at the end and
            // return an empty string.
            mStream.Position = 0;
            StreamReader streamReader = new StreamReader(mStream, System.Text.Encoding.UTF8);
            string result = streamReader.ReadToEnd();
            streamReader.Dispose();
            mStream.Dispose();
            return result;
        }

        /// <summary>
        /// Main entry. It validates the codes, builds SXml for the type and saves one upload row,
        /// unless there is nothing to send. Every failure comes out as one Exception whose message
        /// starts with a fixed prefix plus the type name.
        /// </summary>
        public void SaveHXmlUpdown(THXmlUpdown hXmlUpdown, BusinessType yt, string action, string whereid,
            string whereparame1, string whereparame2, string islink)
        {
            try
            {
                // Both hotel codes are required, with one exception: FzkHotel may be queued
                // without either code. Each missing code gets its own message.
                if (string.IsNullOrEmpty(hXmlUpdown.Hotelcode) || string.IsNullOrEmpty(hXmlUpdown.QlyHotelcode))
                {
                    if (BusinessType.FzkHotel != yt)
                    {
                        if (string.IsNullOrEmpty(hXmlUpdown.Hotelcode))
                        {
                            throw new Exception("千里眼上传时本地宾馆代码不能为空，必填");
                        }
                        if (string.IsNullOrEmpty(hXmlUpdown.QlyHotelcode))
                        {
                            throw new Exception("千里眼上传时千里眼宾馆代码不能为空，必填");
                        }
                    }
                }
                // FzkDKF serializes its event targets instead of calling SaveHXml, and stores Yt
                // as "50" whatever the enum's value. An empty Thevnets list saves nothing, and
                // Thevnets must not be null.
                if (yt.Equals(BusinessType.FzkDKF))
                {
                    if (hXmlUpdown.Thevnets.Count > 0)
                    {
                        List<MELREVIO.Server.NewModel.Hotel.THEventTarget> lsTarget = hXmlUpdown.Thevnets;
                        hXmlUpdown.Flag = 0;
                        hXmlUpdown.Num = 0;
                        hXmlUpdown.Yt = "50";
                        MELREVIO.Server.Models.CloudXml.UploadIntegralRoomTarget uploadIntegralRoomTarget = new MELREVIO.Server.Models.CloudXml.UploadIntegralRoomTarget();
                        uploadIntegralRoomTarget.IntegralRoomTargets = new List<MELREVIO.Server.Models.CloudXml.integralRoomTarget>();
                        foreach (MELREVIO.Server.NewModel.Hotel.THEventTarget target in lsTarget)
                        {
                            // Each target is tagged with the other hotel code. Id and TargetType
                            // are cast to int.
                            MELREVIO.Server.Models.CloudXml.integralRoomTarget integralRoomTarget = new MELREVIO.Server.Models.CloudXml.integralRoomTarget();
                            integralRoomTarget.HotelCode = hXmlUpdown.QlyHotelcode;
                            integralRoomTarget.AactivitiesId = target.EventCode;
                            integralRoomTarget.PmsId = (int)target.Id;
                            integralRoomTarget.TargetCode = target.TargetCode;
                            integralRoomTarget.TargetType = (int)target.TargetType;
                            uploadIntegralRoomTarget.IntegralRoomTargets.Add(integralRoomTarget);
                        }
                        // The action goes through the same code-to-word mapping as the XML path
                        // before serialization.
                        uploadIntegralRoomTarget.Action = Getaction(action);
                        string xmlstr =
                            Serializer(typeof (MELREVIO.Server.Models.CloudXml.UploadIntegralRoomTarget), uploadIntegralRoomTarget);
                        hXmlUpdown.SXml = xmlstr;
                        SaveHXmlUpdown(hXmlUpdown);
                    }
                }
                else
                {
                    // Flag and Num are reset to 0 and Yt is set to the type number on the caller's
                    // object, before the XML is built.
                    hXmlUpdown.Flag = 0;
                    hXmlUpdown.Num = 0;
                    hXmlUpdown.Yt = Convert.ToString((int)yt);
                    string qlyhotelcode = hXmlUpdown.QlyHotelcode;
                    // Full-width commas become ASCII commas so SqlInList splits the id list
                    // correctly. whereid must not be null.
                    whereid = whereid.Replace("，", ",");
                    string hotelcodeStr = string.Empty;
                    string sonStr = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><upload>";
                    hotelcodeStr = "<hotelCode>" + qlyhotelcode + "</hotelCode>";
                    // && binds tighter than ||. So the <hotelCode> element is left out either for
                    // an insert ("1") of FzkHotel, or for SyncHotel with any action.
                    if ((action.Equals("1")) && yt.Equals(MELREVIO.Server.Models.Hotel.Bussinesstype.BusinessType.FzkHotel) ||
                        yt.Equals(MELREVIO.Server.Models.Hotel.Bussinesstype.BusinessType.SyncHotel))
                    {
                        hotelcodeStr = string.Empty;
                    }
                    sonStr += hotelcodeStr;
                    sonStr += "<objs>";
                    // An empty fragment means no mapping rows or no data rows. In that case
                    // nothing is saved and the method returns without error.
                    string UpdownXml = SaveHXml(hXmlUpdown, yt, action, whereid, whereparame1, whereparame2, islink);
                    if (!string.IsNullOrEmpty(UpdownXml))
                    {
                        sonStr += UpdownXml;
                        // The envelope is closed only when a fragment exists, so a stored SXml
                        // always has matching <upload> and <objs> tags.
                        sonStr += "</objs></upload>";
                        hXmlUpdown.SXml = sonStr;
                        SaveHXmlUpdown(hXmlUpdown);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("千里眼保存数据上传失败:业务为" + yt.ToString() + ex.Message);
            }
        }
        /// <summary>
        /// Queues an update (action "3") of type Order, with ThirdOrderNo as whereparame1, InState1
        /// as whereparame2, and an empty id list. When u_qlycode is empty, nothing is queued, but
        /// SUCCESS is still returned.
        /// </summary>
        public string SetOrderByAl(TUOrder uOrder, string hotelCode, string u_qlycode)
        {
            try
            {
                if (!string.IsNullOrEmpty(u_qlycode))
                {
                    THXmlUpdown hXmlUpdown = new THXmlUpdown();
                    hXmlUpdown.Hotelcode = hotelCode;
                    hXmlUpdown.QlyHotelcode = u_qlycode;
                    SaveHXmlUpdown(hXmlUpdown, BusinessType.Order, "3", string.Empty, uOrder.ThirdOrderNo, uOrder.InState1, string.Empty);
                }
                return Constants.SUCCESS;
            }
            catch (Exception ex)
            {
                // Rethrows only the message from the upload call, whose text already names the
                // business type.
                throw new Exception(ex.Message);
            }
        }
    }
}
