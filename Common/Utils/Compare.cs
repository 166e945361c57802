/*
 * Wraps a comparison delegate as an IEqualityComparer<T> for LINQ and collections.
 */
using System.Collections.Generic;

namespace Common.Utils
{
    //封装一个委托
    public class Compare<T> : IEqualityComparer<T>
    {
        private CompareDelegate<T> _compare;

        public Compare(CompareDelegate<T> d)
        {
            _compare = d;
        }

        public bool Equals(T x, T y)
        {
            // With no delegate, every pair counts as unequal.
            if (_compare != null)
            {
                return _compare(x, y);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Hashes by ToString, so a null obj throws. Items the delegate treats as equal must also
        /// print alike, or hashed lookups such as Distinct will not match them.
        /// </summary>
        public int GetHashCode(T obj)
        {
            return obj.ToString().GetHashCode();
        }
    }
}
