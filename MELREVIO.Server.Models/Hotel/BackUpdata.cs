/*
 * Carries one string under the contract name _bkpath, with no check applied to its format.
 */
using System;
using System.Runtime.Serialization;

namespace MELREVIO.Server.Models.Hotel
{
    // 数据备份参数 (备份路径)
    [DataContract]
    public class BackUpdata
    {
        [DataMember] private string _bkpath;
        public string Bkpath { get { return _bkpath; } set { _bkpath = value; } }
    }
}
