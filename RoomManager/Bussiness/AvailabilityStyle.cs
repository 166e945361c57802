/*
 * Chooses a row style for ProlongLivedModel items from the stay state of their order relation, so
 * the view can style in-house rows and checked-out rows apart.
 */
using System.Windows;
using System.Windows.Controls;
using Model.UserModels;


namespace RoomManager.Bussiness
{
    public class AvailabilityStyle : StyleSelector
    {
        public Style EnableStyle { get; set; }

        public Style DisabledStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is ProlongLivedModel)
            {
                var contItem = item as ProlongLivedModel;
                // Expects _UOrderRela to be set. Any other state string, or any other item type,
                // falls through to null, which leaves the container's default style.
                if (contItem._UOrderRela._in_state == "在住")
                {
                    return EnableStyle;
                }
                if (contItem._UOrderRela._in_state == "离店")
                {
                    return DisabledStyle;
                }
            }
            return null;
        }
    }
}
