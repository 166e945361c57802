/*
 * Chooses a WPF item style according to whether a check-out room row can be selected.
 */
using Model.UserModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Common.Utils
{
    public class AvailabilityStyle : StyleSelector
    {
        /// <summary>
        /// If either style is left unset, rows that would pick it get null.
        /// </summary>
        public Style EnableStyle { get; set; }

        public Style DisabledStyle { get; set; }

        public override System.Windows.Style SelectStyle(object item, System.Windows.DependencyObject container)
        {
            // Items of any other type, and null items, get null, which leaves WPF's default style
            // in place.
            if (item is CheckOutRoomModel)
            {
                CheckOutRoomModel ma = item as CheckOutRoomModel;
                if (ma.CanSelected)
                {
                    return this.EnableStyle;
                }
                else
                {
                    return this.DisabledStyle;
                }
            }
            return null;
        }
    }
}
