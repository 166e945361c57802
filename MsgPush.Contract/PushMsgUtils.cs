/*
 * Helpers shared by service and clients: JSON conversion through DataContractJsonSerializer or
 * JavaScriptSerializer, message id generation from a Unix timestamp plus a random suffix, and
 * conversion between enum flag sets and ints. The enum helpers assume members that are consecutive
 * powers of two starting at 1, as in Enums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Web.Script.Serialization;
using System.ServiceModel.Activation;

namespace MsgPush.Contract
{
    public static class PushMsgUtils
    {
        /// <summary>
        /// 将模型转化为JSON字符串
        /// </summary>
        /// <typeparam name="T">任意模型类型</typeparam>
        /// <param name="target">模型</param>
        /// <returns>模型对应的JSON字符串</returns>
        public static string JsonSerialize<T>(this object target)
        {
            // The cast throws InvalidCastException when target is not a T, but the serializer is
            // built from the runtime type, so members of a derived class are written too.
            T josnObj = (T)target;
            var memSTM = new DataContractJsonSerializer(josnObj.GetType());
            using (var ms = new MemoryStream())
            {
                memSTM.WriteObject(ms, josnObj);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        /// <summary>
        /// 将JSON字符串转化为对应类型的对象
        /// </summary>
        /// <typeparam name="T">JSON对应的模型类型</typeparam>
        /// <param name="target">JSON的字符串</param>
        /// <returns>模型</returns>
        public static T JsonDeserialize<T>(this string target)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(target)))
            {
                var ser = new DataContractJsonSerializer(typeof(T));
                return (T)ser.ReadObject(stream);
            }
        }

        public static List<T> JSONStringToList<T>(this string JsonStr)
        {
            JavaScriptSerializer Serializer = new JavaScriptSerializer();
            return Serializer.Deserialize<List<T>>(JsonStr);
        }

        private static string GetTimeStamp()
        {
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Convert.ToInt64(ts.TotalSeconds).ToString();
        }

        private static readonly Random msgIdRandom = new Random();

        public static string GetPushMsgId()
        {
            string str;
            // Random is not thread-safe, so concurrent id requests share this one instance under a
            // lock.
            lock (msgIdRandom)
            {
                // The upper bound is exclusive: the suffix is always five digits, 10000 to 99998.
                str = msgIdRandom.Next(10000, 99999).ToString();
            }
            return "MsgId" + PushMsgUtils.GetTimeStamp() + str;
        }
        #region 位操作
        static bool IsOne(int ulongNum, int pos)
        {
            // pos counts from 1: pos 4 shifts by 3 and tests the bit worth 8.
            int temp = ulongNum >> (pos - 1);
            return (temp & 1) == 1;
        }

        public static int ListOfEnums2Int<TEnum>(List<TEnum> listOfModule)
        {
            int loginSum = 0;
            foreach (TEnum Module in listOfModule)
            {
                object intModule = Enum.ToObject(Module.GetType(), Module);
                // Values are added, not ORed, so a repeated entry counts twice: ROOMS listed twice
                // gives 16, the same as FINANCE.
                loginSum += (int)intModule;
            }
            return loginSum;
        }

        public static List<TEnum> Int2ListOfEnums<TEnum>(int flag)
        {
            List<TEnum> listModule = new List<TEnum>();
            var arrModules = Enum.GetValues(typeof(TEnum));
            for (var i = 0; i < arrModules.Length; i++)
            {
                // Array position i is tested against bit i+1, so for Module a flag of 9 yields
                // FOREGROUND and ROOMS; bits past the member count are ignored.
                if (IsOne(flag, i + 1))
                {
                    listModule.Add((TEnum)arrModules.GetValue(i));
                }
            }
            return listModule;
        }
        public static int Enums2Int<TEnum>(TEnum e)
        {
            return (int)Enum.ToObject(e.GetType(), e);
        }

        public static TEnum Int2Enums<TEnum>(int integer)
        {
            return (TEnum)Enum.ToObject(typeof(TEnum), integer);
        }
        #endregion
    }
}
