/*
 * WCF service contract for THSysConstant hotel parameter records, plus four parameterless
 * operations that return only a bool. Every member carries OperationContract, so clients can call
 * all of them over the service endpoint.
 */
using System.Collections.Generic;
using System.ServiceModel;

using MELREVIO.Server.Models.Hotel;


namespace MELREVIO.Server.Service.Hotel
{
     [ServiceContract]
    public interface ISysConstantService
    {
         /// <summary>
         /// 查询酒店酒店参数信息
         /// </summary>
        [OperationContract]
        List<THSysConstant> SearchHSysConstants(THSysConstant hSys);

        /// <summary>
        /// Has the same signature as SearchHSysConstants; which rows it returns and how it filters
        /// them is decided entirely by the implementation.
        /// </summary>
        [OperationContract]
        List<THSysConstant> SearchHSysConstantsNew(THSysConstant hSys);

        /// <summary>
        /// A third query with the same THSysConstant argument and list result; use it as its name
        /// stands.
        /// </summary>
        [OperationContract]
        List<THSysConstant> LS_SearchHSysConstants(THSysConstant hSys);

         /// <summary>
         /// 根据用户编码更新，如果返回true则成功，返回false则为失败
         /// </summary>
        [OperationContract]
        bool UpdateHSysConstant(THSysConstant hSys);



        /// <summary>
        /// Sends the whole list in one message instead of one UpdateHSysConstant call per record,
        /// and a single bool reports on the batch.
        /// </summary>
        [OperationContract]
        bool BatchUpdateHSysConstant(List<THSysConstant> hSys);
        /// <summary>
        /// 管家补钟
        /// </summary>
        [OperationContract]
        bool HousekeepingSet();

        /// <summary>
        /// 判断酒店是否启用管家补钟
        /// </summary>
        [OperationContract]
        bool SearchHouseSet();

        /// <summary>
        /// Takes no input from the caller, so anything it acts on must come from server-side state.
        /// </summary>
        [OperationContract]
        bool HouseTx();

         /// <summary>
         ///批量将前天的可用可销的余量都改成0
         /// </summary>

         [OperationContract]
         bool WhouseZero();

       
    }

    
}
