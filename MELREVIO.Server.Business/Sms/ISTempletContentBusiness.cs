/*
 * Declares the business contract for TSTempletcontent records, with SearchSTempletContent
 * returning typed models, QuerySTempletContent returning Hashtable rows, and delete, update and
 * save returning a bool.
 */
using System.Collections;
using System.Collections.Generic;
using MELREVIO.Server.Models.Sms;

namespace MELREVIO.Server.Business.Sms
{
    /// <summary>
    /// 业务访问层接口
    /// </summary>
    public interface ISTempletContentBusiness
    {
        List<TSTempletcontent> SearchSTempletContent(TSTempletcontent sTempletcontent);
        IList<Hashtable> QuerySTempletContent(TSTempletcontent sTempletcontent);
        bool DeleteSTempletContent(TSTempletcontent sTempletcontent);
        bool UpdateSTempletContent(TSTempletcontent sTempletcontent);
        bool SaveSTempletContent(TSTempletcontent sTempletcontent);
    }
}
