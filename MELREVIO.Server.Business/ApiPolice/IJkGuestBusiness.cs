using System.Collections.Generic;
using MELREVIO.Server.NewModel.ApiPolice;

namespace MELREVIO.Server.Business.ApiPolice
{
    /// <summary>
    /// Guest record operations. Each call takes a single JkGuest: it is the filter for Search and
    /// the record for Delete, Update and Save.
    /// </summary>
    public interface IJkGuestBusiness
    {

        /// <summary> 宾客信息查询 </summary>
        List<JkGuest> SearchJkGuest(JkGuest JkGuest);


        /// <summary> 宾客信息删除 </summary>
        bool DeleteJkGuest(JkGuest JkGuest);

        /// <summary> 宾客信息编辑 </summary>
        bool UpdateJkGuest(JkGuest JkGuest);

        /// <summary> 宾客信息增加 </summary>
        bool SaveJkGuest(JkGuest JkGuest);

    }
}
