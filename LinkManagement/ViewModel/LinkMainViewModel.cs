/*
 * Exposes FifterCommand, which passes its string parameter to ExcuteFifter; that switch takes no
 * action for "0" or any other value.
 */
using System.Windows.Input;
using Common;
using Microsoft.Practices.Prism.Commands;
using Common.ViewModelBase;
using GalaSoft.MvvmLight;
using System.Windows.Controls;
using Model.UserModels;


namespace LinkManagement.ViewModel
{
    public class LinkMainViewModel : Common.ViewModelBase.BaseViewModel
    {
        public ICommand FifterCommand { get; set; }
        public LinkMainViewModel()
            : base()
        {
            FifterCommand = new DelegateCommand<string>(ExcuteFifter);


        }


        private void ExcuteFifter(string s)
        {
            switch (s)
            {

                case "0":
                    break;


                default: break;
            }

        }


    }
}
