using System.Collections.Generic;
using MELREVIO.Server.NewModel.ApiPolice;

namespace MELREVIO.Server.Business.ApiPolice
{
    /// <summary>
    /// Group and individual guest operations. Every member takes one TGuestInfo as its only
    /// argument, and three report their outcome as a bool.
    /// </summary>
    public interface ITGuestInfoBusinesscs
    {

        /// <summary> 团散客人信息查询 </summary>
        List<TGuestInfo> SearchTGuestInfo(TGuestInfo TGuestInfo);


        /// <summary> 团散客人信息删除 </summary>
        bool DeleteTGuestInfo(TGuestInfo TGuestInfo);

        /// <summary> 团散客人信息编辑 </summary>
        bool UpdateTGuestInfo(TGuestInfo TGuestInfo);

        /// <summary> 团散客人信息增加 </summary>
        bool SaveTGuestInfo(TGuestInfo TGuestInfo);

    }
}
