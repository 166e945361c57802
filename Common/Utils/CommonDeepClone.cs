using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Common.Utils
{
    public class CommonDeepClone
    {
        public static T DeepClone<T>(T obj)
        {
            using (Stream stream = new MemoryStream())
            {
                BinaryFormatter fomatter = new BinaryFormatter();
                fomatter.Serialize(stream, obj);
                stream.Position = 0;
                return (T)fomatter.Deserialize(stream);
            }
        }
    }
}
