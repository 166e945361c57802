/*
 * Looks up a hotel's registration code from a code string through the THHotelMap.GetRegisterCode
 * statement.
 */
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class RegisterCodeDao : BaseDao, IRegisterCodeDao
    {
        public string GetRegisterCode(string code)
        {
            var list = ExecuteQueryForList<THHotel>("THHotelMap.GetRegisterCode", code);
            // No match gives null, and when several rows match only the first row's RegCode is
            // returned.
            if (list == null || list.Count == 0) return null;
            return list[0].RegCode;
        }
    }
}
