/*
 * Edits hotel details bound to a HotelInfoMaintenanceVM and manages two images, the hotel logo and
 * the bar code logo. An image picked from disk is shown at once and its raw bytes are stored on
 * the view model. Images the view model already holds as bytes are decoded into the image controls
 * when the view is built. Deleting an image clears both the control and the view model property.
 */
using System;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Model.ServiceConnect;
using Model;
using Backstage.ViewModel;
using System.Windows.Input;
using Model.HotelService;
using System.Windows.Media.Imaging;
using System.Text.RegularExpressions;
using System.Windows;
using System.IO;
namespace Backstage.View
{
    /// <summary>
    /// HotelInfoMaintenance.xaml 的交互逻辑
    /// </summary>
    public partial class HotelInfoMaintenance : System.Windows.Controls.UserControl
    {
        private HotelInfoMaintenanceVM _vm;

        public HotelInfoMaintenance()
        {
            InitializeComponent();
            if (_vm == null)
            {
                _vm = new HotelInfoMaintenanceVM();
            }
            
            this.DataContext = _vm;

            // Stored images arrive as byte arrays and are decoded only when present, so a hotel
            // without a logo shows an empty image.
            if (_vm.HotelLogo!=null)
            {
                ShowHotelIMG(_vm.HotelLogo);
            }

            if (_vm.BarCodeLogo!=null)
            {
                ShowBarCodeIMG(_vm.BarCodeLogo);
            }

        }


        /// <summary>
        /// Blocks any typed text that contains a character other than a digit, '.' or '-'. Typing
        /// 'a' sets Handled and the character is dropped, while '5' or '-' passes through.
        /// </summary>
        private void ThHotelTel_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            Regex re = new Regex("[^0-9.-]+");
            e.Handled = re.IsMatch(e.Text);
        }

        private void UphotelLogo_Click(object sender, RoutedEventArgs e)
        {
            if (_vm==null)
            {
                _vm = this.DataContext as HotelInfoMaintenanceVM;
            }
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = "图片(*.jpg;*.png;*.gif;*.bmp;*.jpeg)|*.jpg;*.png;*.gif;*.bmp;*.jpeg";
            // ShowDialog returns a nullable bool whose Value is true only when the user confirmed
            // a file.
            if (dialog.ShowDialog().Value)
            {
                string filepath = dialog.FileName;
                
                BitmapImage bmp = new BitmapImage(new Uri(filepath));

                // The preview loads from the file path, while the view model receives the file's
                // bytes, so the stored value does not depend on the file staying on disk.
                hotelLogo.Source = bmp;
                if (!string.IsNullOrWhiteSpace(filepath))
                {
                    byte[] bytes= System.IO.File.ReadAllBytes(filepath);
                    _vm.HotelLogo = bytes;
                }

            }
        
        }

        /// <summary>
        /// Clearing the view model property as well as the control removes the logo from the bound
        /// data instead of only hiding it.
        /// </summary>
        private void DeleteHotelLogo_Click(object sender, RoutedEventArgs e)
        {
            hotelLogo.Source = null;
            _vm.HotelLogo = null;

        }

        /// <summary>
        /// Wraps the bytes in a MemoryStream rewound to the start, then sets it as StreamSource
        /// between BeginInit and EndInit so the picture is decoded for display.
        /// </summary>
        private void ShowHotelIMG(byte[] img)
        {
            MemoryStream stream = new MemoryStream(img as byte[]);
            stream.Seek(0, SeekOrigin.Begin);


            BitmapImage bmpLogo = new BitmapImage();

            bmpLogo.BeginInit();
            bmpLogo.StreamSource = stream;
            bmpLogo.EndInit();

            hotelLogo.Source = bmpLogo;
            
        }

        /// <summary>
        /// Follows the same flow as the hotel logo upload but writes to BarCodeLogo.
        /// </summary>
        private void UpBarCodeLogo_Click(object sender, RoutedEventArgs e)
        {
            if (_vm==null)
            {
                _vm = this.DataContext as HotelInfoMaintenanceVM;
            }

            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = "图片(*.jpg;*.png;*.gif;*.bmp;*.jpeg)|*.jpg;*.png;*.gif;*.bmp;*.jpeg";
            if (dialog.ShowDialog().Value)
            {
                string filepath = dialog.FileName;

                BitmapImage bmp = new BitmapImage(new Uri(filepath));

                BarCodeLogo.Source = bmp;
                if (!string.IsNullOrWhiteSpace(filepath))
                {
                    byte[] bytes = System.IO.File.ReadAllBytes(filepath);
                    _vm.BarCodeLogo = bytes;
                }

            }
        
        }

        private void DeleteBarCodeLogo_Click(object sender, RoutedEventArgs e)
        {
            BarCodeLogo.Source = null;
            _vm.BarCodeLogo = null;
        
        }

        private void ShowBarCodeIMG(byte[] img)
        {
            MemoryStream stream = new MemoryStream(img as byte[]);
            stream.Seek(0, SeekOrigin.Begin);


            BitmapImage bmpLogo = new BitmapImage();

            bmpLogo.BeginInit();
            bmpLogo.StreamSource = stream;
            bmpLogo.EndInit();

            BarCodeLogo.Source = bmpLogo;
        }
  
    }
}
