/*
 * Turns any sequence, including null, into a new ObservableCollection that holds a copy of its
 * items, so later changes to the source do not reach the bound collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Common.Utils
{
    /// <summary>
    /// 集合扩展
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// 序列转为 ObservableCollection（供界面绑定）；null 得空集合
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return source == null ? new ObservableCollection<T>() : new ObservableCollection<T>(source);
        }
    }
}
