// Stand-in for the WebBrowserOnTransparentWindow helper (WebBrowser over a transparent WPF window; not served):
// only the members this project calls, written from its callers (Backstage WisdomWulian).
using System;
using System.Windows;
using WF = System.Windows.Forms;

namespace WebBrowserOnTransparentWindow
{
    /// <summary>WPF-hosted variant; the callers only declare a field of this type.</summary>
    public class WebBrowserOverlay
    {
    }

    /// <summary>
    /// Shows a WinForms WebBrowser in a borderless form laid over the placement target, following its
    /// position and size (a transparent WPF window cannot host the browser itself).
    /// </summary>
    public class WebBrowserOverlayWF
    {
        private readonly FrameworkElement _placementTarget;
        public WF.Form _form;

        public WebBrowserOverlayWF(FrameworkElement placementTarget)
        {
            _placementTarget = placementTarget;
            _form = new WF.Form { FormBorderStyle = WF.FormBorderStyle.None, ShowInTaskbar = false, StartPosition = WF.FormStartPosition.Manual };
            WebBrowser = new WF.WebBrowser { Dock = WF.DockStyle.Fill };
            _form.Controls.Add(WebBrowser);
            placementTarget.LayoutUpdated += (s, e) => Follow();
            placementTarget.IsVisibleChanged += (s, e) => { _form.Visible = placementTarget.IsVisible; Follow(); };
            placementTarget.Unloaded += (s, e) => _form.Hide();
        }

        public WF.WebBrowser WebBrowser { get; private set; }

        private void Follow()
        {
            if (!_form.Visible || PresentationSource.FromVisual(_placementTarget) == null)
            {
                return;
            }
            Point topLeft = _placementTarget.PointToScreen(new Point(0, 0));
            Point bottomRight = _placementTarget.PointToScreen(new Point(_placementTarget.ActualWidth, _placementTarget.ActualHeight));
            _form.SetBounds((int)topLeft.X, (int)topLeft.Y, (int)Math.Max(0, bottomRight.X - topLeft.X), (int)Math.Max(0, bottomRight.Y - topLeft.Y));
        }
    }
}
