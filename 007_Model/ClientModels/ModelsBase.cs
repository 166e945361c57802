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
            return _values.TryGetValue(propertyName, out value) ? (T)value : default(T);
        }

        protected void Set<T>(T value, [CallerMemberName] string propertyName = null)
        {
            _values[propertyName] = value;
            RaisePropertyChanged(propertyName);
        }
    }
}
