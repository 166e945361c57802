/*
 * Base for client models that keep every property value in one dictionary keyed by the calling
 * property's name. Each property is then one line of Get and Set, and every Set raises
 * PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Model
{
    /// <summary>
    /// 客户端模型基类：属性变更通知；Get/Set 以属性名保存取值，供客户端模型写成一行属性
    /// </summary>
    public class ModelsBase : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected T Get<T>([CallerMemberName] string propertyName = null)
        {
            object value;
            // A property that was never set returns default(T), for example 0 for long and null
            // for string.
            return _values.TryGetValue(propertyName, out value) ? (T)value : default(T);
        }

        /// <summary>
        /// 复制一份：各值照搬，服务契约（_ReserveRoom、_Reserve…）复制成新对象，改副本不影响原对象
        /// </summary>
        protected T Clone<T>() where T : ModelsBase, new()
        {
            var copy = new T();
            foreach (var pair in _values)
            {
                var value = pair.Value;
                // A value whose type lacks DataContract, such as a collection or byte array, goes
                // into the copy as the same reference.
                copy._values[pair.Key] = value != null && value.GetType().IsDefined(typeof(System.Runtime.Serialization.DataContractAttribute), false) ? ServiceConnect.Rows.Copy(value.GetType(), value) : value;
            }
            return copy;
        }

        protected void Set<T>(T value, [CallerMemberName] string propertyName = null)
        {
            // Notifies on every assignment, even when the value has not changed.
            _values[propertyName] = value;
            RaisePropertyChanged(propertyName);
        }
    }
}
