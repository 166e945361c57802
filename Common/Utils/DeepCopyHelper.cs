/*
 * Copies public property values onto an existing object. Instead of replacing nested objects and
 * list elements, it goes into them and fills them in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;


namespace Common.Utils
{
    public class DeepCopyHelper
    {
        /// <summary>
        /// 深度copy
        /// </summary>
        /// <param name="objFrom"></param>
        /// <param name="objTo"></param>
        public static void CopyPropertiesValue(object objFrom, object objTo)
        {
            // Nothing happens if either side is null. During recursion, this means a null source
            // member leaves the target's nested object as it was.
            if (objFrom == null) return;
            if (objTo == null) return;
            var typeFrom = objFrom.GetType();
            var typeTo = objTo.GetType();
            // Lists pair elements by index, and each element is copied into the matching target
            // element. Any failure, such as a shorter or non-list target, is swallowed, so the
            // elements before it stay copied.
            if (objFrom is IList)
            {
                try
                {
                    var count = (objFrom as IList).Count;
                    for (var pc = 0; pc < count; pc++)
                    {
                        CopyPropertiesValue((objFrom as IList)[pc], (objTo as IList)[pc]);
                    }
                }
                catch
                {
                }
                return;
            }
            var properties = typeFrom.GetProperties(BindingFlags.Instance | BindingFlags.Public);

            foreach (var property in properties)
            {
                try
                {
                    var valueFrom = typeFrom.GetProperty(property.Name).GetValue(objFrom, null);
                    // The target must have a readable property with the same name. Otherwise an
                    // exception is raised and rethrown.
                    var valueTo = typeTo.GetProperty(property.Name).GetValue(objTo, null);
                    // A non-null class-typed target value other than a string is filled by
                    // recursion. For example, a source Address with City "X" writes City into the
                    // target's existing Address.
                    if (valueTo != null && typeFrom.GetProperty(property.Name).PropertyType.IsClass && !typeFrom.GetProperty(property.Name).PropertyType.IsPrimitive && !(valueFrom is string))
                    {
                        CopyPropertiesValue(valueFrom, valueTo);
                    }
                    else
                    {
                        // Values that already compare equal are not written. A missing setter
                        // throws.
                        if (valueFrom != null && valueFrom.Equals(valueTo)) continue;
                        typeTo.GetProperty(property.Name).SetValue(objTo, valueFrom, null);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
    }
}
