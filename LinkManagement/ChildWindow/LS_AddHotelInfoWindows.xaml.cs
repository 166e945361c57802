/*
 * A Telerik dialog for a hotel's information that builds its view model from a hotel code, binds
 * it, and previews the hotel logo and barcode images the view model already holds as bytes.
 * Choosing an image shows a preview from the file path and stores the file's raw bytes in the view
 * model, while deleting clears both the preview and the bytes. The view model closes the dialog by
 * raising ShowWindowAgain, and the close button first sets its Cancel flag to false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using LinkManagement.ViewModel;
using Telerik.Windows.Controls;
using System.IO;
using Microsoft.Win32;
using System.Windows.Media.Imaging;
using Common;

namespace LinkManagement.ChildWindow
{
    public partial class LS_AddHotelInfoWindows : RadWindow
    {
        /// <summary>
        /// The field is still null when the constructor body runs, so the constructor always
        /// creates a new view model.
        /// </summary>
        LS_AddHotelInfo_ViewModel _vm = null;
        public LS_AddHotelInfoWindows(string hotelcode)
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            if (_vm == null)
            {
                _vm = new LS_AddHotelInfo_ViewModel(hotelcode);
            }
            this.DataContext = _vm;
            // Previews are decoded only for images the view model holds after construction; a null
            // property leaves the image control empty.
            if (_vm.HotelLogo != null)
            {
                ShowHotelIMG(_vm.HotelLogo);
            }
            if (_vm.BarCodeLogo != null)
            {
                ShowBarCodeIMG(_vm.BarCodeLogo);
            }
            // Lets the view model close this window by raising ShowWindowAgain.
            _vm.ShowWindowAgain += new EventHandler(ShowWindowAgain);
        }
        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            _vm.Cancel = false;
            this.Close();
        }

        private void ThHotelTel_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The pattern matches any run of characters other than digits, '.' and '-', and a
            // match marks the input handled, which blocks it: typing "7" or "-" goes through,
            // typing "a" or "#" is dropped.
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("[^0-9.-]+");
            e.Handled = re.IsMatch(e.Text);
        }

        private void UphotelLogo_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as LS_AddHotelInfo_ViewModel;
            }
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "图片(*.jpg;*.png;*.gif;*.bmp;*.jpeg)|*.jpg;*.png;*.gif;*.bmp;*.jpeg";//过滤文件格式；
            // ShowDialog returns a nullable bool, and .Value is true only when the user confirmed
            // a file.
            if (dlg.ShowDialog().Value)
            {
                string fileName = dlg.FileName;
                //设置我们选择的图片到img控件里；
                BitmapImage bitmap = new BitmapImage(new Uri(fileName));
                // The preview loads straight from the file path, while the view model gets the raw
                // file bytes rather than the decoded image.
                this.hotelLogo.Source = bitmap;

                if (!string.IsNullOrWhiteSpace(fileName))
                {
                    // When the view model is read back, ShowHotelIMG decodes these same bytes.
                    byte[] image = File.ReadAllBytes(fileName);
                    _vm.HotelLogo = image;
                }
            }
        }

        private void DeleteHotelLogo_Click(object sender, RoutedEventArgs e)
        {
            this.hotelLogo.Source = null;
            // Clearing the bytes as well as the preview leaves the view model with no logo.
            _vm.HotelLogo = null;
        }

        /// <summary>
        /// 显示图片
        /// </summary>
        /// <param name="img"></param>
        private void ShowHotelIMG(byte[] img)
        {
            // The stream is handed to the BitmapImage as its StreamSource between BeginInit and
            // EndInit, and seeking to the start makes decoding begin at the first byte.
            MemoryStream ms = new MemoryStream(img);
            ms.Seek(0, System.IO.SeekOrigin.Begin);
            BitmapImage _image = new BitmapImage();
            _image.BeginInit();
            _image.StreamSource = ms;
            _image.EndInit();
            this.hotelLogo.Source = _image;
        }

        private void UpBarCodeLogo_Click(object sender, RoutedEventArgs e)
        {
            if (_vm == null)
            {
                _vm = this.DataContext as LS_AddHotelInfo_ViewModel;
            }
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "图片(*.jpg;*.png;*.gif;*.bmp;*.jpeg)|*.jpg;*.png;*.gif;*.bmp;*.jpeg";//过滤文件格式；
            if (dlg.ShowDialog().Value)
            {
                string fileName = dlg.FileName;
                //设置我们选择的图片到img控件里；
                BitmapImage bitmap = new BitmapImage(new Uri(fileName));
                // Same flow as the hotel logo, but the preview goes to the barcode image control
                // and the bytes to BarCodeLogo.
                this.BarCodeLogo.Source = bitmap;

                if (!string.IsNullOrWhiteSpace(fileName))
                {
                    byte[] image = File.ReadAllBytes(fileName);
                    _vm.BarCodeLogo = image;
                }
            }
        }

        private void DeleteBarCodeLogo_Click(object sender, RoutedEventArgs e)
        {
            this.BarCodeLogo.Source = null;
            // Clears both the barcode preview and its bytes.
            _vm.BarCodeLogo = null;
        }

        /// <summary>
        /// 显示二维码
        /// </summary>
        /// <param name="img"></param>
        private void ShowBarCodeIMG(byte[] img)
        {
            // Same decoding as ShowHotelIMG, shown in the barcode image control.
            MemoryStream ms = new MemoryStream(img);
            ms.Seek(0, System.IO.SeekOrigin.Begin);
            BitmapImage _image = new BitmapImage();
            _image.BeginInit();
            _image.StreamSource = ms;
            _image.EndInit();
            this.BarCodeLogo.Source = _image;
        }

        /// <summary>
        /// Closes without touching Cancel, unlike the close button.
        /// </summary>
        private void ShowWindowAgain(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
