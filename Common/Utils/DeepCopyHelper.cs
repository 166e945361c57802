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
            if (objFrom == null) return;
            if (objTo == null) return;
            var typeFrom = objFrom.GetType();
            var typeTo = objTo.GetType();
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
                    var xxx = typeFrom.GetProperty(property.Name).GetValue(objFrom, null);
                    var xxx1 = typeTo.GetProperty(property.Name).GetValue(objTo, null);
                    if (xxx1 != null && typeFrom.GetProperty(property.Name).PropertyType.IsClass && !typeFrom.GetProperty(property.Name).PropertyType.IsPrimitive && !(xxx is string))
                    {
                        CopyPropertiesValue(xxx, xxx1);
                    }
                    else
                    {
                        if (xxx != null && xxx.Equals(xxx1)) continue;
                        typeTo.GetProperty(property.Name).SetValue(objTo, xxx, null);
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
