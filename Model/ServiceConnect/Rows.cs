/*
 * Converts service replies into client models by reflection, either from rows (dictionaries keyed
 * by column name) or from contract objects. To builds the target with its parameterless
 * constructor and fills it in two passes: first its own properties, then any contract-typed
 * properties from the same row. Copy matches properties by exact name instead. Both routes send
 * every write through Assign, which converts the value to the property type and quietly skips
 * whatever it cannot convert.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Model.ServiceConnect
{
    /// <summary>
    /// 服务返回的 Hashtable 行（键为列名，如 order_no）转为客户端模型：
    /// 列 order_no 填入属性 _order_no / order_no / OrderNo（按此顺序取第一个存在的可写属性），按属性类型转换取值。
    /// </summary>
    public static class Rows
    {
        public static T To<T>(Dictionary<object, object> row) where T : new()
        {
            return (T)To(typeof(T), row);
        }

        public static object To(Type type, Dictionary<object, object> row)
        {
            // The instance is built before the null check, so a null row yields a blank model and
            // not null.
            var item = Activator.CreateInstance(type);
            if (row == null)
            {
                return item;
            }
            foreach (var pair in row)
            {
                var key = Convert.ToString(pair.Key);
                // Lookup is case-sensitive and stops at the first writable hit. For example,
                // archives_no on UnitFateModel fails as _archives_no and as archives_no, and then
                // matches ArchivesNo.
                var property = Find(type, "_" + key) ?? Find(type, key) ?? Find(type, Pascal(key));
                if (property != null)
                {
                    Assign(item, property, pair.Value);
                }
            }
            // 模型中的服务契约（如 _ReserveRoom、UOrder）同样按列名填入
            foreach (var nested in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite && IsContract(p.PropertyType)))
            {
                // Reading first keeps an existing or lazily created object, such as the one
                // OrderRelaModel.UOrder builds in its getter. Only null is replaced, so after this
                // pass every qualifying property is non-null even when no column matched.
                var target = nested.GetValue(item, null) ?? Activator.CreateInstance(nested.PropertyType);
                foreach (var pair in row)
                {
                    // Only the "_" name is tried here, so order_no reaches UOrder._order_no, but a
                    // Pascal-only match never reaches a nested object. Nesting stops at one level.
                    var property = Find(nested.PropertyType, "_" + Convert.ToString(pair.Key));
                    if (property != null)
                    {
                        Assign(target, property, pair.Value);
                    }
                }
                nested.SetValue(item, target, null);
            }
            return item;
        }

        private static bool IsContract(Type type)
        {
            // Needs a public parameterless constructor, as Activator requires. The DataContract
            // attribute must be declared on the type itself, because inherit is false, so a
            // subclass without its own attribute does not qualify. AccountsOrder is admitted by
            // namespace and name.
            return type.IsClass && type.GetConstructor(Type.EmptyTypes) != null
                && (type.IsDefined(typeof(System.Runtime.Serialization.DataContractAttribute), false) || (type.Namespace == "Model.UserModels" && type.Name == "AccountsOrder"));
        }

        /// <summary>
        /// 行中一列的文本（没有该列或为空时为 null）
        /// </summary>
        internal static string Text(Dictionary<object, object> row, string column)
        {
            object value;
            // The row's own key comparison decides the match. A value of 12.5 comes back as "12.5"
            // whatever the thread culture.
            return row != null && row.TryGetValue(column, out value) && value != null && !(value is DBNull) ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }

        public static ObservableCollection<T> ToCollection<T>(IEnumerable<Dictionary<object, object>> rows) where T : new()
        {
            // A null sequence gives an empty collection, and a null row inside it gives a blank T.
            return new ObservableCollection<T>((rows ?? Enumerable.Empty<Dictionary<object, object>>()).Select(To<T>));
        }

        /// <summary>
        /// 同名属性逐个复制（不同服务命名空间下的同名契约、契约与客户端模型之间）
        /// </summary>
        public static T Copy<T>(object source) where T : new()
        {
            return source == null ? default(T) : (T)Copy(typeof(T), source);
        }

        public static object Copy(Type type, object source)
        {
            var item = Activator.CreateInstance(type);
            // Properties come from the source's runtime type. Matching reference values are
            // assigned as the same object, so the copy shares them with the source.
            foreach (var from in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var property = Find(type, from.Name);
                if (property != null)
                {
                    Assign(item, property, from.GetValue(source, null));
                }
            }
            return item;
        }

        public static ObservableCollection<T> CopyAll<T>(System.Collections.IEnumerable source) where T : new()
        {
            // A null source gives an empty collection, and null elements become default(T).
            return new ObservableCollection<T>((source ?? new object[0]).Cast<object>().Select(Copy<T>));
        }

        private static PropertyInfo Find(Type type, string name)
        {
            var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            // Read-only properties and indexers count as absent, which leaves computed getters
            // such as OrderRelaModel.Invoicname alone.
            return property != null && property.CanWrite && property.GetIndexParameters().Length == 0 ? property : null;
        }

        private static string Pascal(string key)
        {
            // Empty segments are dropped: order_no gives OrderNo, _a__b gives AB, and name gives
            // Name.
            return string.Concat(key.Split('_').Where(s => s.Length > 0).Select(s => char.ToUpperInvariant(s[0]) + s.Substring(1)));
        }

        private static void Assign(object item, PropertyInfo property, object value)
        {
            // Null and DBNull leave the current value in place; they never clear it.
            if (value == null || value is DBNull)
            {
                return;
            }
            // Nullable targets are matched on their underlying type, so a boxed int goes straight
            // into an int? property.
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            try
            {
                object converted;
                if (type.IsInstanceOfType(value))
                {
                    converted = value;
                }
                else if (type == typeof(string))
                {
                    converted = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                else if (type.IsEnum)
                {
                    // A string is parsed by member name ignoring case; any other value goes
                    // through Int64, so 2 picks the member whose value is 2.
                    converted = value is string ? Enum.Parse(type, (string)value, true) : Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
                }
                else if (value is string && ((string)value).Trim().Length == 0)
                {
                    // Blank text aimed at a numeric or date property is dropped here so that
                    // ChangeType never sees it.
                    return;
                }
                else if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                {
                    // With invariant culture, "12.5" into float? gives 12.5. The int 70000 into
                    // short? overflows, is swallowed below, and the property keeps its value.
                    converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                }
                else
                {
                    return;
                }
                // Exceptions of other types, such as one raised inside a setter, reach the caller.
                property.SetValue(item, converted, null);
            }
            catch (FormatException)
            {
            }
            catch (InvalidCastException)
            {
            }
            catch (OverflowException)
            {
            }
            catch (ArgumentException)
            {
            }
        }
    }
}
