/*
 * Service clients that take their binding and endpoint address from ServiceChannel, with both
 * contracts addressed under the HotelService name. Each operation is wrapped so the ServiceChannel
 * session header travels with the call. Every wrapper keeps the same order: open an
 * OperationContextScope on the client's channel, add the header, then call through Channel and
 * return its result unchanged.
 */
using System.ServiceModel;
using Model.ServiceConnect;

namespace Model.HotelService
{
    /// <summary>
    /// IHotelService 的客户端（地址与会话头按 ServiceChannel 的约定）
    /// </summary>
    public partial class HotelServiceClient : ClientBase<IHotelService>
    {
        public HotelServiceClient()
            : base(ServiceChannel.CreateBinding(), ServiceChannel.CreateAddress("HotelService", typeof(IHotelService)))
        {
        }

        public string ThirdSetsetApiPoliceType(ApiPoliceType apiPoliceType)
        {
            // The scope makes a fresh operation context current for this channel, so the header
            // added next applies only to this call; disposing it restores the previous context,
            // even when the call throws.
            using (new OperationContextScope(InnerChannel))
            {
                // Must run inside the scope and before the call, otherwise the request goes out
                // without the header.
                ServiceChannel.AddSessionHeader();
                return Channel.ThirdSetsetApiPoliceType(apiPoliceType);
            }
        }
    }

    /// <summary>
    /// ISysHzService 的客户端（数据初始化、备份）
    /// </summary>
    public partial class SysHzServiceClient : ClientBase<ISysHzService>
    {
        public SysHzServiceClient()
            : base(ServiceChannel.CreateBinding(), ServiceChannel.CreateAddress("HotelService", typeof(ISysHzService)))
        {
        }

        public bool BackUp()
        {
            using (new OperationContextScope(InnerChannel))
            {
                ServiceChannel.AddSessionHeader();
                return Channel.BackUp();
            }
        }

        public System.Collections.Generic.Dictionary<object, object>[] SearchAllTableName(THSysHz hsys)
        {
            using (new OperationContextScope(InnerChannel))
            {
                ServiceChannel.AddSessionHeader();
                return Channel.SearchAllTableName(hsys);
            }
        }

        public System.Collections.Generic.Dictionary<object, object>[] SearchCloumnByHotelCode(string tablename)
        {
            using (new OperationContextScope(InnerChannel))
            {
                ServiceChannel.AddSessionHeader();
                return Channel.SearchCloumnByHotelCode(tablename);
            }
        }

        public bool InitGetTables(THSysHz name, string busininetype)
        {
            using (new OperationContextScope(InnerChannel))
            {
                ServiceChannel.AddSessionHeader();
                return Channel.InitGetTables(name, busininetype);
            }
        }

        public bool InitGetTable(string hSysHz, string Businesstype)
        {
            using (new OperationContextScope(InnerChannel))
            {
                ServiceChannel.AddSessionHeader();
                return Channel.InitGetTable(hSysHz, Businesstype);
            }
        }
    }
}
