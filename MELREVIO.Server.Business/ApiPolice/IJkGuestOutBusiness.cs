using System.Collections.Generic;
using MELREVIO.Server.NewModel.ApiPolice;

namespace MELREVIO.Server.Business.ApiPolice
{
    /// <summary> 客人&amp;公安退宿接口 </summary>
    public interface IJkGuestOutBusiness
    {

        /// <summary> 客人&amp;公安退宿接口查询 </summary>
        List<JkGuestOut> SearchJkGuestOut(JkGuestOut JkGuestOut);


        /// <summary> 客人&amp;公安退宿接口删除 </summary>
        bool DeleteJkGuestOut(JkGuestOut JkGuestOut);

        /// <summary> 客人&amp;公安退宿接口编辑 </summary>
        bool UpdateJkGuestOut(JkGuestOut JkGuestOut);

        /// <summary> 客人&amp;公安退宿接口增加 </summary>
        bool SaveJkGuestOut(JkGuestOut JkGuestOut);

    }
}
