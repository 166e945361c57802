// Stand-in for the third-party (big) member platform (携程大会员), which is not part of this source: only the
// members the server (020 HotelService) calls. The platform's cards are kept in a text file (env
// BIGMEMBER_STORE, default <temp>/bigmember.cards), one card a line: card number, balance, points
// (tab-separated). GetMemCard finds a card there; ChangeMemberMoney and ChangeMemberPoint add the (signed)
// amount to its balance or points and write the file back. An unknown card answers null, as the platform does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace MELREVIO.Server.NewModel.ThirdMember
{
    /// <summary>第三方（大会员）平台：会员卡的查询与余额、积分变动</summary>
    public class BigDataByMember
    {
        private static readonly object Gate = new object();

        private static string StorePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("BIGMEMBER_STORE");
                return string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "bigmember.cards") : path;
            }
        }

        private static List<string[]> Load()
        {
            return File.Exists(StorePath)
                ? File.ReadAllLines(StorePath).Select(l => l.Split('\t')).Where(f => f.Length >= 3).ToList()
                : new List<string[]>();
        }

        public Member GetMemCard(string cardcode)
        {
            lock (Gate)
            {
                var card = Load().FirstOrDefault(f => f[0] == cardcode);
                return card == null ? null : new Member { Money = card[1], Point = card[2] };
            }
        }

        public MemberByBlance ChangeMemberMoney(string orderno, string cardno, double money, BigMemberTypeByBlance.Type type)
        {
            return Change(cardno, 1, money);
        }

        public MemberByBlance ChangeMemberPoint(string orderno, string cardno, double point, BigMemberTypeByIntegal.Type type)
        {
            return Change(cardno, 2, point);
        }

        // adds amount to field 1 (balance) or 2 (points) of the card
        private static MemberByBlance Change(string cardno, int field, double amount)
        {
            lock (Gate)
            {
                var cards = Load();
                var card = cards.FirstOrDefault(f => f[0] == cardno);
                if (card == null)
                {
                    return null;
                }
                double old = double.Parse(card[field], CultureInfo.InvariantCulture);
                card[field] = (old + amount).ToString(CultureInfo.InvariantCulture);
                File.WriteAllLines(StorePath, cards.Select(f => string.Join("\t", f)));
                return new MemberByBlance();
            }
        }
    }
}
