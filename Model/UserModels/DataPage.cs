/*
 * Turns any service page contract into one client type by reflection. From reads the List and
 * PageUtil properties by name, so page types from different service namespaces all fit. Item then
 * passes matching items through, maps rows with Rows.To and copies other objects by name. Null
 * pages, lists and page infos all end up as empty values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Model.ServiceConnect;

namespace Model.UserModels
{
    /// <summary>
    /// 分页查询结果：当前页的数据（服务返回的 Hashtable 行转为 T）与分页信息
    /// </summary>
    public partial class DataPage<T>
    {
        private ObservableCollection<T> _list = new ObservableCollection<T>();

        public ObservableCollection<T> List
        {
            get { return _list; }
            // Assigning null stores an empty collection, so List is never null.
            set { _list = value ?? new ObservableCollection<T>(); }
        }

        private Model.HotelService.PageUtil _pageUtil = new Model.HotelService.PageUtil();

        /// <summary>
        /// 服务返回的分页信息（页码、每页行数、总行数；各服务共用 Model.HotelService.PageUtil 契约）
        /// </summary>
        public Model.HotelService.PageUtil PageUtil
        {
            get { return _pageUtil; }
            set { _pageUtil = value ?? new Model.HotelService.PageUtil(); }
        }

        /// <summary>
        /// 由服务返回的 Page 契约（List、PageUtil）生成
        /// </summary>
        public static DataPage<T> From(object page)
        {
            var result = new DataPage<T>();
            if (page == null)
            {
                return result;
            }
            var type = page.GetType();
            // The page type must have properties named exactly List and PageUtil.
            var list = type.GetProperty("List").GetValue(page, null) as IEnumerable;
            var pageUtil = type.GetProperty("PageUtil").GetValue(page, null);
            // A PageUtil from another namespace is copied by name. A null one makes Copy return
            // null, and the setter then substitutes an empty instance.
            result.PageUtil = pageUtil as Model.HotelService.PageUtil ?? Rows.Copy<Model.HotelService.PageUtil>(pageUtil);
            if (list != null)
            {
                result.List = new ObservableCollection<T>(list.Cast<object>().Select(Item));
            }
            return result;
        }

        private static T Item(object item)
        {
            if (item == null || item is T)
            {
                return (T)item;
            }
            var row = item as Dictionary<object, object>;
            // Dictionaries go to Rows.To and every other object to Rows.Copy.
            return (T)(row != null ? Rows.To(typeof(T), row) : Rows.Copy(typeof(T), item));
        }
    }
}
