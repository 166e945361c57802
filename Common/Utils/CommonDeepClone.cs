/*
 * Deep-copies an object graph by serializing it into memory with BinaryFormatter and reading it
 * back.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Common.Utils
{
    public class CommonDeepClone
    {
        /// <summary>
        /// Every type in the graph must be serializable, or Serialize throws
        /// SerializationException.
        /// </summary>
        public static T DeepClone<T>(T obj)
        {
            using (Stream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, obj);
                // The stream must be rewound first, or Deserialize would start reading at the end.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
