using System.Collections.Generic;
using Newtonsoft.Json;

namespace MELREVIO.Server.Common
{
    /// <summary>
    /// JSON 转换
    /// </summary>
    public static class JesonHandle
    {
        /// <summary>
        /// JSON 数组 → 列表
        /// </summary>
        public static List<T> JSONStringToList<T>(string json)
        {
            return JsonConvert.DeserializeObject<List<T>>(json) ?? new List<T>();
        }
    }
}
