using System.Collections.Generic;
using System.ServiceModel;
using MELREVIO.Server.Models.User;
using System.Collections;
using MELREVIO.Server.Models.Utils;
using MELREVIO.Server.NewModel.Hotel;

namespace MELREVIO.Server.Service.User
{
    /// <summary>
    /// The contract name is taken from the interface name. Renaming it changes what clients bind
    /// to.
    /// </summary>
    [ServiceContract]
    public interface IUnitMediService
    {
        /*Protocol单位协议相关*/

        /// <summary>
        /// 查询协议单位
        /// </summary>
        /// <param name="uProtocolUnit"></param>
        /// <returns></returns>
        [OperationContract]
        List<TUProtocolUnit> SearchUProtocolUnit(TUProtocolUnit uProtocolUnit);



        /// <summary>
        /// This has the same signature as SearchUProtocolUnit. WCF forbids two operations with one
        /// name, so variants use a prefix or suffix instead of overloads.
        /// </summary>
        [OperationContract]
        List<TUProtocolUnit> LS_SearchUProtocolUnit(TUProtocolUnit uProtocolUnit);


        /// <summary>
        /// 根据协议单位号、单位号查询协议单位
        /// </summary>
        [OperationContract]
        List<TUProtocolUnit> SearchUProtocolUnitNew(TUProtocolUnit uProtocolUnit);

        /// <summary>
        /// 查询协议单位，分页
        /// </summary>
        /// <param name="uProtocolUnit"></param>
        /// <param name="pageUtil">分页</param>
        /// <returns></returns>
        [OperationContract]
        Page<TUProtocolUnit> SearchUProtocolUnitPage(TUProtocolUnit uProtocolUnit, PageUtil pageUtil);

        /// <summary>
        /// This is the same prefixed pattern, applied to the paged search.
        /// </summary>
        [OperationContract]
        Page<TUProtocolUnit> LS_SearchUProtocolUnitPage(TUProtocolUnit uProtocolUnit, PageUtil pageUtil);
        /// <summary>
        /// 查询协议单位
        /// </summary>
        /// <param name="uProtocolUnit"></param>
        /// <returns></returns>
        [OperationContract]
        IList<Hashtable> QueryUProtocolUnit(TUProtocolUnit uProtocolUnit);

        /// <summary>
        /// 查询协议单位
        /// </summary>
        /// <param name="uProtocolUnit"></param>
        /// <returns></returns>
        [OperationContract]
        IList<Hashtable> QueryUProtocolUnitFeat(TUProtocolUnit uProtocolUnit);

        /// <summary>
        /// 保存协议单位
        /// </summary>
        /// <param name="uProtocolUnit"></param>
        /// <returns></returns>
        [OperationContract]
        bool SaveUProtocolUnit(TUProtocolUnit uProtocolUnit);

        /// <summary>
        /// 修改协议单位
        /// </summary>
        /// <param name="uProtocolUnit"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateUProtocolUnit(TUProtocolUnit uProtocolUnit);

        /// <summary>
        /// 删除协议单位
        /// </summary>
        /// <param name="uProtocolUnit"></param>
        /// <returns></returns>
        [OperationContract]
        string DeleteUProtocolUnit(TUProtocolUnit uProtocolUnit);

        /// <summary>
        /// 添加、修改协议单位
        /// </summary>
        /// <param name="protocolUnit"></param>
        /// <returns></returns>
        [OperationContract]
        string UpdateorAddUProtocolUnit(TUProtocolUnit protocolUnit, List<TUProtocolPrice> protocolPriceList);
         /// <summary>
        /// 添加、修改协议单位
        /// </summary>
        /// <param name="protocolUnit"></param>
        /// <returns></returns>
        [OperationContract]
        string UpdateorAddUProtocolUnit_third(TUProtocolUnit protocolUnit, List<TUProtocolPrice> protocolPriceList);
        /*Medi媒介协议相关*/

        /// <summary>
        /// 查询媒介
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        [OperationContract]
        List<TUMedi> SearchUMedi(TUMedi uMedi);

        /// <summary>
        /// This is a second search over the same type with the same input. The suffix is needed
        /// because WCF does not allow overloads.
        /// </summary>
        [OperationContract]
        List<TUMedi> SearchUMediNew(TUMedi uMedi);

        /// <summary>
        /// 查询媒介，分页
        /// </summary>
        /// <param name="uMedi"></param>
        /// <param name="pageUtil">分页</param>
        /// <returns></returns>
        [OperationContract]
        Page<TUMedi> SearchUMediPage(TUMedi uMedi, PageUtil pageUtil);

        /// <summary>
        /// 查询媒介
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        [OperationContract]
        IList<Hashtable> QueryUMedi(TUMedi uMedi);

        /// <summary>
        /// Rows in the page are Hashtables. Their values must be types the serializer can resolve,
        /// and their keys are not checked by the compiler.
        /// </summary>
        [OperationContract]
        Page<Hashtable> QueryUMediPage(TUMedi uMedi, PageUtil pageUtil);

        /// <summary>
        /// 保存媒介
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        [OperationContract]
        bool SaveUMedi(TUMedi uMedi);

        /// <summary>
        /// 修改媒介
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        [OperationContract]
        bool UpdateUMedi(TUMedi uMedi);

        /// <summary>
        /// 删除媒介
        /// </summary>
        /// <param name="uMedi"></param>
        /// <returns></returns>
        [OperationContract]
        string DeleteUMedi(TUMedi uMedi);

        /// <summary>
        /// 添加、修改媒介
        /// </summary>
        /// <param name="medi"></param>
        /// <returns></returns>
        [OperationContract]
        string UpdateorAddUMedi(TUMedi medi,List<TUMedRakeBack> mediPriceList);

        /// <summary>
        /// The result is untyped rows. Callers depend on the key names that the implementation
        /// chooses.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryUMediFeat(TUMedi uMedi);

        /// <summary>
        /// This is the unpaged form of QuerUMediAccountPage.
        /// </summary>
        [OperationContract]
        IList<Hashtable> QuerUMediAccount(TUMedi uMedi);

        /// <summary>
        /// This is the paged form of QuerUMediAccount. Paging input arrives in PageUtil.
        /// </summary>
        [OperationContract]
        Page<Hashtable> QuerUMediAccountPage(TUMedi uMedi, PageUtil pageUtil);



        /*协议单位与媒介共有方法*/
        /// <summary>
        /// 查询单位的统计信息（预订、在住、未审核等）
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryUnitAttcoun(TUMedi uMedi);

        /// <summary>
        /// 查询单位的统计信息分页（预订、在住、未审核等）
        /// </summary>
        [OperationContract]
        Page<Hashtable> QueryUnitAttcounPage(TUMedi uMedi, PageUtil pageUtil);

        /// <summary>
        /// 查询OTA的统计信息（未结算、已结算、已付清等）
        /// </summary>
        [OperationContract]
        IList<Hashtable> QueryOTAAttcoun(TUMedi uMedi);

        /// <summary>
        /// The declared type is an interface. WCF sends it as a plain collection, so clients
        /// receive an array or list, never the concrete server type.
        /// </summary>
        [OperationContract]
        IList<UnitPerformanceTotal> SelectUnitPerformanceTotal(TUProtocolUnit uProtocolUnit);
    }
}
