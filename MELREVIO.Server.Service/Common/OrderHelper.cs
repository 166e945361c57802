/*
 * Builds one Hashtable describing an order from its order number, and picks the data source from
 * the order's relation record. A settled order is described through the main order it was settled
 * under. Team main orders take their fields from the team row. Walk-in orders get fixed
 * placeholder values. Closed and in-house orders are copied from the history and current order
 * queries. The branches that build the table by hand add the same keys with placeholders, so
 * callers can read one shape; state, settlement and order-number keys stay those of the requested
 * order.
 */
using MELREVIO.Server.Business.Hotel;
using MELREVIO.Server.Business.Room;
using MELREVIO.Server.Business.User;
using MELREVIO.Server.Core.Common;
using MELREVIO.Server.Models.Hotel;
using MELREVIO.Server.Models.Room;
using MELREVIO.Server.Models.User;
using System;
using System.Collections;
using System.Linq;

namespace MELREVIO.Server.Service.Common
{
    public class OrderHelper
    {
        /// <summary>
        /// 根据订单号查询订单信息
        /// </summary>
        /// <param name="orderNo">订单编号</param>
        public Hashtable GetOrderInfoByOrderNo(string orderNo)
        {
            #region 前期准备
            IUOrderRelaBusiness _orderRela = SpringContextHolder<IUOrderRelaBusiness>.GetObject("UOrderRelaBusiness");
            IUTeamBusiness _orderTeam = SpringContextHolder<IUTeamBusiness>.GetObject("UTeamBusiness");
            IUHistoryOrderBusiness _historyOrder = SpringContextHolder<IUHistoryOrderBusiness>.GetObject("UHistoryOrderBusiness");
            IUOrderBusiness _normalOrder = SpringContextHolder<IUOrderBusiness>.GetObject("UOrderBusiness");
            IHStandardBusiness standardBusiness = SpringContextHolder<IHStandardBusiness>.GetObject("HStandardBusiness");
            IRHourRoomBusiness hourRoomBusiness = SpringContextHolder<IRHourRoomBusiness>.GetObject("RHourRoomBusiness");
            IRSpecialRoomBusiness specialRoomBusiness = SpringContextHolder<IRSpecialRoomBusiness>.GetObject("RSpecialRoomBusiness");
            // This filter holds the requested order number for the history and current-order
            // queries. The settled branch refills it with the main order's number before its own
            // query.
            Hashtable _condition = new Hashtable();
            _condition.Add("OrderNo", orderNo); 
            Hashtable orderInfo = new Hashtable();
            #endregion

            // First throws when no relation row exists for the number, so an unknown order raises
            // an exception instead of returning an empty table.
            TUOrderRela rela = (_orderRela.SearchUOrderRela(new TUOrderRela { OrderNo = orderNo })).First();//关系表
            // InvoicState "2" marks an order settled under another one. Descriptive fields then
            // come from the main order at RelatedOrderNo, while in_state, invoic_state, rela_code
            // and order_no keep the requested order's values.
            if (rela.InvoicState == "2")//如果结算主订单表是
            {
                TUOrderRela mainRela = (_orderRela.SearchUOrderRela(new TUOrderRela { OrderNo = rela.RelatedOrderNo })).First();//结算订单主订单表
                if (mainRela.MainMark == "1")//如果结算主订单是团单主单
                {
                    // The team row is found by the main order's RelaCode, not the child's, so
                    // every child settled under one team main shows the team's details.
                    var teamInfo = (_orderTeam.SelectTUOrderTeam(new TUTeam { RelaCode = mainRela.RelaCode })).First();
                    orderInfo.Add("name", teamInfo["team_name"]);
                    orderInfo.Add("cred_no", teamInfo["cred_no"]);
                    orderInfo.Add("check_in_time", teamInfo["in_time"]);
                    orderInfo.Add("out_time", teamInfo["out_time"]);
                    orderInfo.Add("in_state", rela.InState);
                    orderInfo.Add("invoic_state", rela.InvoicState);
                    orderInfo.Add("rela_code", rela.RelaCode);
                    orderInfo.Add("order_no", orderNo);
                    orderInfo.Add("channel", teamInfo["channel"]);
                    orderInfo.Add("market_type", teamInfo["market_type"]);
                    orderInfo.Add("standard_type", teamInfo["standard_type"]);
                    orderInfo.Add("standard", teamInfo["standard"]);
                    orderInfo.Add("activity_code", teamInfo["activity_code"]);
                    // Fields that a team has no value for get empty strings and a zero price, so
                    // the keys match the other branches.
                    orderInfo.Add("third_order_no", "");
                    orderInfo.Add("room_type_title", "");
                    orderInfo.Add("room_no", "");
                    orderInfo.Add("address", "");
                    orderInfo.Add("price", 0);
                    orderInfo.Add("mobile", teamInfo["mobile"]);
                    orderInfo.Add("standard_name", teamInfo["standard_name"]);
                    orderInfo.Add("card_no", teamInfo["card_no"]);

                    orderInfo.Add("unit_name", teamInfo["unit_name"]);
                    orderInfo.Add("medi_name", teamInfo["medi_name"]);
                }
                else if (mainRela.InState == "5")//如果结算主订单是临客登记
                {
                    orderInfo.Add("name", "临客");
                    orderInfo.Add("cred_no", "");
                    // A walk-in main order has no stay dates of its own, so its creation and
                    // settlement times stand in for check-in and check-out.
                    orderInfo.Add("check_in_time", mainRela.CreateTime);
                    orderInfo.Add("out_time", mainRela.InvoicTime);
                    orderInfo.Add("in_state", rela.InState);
                    orderInfo.Add("invoic_state", rela.InvoicState);
                    orderInfo.Add("rela_code", rela.RelaCode);
                    orderInfo.Add("order_no", orderNo);
                    orderInfo.Add("channel", "");
                    orderInfo.Add("third_order_no", "");
                    orderInfo.Add("room_type_title", "");
                    orderInfo.Add("room_no", "");
                    orderInfo.Add("address", "");
                    orderInfo.Add("market_type", "");
                    orderInfo.Add("standard_type", null);
                    orderInfo.Add("standard", "");
                    orderInfo.Add("activity_code", "");
                    orderInfo.Add("standard_name", "");
                    orderInfo.Add("price", 0);
                    orderInfo.Add("mobile", "");
                    orderInfo.Add("card_no", "");

                    orderInfo.Add("unit_name", "");
                    orderInfo.Add("medi_name", "");
                }
                else//如果结算主订单是住客登记
                {
                    // Clearing the filter is required because it already holds the child's
                    // OrderNo, and Hashtable.Add would throw on the duplicate key.
                    _condition.Clear();
                    _condition.Add("OrderNo", mainRela.OrderNo);
                    // Example: child A is settled under B, which is a guest stay. The history row
                    // of B is returned with in_state, invoic_state and rela_code taken from A and
                    // order_no set to A. The indexer is used here because it replaces existing
                    // keys where Add would throw.
                    orderInfo = (_historyOrder.SearchNormalHistoryOrderInfo(_condition)).First();
                    orderInfo["in_state"] = rela.InState; //将子订单的入住状态赋值给结算单
                    orderInfo["invoic_state"] = rela.InvoicState;
                    orderInfo["rela_code"] = rela.RelaCode;
                    orderInfo["order_no"] = orderNo;
                }
            }
            else if ("1".Equals(rela.MainMark) && "2".Equals(rela.GroupMark)) //团单主单
            {
                var teamInfo = (_orderTeam.SelectTUOrderTeam(new TUTeam { RelaCode = rela.RelaCode })).First();
                orderInfo.Add("name", teamInfo["team_name"]);
                orderInfo.Add("cred_no", teamInfo["cred_no"]);
                orderInfo.Add("check_in_time", teamInfo["in_time"]);
                orderInfo.Add("out_time", teamInfo["out_time"]);
                orderInfo.Add("in_state", rela.InState);
                orderInfo.Add("invoic_state", rela.InvoicState);
                orderInfo.Add("rela_code", rela.RelaCode);
                orderInfo.Add("order_no", orderNo);
                orderInfo.Add("channel", teamInfo["channel"]);
                orderInfo.Add("market_type", teamInfo["market_type"]);
                orderInfo.Add("standard_type", teamInfo["standard_type"]);
                orderInfo.Add("standard", teamInfo["standard"]);
                orderInfo.Add("activity_code", teamInfo["activity_code"]);
                orderInfo.Add("third_order_no", "");
                orderInfo.Add("room_type_title", "");
                orderInfo.Add("room_no", "");
                orderInfo.Add("address", "");
                orderInfo.Add("price", 0);
                orderInfo.Add("mobile", teamInfo["mobile"]);
                orderInfo.Add("standard_name", teamInfo["standard_name"]);
                orderInfo.Add("card_no", teamInfo["card_no"]);
                orderInfo.Add("unit_name", teamInfo["unit_name"]);
                orderInfo.Add("medi_name", teamInfo["medi_name"]);
            }
            else if ("4".Equals(rela.InState) && !"2".Equals(rela.InvoicState))//已关闭并且没有进行过结算的
            {
                orderInfo = (_historyOrder.SearchNormalHistoryOrderInfo(_condition)).First();
            }
            else if ("5".Equals(rela.InState))//临客登记订单
            {
                orderInfo.Add("name", "临客");
                orderInfo.Add("cred_no", "");
                // As in the settled walk-in case, the creation and settlement times stand in for
                // the stay dates, but here from the order's own relation row.
                orderInfo.Add("check_in_time", rela.CreateTime);
                orderInfo.Add("out_time", rela.InvoicTime);
                orderInfo.Add("in_state", rela.InState);
                orderInfo.Add("invoic_state", rela.InvoicState);
                orderInfo.Add("rela_code", rela.RelaCode);
                orderInfo.Add("order_no", orderNo);
                orderInfo.Add("channel", "");
                orderInfo.Add("third_order_no", "");
                orderInfo.Add("room_type_title", "");
                orderInfo.Add("room_no", "");
                orderInfo.Add("address", "");
                orderInfo.Add("market_type", "");
                orderInfo.Add("standard_type", null);
                orderInfo.Add("standard", "");
                orderInfo.Add("activity_code", "");
                orderInfo.Add("standard_name", "");
                orderInfo.Add("price", 0);
                orderInfo.Add("mobile", "");
                orderInfo.Add("card_no", "");

                orderInfo.Add("unit_name", "");
                orderInfo.Add("medi_name", "");
            }
            else if ("3".Equals(rela.InState))//住客登记订单
            {
                // InState "3" is a guest still in house, so the row comes from the current orders
                // rather than from history.
                orderInfo = (_normalOrder.SearchNormalOrderInfo(_condition)).First();
            }
            // If no branch matches, the table comes back empty. For example, InvoicState "1",
            // MainMark "0" and InState "2" returns an empty table.
            return orderInfo;
        }
    }
}
