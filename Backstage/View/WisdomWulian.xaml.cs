/*
 * Embeds an external web page in the view, using a Windows Forms WebBrowser that
 * WebBrowserOverlayWF hosts over a placement element. The page address comes from the WulianUri
 * app setting plus a query built from the current user's hotel record. The WPF WebBrowser helpers
 * set the ActiveX Silent property through reflection so that script errors do not raise dialogs.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Model;
using Model.ServiceConnect;
using Model.HotelService;
using Backstage.ViewModel;
using System.Configuration;
using System.Reflection;
using WebBrowserOnTransparentWindow;
using WF= System.Windows.Forms;
namespace Backstage.View
{
    /// <summary>
    /// WisdomWulian.xaml 的交互逻辑
    /// </summary>
    public partial class WisdomWulian : UserControl
    {
        public WebBrowser wb;
        public WebBrowserOverlay wbo;

        public WF.WebBrowser wbWF;
        public WebBrowserOverlayWF wboWF;

        /// <summary>
        /// The template has four placeholders, filled in the constructor in this order: partnerId,
        /// hotelId, factory and token.
        /// </summary>
        private string uri =ConfigurationManager.AppSettings["WulianUri"]+ "?partnerId={0}&hotelId={1}&factory={2}&token={3}";

        public WisdomWulian()
        {
            InitializeComponent();
            //酒店编码：qlyhotelcode 
            //分店编码：linkcode
            THUser user = Common.User.GetUser();
            // Looks up the hotel by the logged-in user's hotel code; the first match supplies
            // hotelId and factory, and FirstOrDefault yields null when nothing matches.
            THHotel curHotel = HotelConnect.SearchHHotel(new THHotel()
            {
                _hotel_code = user._hotel_code
            }).FirstOrDefault();
            string hotelId = curHotel._qlyhotelcode;
            string factory =curHotel._link_code;

            string partnerId = "PARTNER_ID";
            string token = "token";


            uri = string.Format(uri, partnerId, hotelId, factory, token);


            wboWF = new WebBrowserOverlayWF(this._webBrowserPlacementTarget);
            // The overlay form starts hidden, and the browser is set to suppress script errors and
            // disable its context menu and shortcuts before the first navigation.
            wboWF._form.Visible = false;
            wbWF = wboWF.WebBrowser;
            wbWF.ScriptErrorsSuppressed = true;
            wbWF.IsWebBrowserContextMenuEnabled = false;
            wbWF.WebBrowserShortcutsEnabled = false;
            wbWF.Navigate(new Uri(uri));


            this.DataContext = new WisdomWulianVM();
        }

        private void wb_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            SetWebBrowserSilent(sender as WebBrowser, true); 
        }

        private bool ExtendFrameControl_oncontextmenu()
        {
            // Suppress the WebBrowser control context menu that appears 
            // when the user right-clicks the WebBrowser control.
            return false;
        }

        private void SetWebBrowserSilent(WebBrowser webBrowser, bool silent)
        {
            // _axIWebBrowser2 is a non-public field of the WPF WebBrowser; if the field is absent
            // or not yet set, the method returns without changing anything.
            FieldInfo fi = typeof(WebBrowser).GetField("_axIWebBrowser2",
                     BindingFlags.Instance | BindingFlags.NonPublic);
            if (fi != null)
            {
                object browser = fi.GetValue(webBrowser); // Get the WebBrowser control's native ActiveX object value
                if (browser != null)
                {
                    // Use the wrapper class's type to set the silent property.Setting the silence property to true
                    // causes WebBrowser script errors to be suppressed.
                    browser.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, browser, new object[] { silent });
                }
            }
 
        }


    }
}
