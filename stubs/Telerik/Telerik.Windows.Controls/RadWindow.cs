// Stand-in for Telerik UI for WPF (not served), written from the project's callers: RadWindow as a WPF Window.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadWindow : Window
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(RadWindow),
            new PropertyMetadata(null, (d, e) => ((Window)d).Title = Convert.ToString(e.NewValue)));

        // 窗口标题（XAML 的 Header="…"），显示在 Window.Title 上
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        // 调用方把 Application.Current.MainWindow 以 ContentControl 赋给 Owner
        public new ContentControl Owner
        {
            get { return base.Owner; }
            set { base.Owner = value as Window ?? (value == null ? null : Window.GetWindow(value)); }
        }

        public string PromptResult { get; set; }

        public new event EventHandler<WindowClosedEventArgs> Closed;

        public event EventHandler<WindowPreviewClosedEventArgs> PreviewClosed;

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!e.Cancel && PreviewClosed != null)
            {
                PreviewClosed(this, new WindowPreviewClosedEventArgs());
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (Closed != null)
            {
                Closed(this, new WindowClosedEventArgs());
            }
        }

        // 提示框：模态显示内容，点确定后返回
        public static void Alert(object content)
        {
            Window owner = Application.Current == null ? null : Application.Current.MainWindow;
            string text = Convert.ToString(content);
            if (owner != null && owner.IsVisible)
            {
                MessageBox.Show(owner, text);
            }
            else
            {
                MessageBox.Show(text);
            }
        }
    }

    public class WindowClosedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// This has no Cancel property, so PreviewClosed handlers cannot stop the close here, unlike
    /// with Telerik's args of this name.
    /// </summary>
    public class WindowPreviewClosedEventArgs : EventArgs
    {
    }
}
