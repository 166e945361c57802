using System.ServiceModel;
using MELREVIO.Server.Models.Hotel;

namespace MELREVIO.Server.Service.Common
{
    /// <summary>
    /// Number generation service. The two generators return the new number as a string, while
    /// UpdateSerial reports success as a bool.
    /// </summary>
    [ServiceContract]
    public interface ISerialNoService
    {
        /// <summary>
        /// 生成单据编号
        /// </summary>
        /// <param name="code">编码</param>
        /// <returns>单据编号</returns>
        [OperationContract]
        string GetSerialNo(string code);

        /// <summary>
        /// 生成单据编号
        /// </summary>
        /// <param name="code">编码</param>
        /// <returns>单据编号</returns>
        [OperationContract]
        string GetBillNo(string code);

        /// <summary>
        /// 更新流水号
        /// </summary>
        /// <param name="thserial">模型</param>
        [OperationContract]
        bool UpdateSerial(THSerial thserial);
    }
}
