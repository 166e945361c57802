/*
 * Loads, edits and saves the current chain's own record and its logo. The record is found by the
 * logged-in user's link code. The logo is kept twice: as raw bytes for storage and as a
 * BitmapImage for display. The upload and remove commands change both copies together. Saving
 * writes the record first, and only after that update succeeds does it broadcast the image and
 * store the logo bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Common;
using Common.Command;
using Common.Event;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Win32;
using Model.HotelModels;
using Model.HotelService;
using Model.LinkModels;
using Model.ServiceConnect;


namespace LinkManagement.ViewModel
{
    public class LinkInfoManagementVM:Common.ViewModelBase.BaseViewModel
    {

        /// <summary>
        /// 默认图片
        /// </summary>
        private byte[] logoBytes;
        private BitmapImage _logImage;
        /// <summary>
        /// 图片
        /// </summary>
        public BitmapImage LogImage
        {
            get
            {
                return this._logImage;
            }
            set
            {
                this._logImage = value;
                this.RaisePropertyChanged("LogImage");
            }
        }
        public LinkInfoManagementVM()
        {
           LoadLinkInfo();

        }
        public void LoadLinkInfo()
        {
            // Takes the first chain matching the user's link code, or null when none exists. The
            // logo is then fetched by table name and record id.
            LinkInfo = HotelConnect.SearchHLink(new THLink {_link_code = ((THUser)User.GetUser())._link_code}).FirstOrDefault();
            if (LinkInfo!=null)
            {
                logoBytes = HotelConnect.SearchLinkLogo("t_h_link", LinkInfo._id);

                // When no logo is stored, LogImage keeps its previous value.
                if (logoBytes != null)
                {
                    LogImage = ByteArrayToBitmapImage(logoBytes);
                }

            }
        }

        private THLink _LinkInfo;
        public THLink LinkInfo
        {
            get
            {
                return _LinkInfo;
            }
            set
            {
                _LinkInfo = value;
                this.RaisePropertyChanged("LinkInfo");
            }
        }

        /// <summary>
        /// 本地转换
        /// </summary>
        /// <param name="bytearray"></param>
        /// <returns></returns>
        public static BitmapImage ByteArrayToBitmapImage(byte[] bytearray)
        {
            // Any decoding failure, including null or non-image bytes, returns null instead of
            // throwing.
            BitmapImage result = null;

            try
            {
                result = new BitmapImage();
                result.BeginInit();
                result.StreamSource = new MemoryStream(bytearray);
                result.EndInit();

            }
            catch
            {

                result = null;
            }
            return result;

        }
        public DelegateCommand SaveCommand
        {
            get
            {
                // A new command is built on each read, and CanExecSave always allows it to run.
                return new DelegateCommand(ExecSave, CanExecSave);
            }
        }
        /// <summary>
        /// 添加图片
        /// </summary>
        public ICommand UpLoadLogoCommand
        {

            get
            {
                return new DelegateCommand(() =>
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.Filter = "图片(*.jpg;*.png;*.gif;*.bmp;*.jpeg)|*.jpg;*.png;*.gif;*.bmp;*.jpeg";

                    // ShowDialog returns a nullable bool, and Value is true only when a file was
                    // chosen.
                    if (openFileDialog.ShowDialog().Value == true)
                    {
                        string fileName = openFileDialog.FileName;
                        // The preview loads from the file path and the bytes are read separately,
                        // so both reflect the chosen file at selection time.
                        BitmapImage img = new BitmapImage(new Uri(fileName));
                        LogImage = img;
                        logoBytes = File.ReadAllBytes(fileName);


                    }

                });
            }
        }

        /// <summary>
        /// 删除图片
        /// </summary>
        public ICommand RemoveLogoCommand
        {

            get
            {
                return new DelegateCommand(() =>
                {
                    // Clears both copies, so a later save passes null bytes to UpdateLinkLogo.
                    LogImage = null;
                    logoBytes = null;


                });
            }
        }


        private void ExecSave()
        {
            // The chain record is updated first. The image broadcast, the success message and the
            // logo upload happen only when this returns true, so a failed update leaves the stored
            // logo unchanged.
            bool flag = HotelConnect.UpdateHLink(LinkInfo);
            if (flag)
            {
                Messenger.Default.Send<LinkLogo>(new LinkLogo {img = LogImage});
                CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                {

                    
                    EventHandlerArgs e=new EventHandlerArgs();
                        e.Message="成功";
                        handler(null,e);
                    HotelConnect.UpdateLinkLogo("t_h_link",LinkInfo._id,logoBytes);
                }
            }else
             {
                    CustomShowMessage.ShowMessageEventHandler handler = CustomShowMessage.ShowMessage;
                    {
 
                        EventHandlerArgs e = new EventHandlerArgs();
                        e.Message = "失败";
                        handler(null, e);
                    }
            }
        }

        private bool CanExecSave()
        {
            return true;
        }
    }
}
