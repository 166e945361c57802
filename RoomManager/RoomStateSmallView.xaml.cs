/*
 * Code-behind for the small room tile in the room state view; it only loads its XAML components.
 */
namespace RoomManager
{
    /// <summary>
    /// 房态图中的小房间块：房号、房型、客人
    /// </summary>
    public partial class RoomStateSmallView
    {
        public RoomStateSmallView()
        {
            InitializeComponent();
        }
    }
}
