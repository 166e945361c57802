/*
 * Adds a Copy extension to streams, declared in the System namespace so it is available wherever
 * System is imported.
 */
using System.IO;

namespace System
{
    /// <summary>
    /// 对象复制
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// 把流从头复制到新的内存流（位置回到 0），原流关闭后仍可读，如头像图片源
        /// </summary>
        public static MemoryStream Copy(this Stream source)
        {
            var copy = new MemoryStream();
            // A stream that cannot seek is copied from its current position, not from the start.
            if (source.CanSeek)
            {
                source.Seek(0, SeekOrigin.Begin);
            }
            source.CopyTo(copy);
            // Rewinds the copy so readers start at byte zero. The caller owns the returned stream.
            copy.Seek(0, SeekOrigin.Begin);
            return copy;
        }
    }
}
