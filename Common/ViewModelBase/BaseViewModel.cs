/*
 * Base class for view models. It provides INotifyPropertyChanged raising by name or by property
 * expression, plus IsBusy, DisPlayName and ErrorTip properties that notify on every set. It also
 * has three delegate fields through which a view model asks its view or parent to refresh, open a
 * child window or close one, and a virtual OnDispose hook for when the view closes.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Common.Event;

namespace Common.ViewModelBase
{
    /// <summary>
    /// 视图模型基类：属性变更通知、忙碌状态、显示名称、错误提示
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Use as RaisePropertyChanged(() =&gt; IsBusy) to raise "IsBusy" with the name checked by
        /// the compiler. A body that is not a plain member access raises nothing.
        /// </summary>
        public void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            MemberExpression member = propertyExpression.Body as MemberExpression;
            if (member != null)
            {
                RaisePropertyChanged(member.Member.Name);
            }
        }

        private bool _isBusy;
        /// <summary>
        /// 是否忙碌（加载中）
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            // Every set raises PropertyChanged, even when the value is unchanged.
            set
            {
                _isBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }

        private string _disPlayName;
        /// <summary>
        /// 显示名称（页签标题）
        /// </summary>
        public string DisPlayName
        {
            get { return _disPlayName; }
            set
            {
                _disPlayName = value;
                RaisePropertyChanged("DisPlayName");
            }
        }

        private string _errorTip;
        /// <summary>
        /// 错误提示
        /// </summary>
        public string ErrorTip
        {
            get { return _errorTip; }
            set
            {
                _errorTip = value;
                RaisePropertyChanged("ErrorTip");
            }
        }

        /// <summary>
        /// 通知视图刷新 / 打开子窗口 / 关闭子窗口（视图或父视图模型订阅）
        /// </summary>
        public EventHandler<ShowEventArgs> NotfityViewEvent;
        /// <summary>
        /// These are public delegate fields rather than events, so a subscriber assigning with =
        /// replaces any handler that was there before.
        /// </summary>
        public EventHandler<ShowEventArgs> OpenWindowEvent;
        public EventHandler<ShowEventArgs> CloseWindowEvent;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void OnNotfityViewEvent(ShowEventArgs e)
        {
            NotfityViewEvent?.Invoke(this, e);
        }

        public void OnNotfityOpenWindowEvent(ShowEventArgs e)
        {
            OpenWindowEvent?.Invoke(this, e);
        }

        public void OnNotfityCloseWindowEvent(ShowEventArgs e)
        {
            CloseWindowEvent?.Invoke(this, e);
        }

        /// <summary>
        /// 视图关闭时释放
        /// </summary>
        public virtual void OnDispose()
        {
        }
    }
}
