using System.Collections.Generic;
using MELREVIO.Server.NewModel.ApiPolice;

namespace MELREVIO.Server.Business.ApiPolice
{
    /// <summary> 客人&amp;公安日志信息接口 </summary>
    public interface ITGuestInfoLogBusiness
    {

        /// <summary> 客人&amp;公安日志信息接口查询 </summary>
        List<TGuestInfoLog> SearchTGuestInfoLog(TGuestInfoLog TGuestInfoLog);


        /// <summary> 客人&amp;公安日志信息接口删除 </summary>
        bool DeleteTGuestInfoLog(TGuestInfoLog TGuestInfoLog);

        /// <summary> 客人&amp;公安日志信息接口编辑 </summary>
        bool UpdateTGuestInfoLog(TGuestInfoLog TGuestInfoLog);

        /// <summary> 客人&amp;公安日志信息接口增加 </summary>
        bool SaveTGuestInfoLog(TGuestInfoLog TGuestInfoLog);

    }
}
