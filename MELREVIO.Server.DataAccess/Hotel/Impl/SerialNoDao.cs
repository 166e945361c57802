/*
 * Serial and bill numbers are read through the THSerialMap statements, which take either a code
 * string or a THSerial model. SearchSerial returns the matching THSerial rows, and serial rows are
 * saved and updated as well. The two lookups take the first row's SerialCode and return null when
 * nothing matches.
 */
using System;
using System.Collections.Generic;
using MELREVIO.Server.Core.DataAccess.Impl;
using MELREVIO.Server.DataAccess.Hotel;
using MELREVIO.Server.Core.Common.Utils;
using MELREVIO.Server.Models.Hotel;
using System.Collections;
namespace MELREVIO.Server.DataAccess.Hotel.Impl
{
    public class SerialNoDao : BaseDao, ISerialNoDao
    {
        public string GetSerialNo(string code)
        {
            // The raw code string itself is the statement parameter.
            IList<THSerial> result = this.ExecuteQueryForList<THSerial>("THSerialMap.GetSerialNo", code);
            // Both a null list and an empty list map to a null result, so callers must handle
            // null.
            if (result == null || result.Count == 0)
            {
                return null;
            }
            // Only the first row is used; any further rows are ignored.
            return result[0].SerialCode;
        }

        /// <summary>
        /// 获取单据号
        /// </summary>
        /// <param name="hSerial"></param>
        /// <returns></returns>
        public string GetBillNo(THSerial hSerial)
        {
            // Takes the same first-row-or-null path as GetSerialNo, but with a THSerial model as
            // the parameter.
            IList<THSerial> result = this.ExecuteQueryForList<THSerial>("THSerialMap.GetBillNo", hSerial);
            if (result == null || result.Count == 0)
            {
                return null;
            }
            return result[0].SerialCode;
        }
        public bool SaveSerial(THSerial hSerial)
        {
            // The unboxing cast needs a boxed Int64 from the insert helper before Utils.longtobool
            // converts it.
            Int64 pk = ((Int64)this.ExecuteInsert("THSerialMap.InsertTHSerial", hSerial));
            return Utils.longtobool(pk);
        }

        /// <summary>
        /// 查询多个条件
        /// </summary>
        /// <param name="hSerial"></param>
        /// <returns></returns>
        public List<THSerial> SearchSerial(THSerial hSerial)
        {
            return (List<THSerial>)this.ExecuteQueryForList<THSerial>("THSerialMap.SelectTHSerial", hSerial);
        }


        /// <summary>
        /// 修改序列编码
        /// </summary>
        /// <param name="hSerial"></param>
        /// <returns></returns>
        public bool UpdateSerial(THSerial hSerial)
        {
            // The bool reflects only the affected-row count, via Utils.inttobool.
            int rows = this.ExecuteUpdate("THSerialMap.UpdateTHSerial", hSerial);
            return Utils.inttobool(rows);
        }

    }
}
