/*
 * Defines event argument classes for messages, for asking a view to open or close a window, and an
 * empty one for custom notices.
 */
using System;

namespace Common.Event
{
    /// <summary>
    /// 提示消息参数
    /// </summary>
    public class EventHandlerArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// 通知视图打开/关闭窗口的参数
    /// </summary>
    public class ShowEventArgs : EventArgs
    {
        public ShowEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
    }

    /// <summary>
    /// 视图模型通知视图的自定义参数
    /// </summary>
    public class CustomEventArgs : EventArgs
    {
    }
}
