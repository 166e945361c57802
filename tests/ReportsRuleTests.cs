/*
 * Builds one set of business figures and copies them by reflection onto the day report's
 * THBusiness and onto three THSumBusiness instances. It then runs the day, month, year and period
 * computations of BusinessByCompute over those copies. Every derived figure of all four reports is
 * checked against the same expected values. A second test nulls the optional takings and empties
 * the room counts, and a third splits a drill-down link into parameters.
 */
using System;
using System.Collections.Generic;
using Model.HotelModels;
using Model.HotelService;
using Reports.Common;
using Xunit;

namespace Hotel.Tests
{
    // 营业分析报表（日、月、年、时段）各项由 BusinessByCompute 按营业数据算出；四张报表各有一份计算，同一组数据须得同样结果。
    public class ReportsRuleTests
    {
        /// <summary>
        /// Each key must name a float? property of both THBusiness and THSumBusiness, since Fill
        /// looks every key up on whichever type it fills.
        /// </summary>
        private static Dictionary<string, float?> Figures()
        {
            return new Dictionary<string, float?>
            {
                { "_full_room_fee", 5000 }, { "_half_room_fee", 400 }, { "_hour_room_fee", 300 }, { "_discount_room_fee", 200 }, { "_extra_room_fee", 100 },
                { "_minbar_fee", 50 }, { "_bathroom_fee", 30 }, { "_catering_fee", 700 }, { "_damages_fee", 20 }, { "_meeting_fee", 500 },
                { "_tel_fee", 10 }, { "_others_fee", 40 }, { "_rich_fee", 150 },
                { "_stage_cash", 3000 }, { "_stage_card", 2000 }, { "_stage_cheque", 500 }, { "_stage_member_card", 400 }, { "_stage_ledge", 300 },
                { "_stage_free", 100 }, { "_stage_voucher", 50 }, { "_stage_others", 25 }, { "_third_consume", 75 }, { "_ali_pay", 600 }, { "_wechat_pay", 700 },
                { "_stage_old_balance", 250 }, { "_member_cash", 1000 }, { "_member_card", 200 }, { "_member_present", 50 },
                { "_unit_medi_card", 100 }, { "_unit_medi_cash", 200 }, { "_unit_medi_cheque", 300 }, { "_turn_receivables_unit", 120 }, { "_turn_receivables_medi", 80 },
                { "_receivable_recovery_cash", 10 }, { "_receivable_recovery_card", 20 }, { "_receivable_recovery_cheque", 30 },
                { "_receivable_recovery_wechat_pay", 40 }, { "_receivable_recovery_ali_pay", 50 }, { "_receivable_recovery_zdy", 60 },
                { "_private_room_total", 30 }, { "_team_room_total", 6 }, { "_all_room_total", 70 }, { "_available_room_total", 64 }
            };
        }

        private static T Fill<T>(Dictionary<string, float?> figures) where T : new()
        {
            var data = new T();
            foreach (var figure in figures)
            {
                // A key with no matching property makes GetProperty return null, so SetValue
                // throws and the test fails before any computation runs.
                typeof(T).GetProperty(figure.Key).SetValue(data, figure.Value, null);
            }
            return data;
        }

        // 日报（ComputeBydayItems）、月报、年报、时段报表的计算结果
        private static IEnumerable<object> ComputeAll(Dictionary<string, float?> figures)
        {
            // The day computation writes its results into the report it is given, so the report
            // object itself goes into the list.
            var day = new HBusinessReports { TuBusiness = Fill<THBusiness>(figures) };
            BusinessByCompute.ComputeBydayItems(day);
            var compute = new BusinessByCompute();
            // The month computation is static and returns its report, while year and period use an
            // instance; each gets a fresh copy so no run sees another's output.
            var month = BusinessByCompute.ComputeByMonthItems(new HSumBusinessReports { ThSumBusiness = Fill<THSumBusiness>(figures) });
            var year = compute.ComputeByyearItems(new HSumBusinessReports { ThSumBusiness = Fill<THSumBusiness>(figures) });
            var period = new HSumBusinessReports { ThSumBusiness = Fill<THSumBusiness>(figures) };
            // Like the day computation, the period computation fills the report in place rather
            // than returning one.
            compute.ComputeByperiodItems(period);
            return new object[] { day, month, year, period };
        }

        /// <summary>
        /// The expected values come in pairs of property name then value, so the loop steps by two.
        /// </summary>
        private static void AssertFigures(object report, params object[] expected)
        {
            for (int i = 0; i < expected.Length; i += 2)
            {
                var name = (string)expected[i];
                var value = report.GetType().GetProperty(name).GetValue(report, null);
                // A null result always fails; otherwise a gap under 0.005 passes, which accepts
                // figures rounded to two decimals such as 51.43.
                Assert.True(value != null && Math.Abs(Convert.ToDouble(value) - Convert.ToDouble(expected[i + 1])) < 0.005,
                    string.Format("{0} {1}: {2}, expected {3}", report.GetType().Name, name, value, expected[i + 1]));
            }
        }

        [Fact]
        public void BusinessFiguresFollowTheReportFormulas()
        {
            foreach (var report in ComputeAll(Figures()))
            {
                // Revenues is 6000 room plus 80 bar plus catering 700, damages 20, meeting 500,
                // telephone 10, others 40 and rich 150, giving 7500. FrontGathering is the ten
                // takings, 7675, less third-party 75, giving 7600.
                AssertFigures(report,
                    "RoomRevenue", 6000,            // 全天+半天+钟点+优惠+加收房费
                    "GuestRoomBar", 80,             // 小酒吧+浴室
                    "FrontGathering", 7600,         // 前台各收款（含支付宝、微信）减第三方消费
                    "Revenues", 7500,               // 客房收入+各项消费
                    "GuestAccountCurr", 100,        // 前台现收 - 营业收入
                    "GuestAccount", 350,            // 本期 + 上期结余
                    "MembershipValue", 1250,
                    "MemberPrepaidConsumption", 400,
                    "UnitMediAdvances", 600,
                    "TurnReceivable", 200,
                    "ReceivableRecovery", 210,
                    "RoomSalesNum", 36,             // 散客+团队出租间数
                    "OccupancyOfSum", 51.43,        // 36/70，百分比两位
                    "OccupancyOfAvailable", 56.25,  // 36/64（可用房）
                    "AveragePrice", 166.67,         // 6000/36
                    "AverageRevenue", 85.72);       // 出租率 × 均价
            }
        }

        [Fact]
        public void MissingOptionalTakingsCountAsNothingAndNoRoomsGiveZeroRates()
        {
            var figures = Figures();
            // With rich_fee null, Revenues drops by 150 to 7350, and ReceivableRecovery keeps only
            // cash, card and cheque, 10+20+30=60.
            foreach (var optional in new[] { "_rich_fee", "_stage_old_balance", "_receivable_recovery_wechat_pay", "_receivable_recovery_ali_pay", "_receivable_recovery_zdy" })
            {
                figures[optional] = null;
            }
            figures["_private_room_total"] = 0;
            figures["_team_room_total"] = 0;
            figures["_all_room_total"] = 0;
            // The total room count is zero and the available count is null, so both occupancy
            // divisors are empty and both rates must come out as 0 rather than fail.
            figures["_available_room_total"] = null;
            foreach (var report in ComputeAll(figures))
            {
                // GuestAccount is 250 because the current balance becomes 7600-7350=250 and the
                // null old balance adds nothing.
                AssertFigures(report, "Revenues", 7350, "GuestAccount", 250, "ReceivableRecovery", 60,
                    "OccupancyOfSum", 0, "OccupancyOfAvailable", 0, "AveragePrice", 0, "AverageRevenue", 0);
            }
        }

        [Fact]
        public void DrillDownLinkSplitsIntoParameters()
        {
            // The link is split at '&' into key=value pairs, keyed by the text before '='.
            var parameters = CommStaticMethod.HyperLinkToDictionary("hotel_code=H001&begin=2024-03-01");
            Assert.Equal(2, parameters.Count);
            Assert.Equal("H001", parameters["hotel_code"]);
            Assert.Equal("2024-03-01", parameters["begin"]);
        }
    }
}
