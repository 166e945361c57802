/*
 * Fills an existing target object from a dictionary row or another object. It builds a populated
 * instance of the target's type through Rows, then copies that instance's public properties onto
 * the target.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Model
{
    /// <summary>
    /// 模型转换：把源对象（服务返回的 Hashtable 行或另一契约）的同名值填入目标对象
    /// </summary>
    public static class ResolveHashTable
    {
        public static object ConvertModel(object source, object target)
        {
            if (source == null || target == null)
            {
                // If either side is null, the target is returned as given, which may itself be
                // null.
                return target;
            }
            var row = source as Dictionary<object, object>;
            var filled = row != null ? ServiceConnect.Rows.To(target.GetType(), row) : ServiceConnect.Rows.Copy(target.GetType(), source);
            foreach (var property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Every settable, non-indexer property is overwritten, so the target's earlier
                // values are replaced by whatever the filled instance holds.
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(target, property.GetValue(filled, null), null);
                }
            }
            return target;
        }
    }
}
