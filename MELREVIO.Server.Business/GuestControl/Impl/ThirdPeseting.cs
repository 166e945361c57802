using System.Runtime.InteropServices;

namespace MELREVIO.Server.Business.GuestControl.Impl
{
    public class ThirdPeseting
    {
        /// <summary>
        /// 1＝成功 0＝失败
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct SetRoomState
        {
            /// <summary>
            /// With sequential layout and CharSet.Ansi, these fields marshal in declaration order
            /// as ANSI strings. Reordering, adding or retyping a field changes the native layout.
            /// </summary>
            private string build;   //楼栋
            private string floor;   //楼层
            private string room;    //房号
            private string unit;    //上报方
            private string state;   //状态
        }

        /// <summary>
        /// 1=亮 0=灭
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct GetRoomState
        {
            private string build;   //楼栋
            private string floor;   //楼层
            private string room;    //房号
            private string unit;    //上报方
        }

    }
}
