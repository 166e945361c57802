using System.Collections.Generic;
using System.Collections;
using MELREVIO.Server.Models.User;
using MELREVIO.Server.Models.Utils;

namespace MELREVIO.Server.DataAccess.User
{
    /// <summary>
    /// Data access for TUMedRakeBack records. Four searches cover typed and Hashtable results, each
    /// unpaged and paged. The Hashtable queries also take a Hashtable filter, so neither their
    /// input nor output keys are checked by the compiler.
    /// </summary>
    public interface IUMedRakeBackDao
    {
        /// <summary>
        /// 查询税金
        /// </summary>
        /// <param name="uMedRakeBack">税金实体</param>
        /// <returns>返回税金集合信息</returns>
        List<TUMedRakeBack> SearchUMedRakeBack(TUMedRakeBack uMedRakeBack);

        /// <summary>
        /// 查询税金
        /// </summary>
        /// <param name="uMedRakeBack">税金实体</param>
        /// <param name="pageUtil">分页实体</param>
        /// <returns>返回税金集合信息</returns>
        List<TUMedRakeBack> SearchUMedRakeBackPage(TUMedRakeBack uMedRakeBack, PageUtil pageUtil);

        /// <summary>
        /// 查询税金
        /// </summary>
        /// <param name="hasTable">税金实体</param>
        /// <returns>返回税金集合信息</returns>
        IList<Hashtable> QueryUMedRakeBack(Hashtable hasTable);

        /// <summary>
        /// 查询税金
        /// </summary>
        /// <param name="hasTable"></param>
        /// <param name="pageUtil"></param>
        /// <returns></returns>
        IList<Hashtable> QueryUMedRakeBackPage(Hashtable hasTable, PageUtil pageUtil);

        /// <summary>
        /// 删除税金
        /// </summary>
        /// <param name="uMedRakeBack">税金实体</param>
        /// <returns>返回布尔值，true：删除成功，false：删除失败</returns>
        bool DeleteUMedRakeBack(TUMedRakeBack uMedRakeBack);

        /// <summary>
        /// 修改税金
        /// </summary>
        /// <param name="uMedRakeBack">税金实体</param>
        /// <returns>返回布尔值，true：修改成功，false：修改失败</returns>
        bool UpdateUMedRakeBack(TUMedRakeBack uMedRakeBack);

        /// <summary>
        /// 保存税金
        /// </summary>
        /// <param name="uMedRakeBack">税金实体</param>
        /// <returns>返回布尔值，true：保存成功，false：保存失败</returns>
        bool SaveUMedRakeBack(TUMedRakeBack uMedRakeBack);
    }
}
