/*
 * Shows a new self-closing tip window on each call; the field keeps only the latest one, and
 * earlier windows close on their own timers.
 */
using System.Windows;

namespace Common.ShowWindow
{
    public static class PopupWindowExtension
    {
        private static PopupWindow _popup;

        public static void Show(string tipContent)
        {
            _popup = new PopupWindow {tbContent = {Text = tipContent}};
            _popup.Show();
        }
    }
}
