/*
 * Supplies the current hotel's logo and QR code as frozen bitmaps for printed documents. Both read
 * the hotel from User.GetHotel. When that object carries neither image, the images are fetched
 * from the hotel service by hotel code and copied onto it, so later calls on the same object skip
 * the lookup.
 */
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using Model.HotelService;
using Model.ServiceConnect;

namespace Common
{
    /// <summary>
    /// 单据打印用的酒店图片
    /// </summary>
    public static class CommonFun
    {
        /// <summary>
        /// 当前酒店的标志（酒店信息维护中上传的 _hotel_logo）
        /// </summary>
        public static BitmapImage GetHotelLogo()
        {
            return ToImage(CurrentHotel()._hotel_logo);
        }

        /// <summary>
        /// 当前酒店的二维码（酒店信息维护中上传的 _barcode_logo）
        /// </summary>
        public static BitmapImage GetHotelQR()
        {
            return ToImage(CurrentHotel()._barcode_logo);
        }

        private static THHotel CurrentHotel()
        {
            THHotel hotel = User.GetHotel();
            // The lookup runs only when both images are missing and the hotel code is known.
            if (hotel._hotel_logo == null && hotel._barcode_logo == null && !string.IsNullOrEmpty(hotel._hotel_code))
            {
                THHotel found = HotelConnect.SearchHHotel(new THHotel { _hotel_code = hotel._hotel_code }).FirstOrDefault();
                if (found != null)
                {
                    hotel._hotel_logo = found._hotel_logo;
                    hotel._barcode_logo = found._barcode_logo;
                }
            }
            return hotel;
        }

        private static BitmapImage ToImage(byte[] data)
        {
            // Missing or empty data gives null instead of an image.
            if (data == null || data.Length == 0)
            {
                return null;
            }
            var image = new BitmapImage();
            using (var stream = new MemoryStream(data))
            {
                image.BeginInit();
                // OnLoad decodes the whole stream during EndInit, so the stream can be disposed
                // right after.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
            }
            // A frozen bitmap is read-only and usable from any thread.
            image.Freeze();
            return image;
        }
    }
}
