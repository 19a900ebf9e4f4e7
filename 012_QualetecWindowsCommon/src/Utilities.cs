using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Dynamic;
using System.Reflection;
using System.Text;
using System.Threading;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Observer;
using Qualetec.Windows.Controls;

namespace Qualetec.Windows.Common
{
    /// <summary>
    /// Helpers shared by the client's presenters and controls.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Brings a bound list in step with records changed elsewhere, matching them by Id: added
        /// and changed records are updated in place through updateExisting, or added when the
        /// list lacks them; deleted records are removed.
        /// </summary>
        public static void SyncrhonizeList<T>(this AsyncBindingList<T> list, IEnumerable<T> records, RecordState recordState, Action<T, T> updateExisting)
            where T : DataTransferObject
        {
            foreach (T record in records.ToList())
            {
                T existing = list.FirstOrDefault(i => i.Id == record.Id);
                if (recordState == RecordState.Deleted)
                {
                    if (existing != null)
                        list.Remove(existing);
                }
                else if (existing != null)
                    updateExisting(existing, record);
                else
                    list.Add(record);
            }
        }

        /// <summary>
        /// Copies every settable property of source onto existing.
        /// </summary>
        public static void UpdateExistingRecord<T>(T existing, T source)
        {
            foreach (var property in typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                property.SetValue(existing, property.GetValue(source, null), null);
            }
        }

        /// <summary>
        /// Shows a record on a control: every property the control can take is copied from the
        /// record's property of the same name.
        /// </summary>
        public static void DataBind<TSource, TTarget>(this TSource source, TTarget target)
        {
            CopyProperties(typeof(TSource), source, typeof(TTarget), target);
        }

        /// <summary>
        /// Takes a control's values back into the record, by property name.
        /// </summary>
        public static void DataUpdate<TSource, TTarget>(this TSource source, TTarget target)
        {
            CopyProperties(typeof(TSource), source, typeof(TTarget), target);
        }

        private static void CopyProperties(Type sourceType, object source, Type targetType, object target)
        {
            var sourceProperties = Properties(sourceType).Where(p => p.CanRead).GroupBy(p => p.Name).ToDictionary(g => g.Key, g => g.First());
            foreach (var property in Properties(targetType).Where(p => p.CanWrite))
            {
                PropertyInfo sourceProperty;
                if (!sourceProperties.TryGetValue(property.Name, out sourceProperty))
                    continue;
                object value = sourceProperty.GetValue(source, null);
                Type targetValueType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (property.PropertyType.IsAssignableFrom(sourceProperty.PropertyType)
                    || (value != null && targetValueType.IsInstanceOfType(value)))
                    property.SetValue(target, value, null);
            }
        }

        /// <summary>
        /// The type's public properties, with those an interface inherits.
        /// </summary>
        private static IEnumerable<PropertyInfo> Properties(Type type)
        {
            var types = new[] { type }.Concat(type.IsInterface ? type.GetInterfaces() : new Type[0]);
            return types.SelectMany(t => t.GetProperties()).Where(p => p.GetIndexParameters().Length == 0);
        }

        /// <summary>
        /// The record to select once the removed one is gone from items: the one after it, or
        /// else the one before it; null when there is none.
        /// </summary>
        public static T GetItemToSelect<T>(this T removed, IEnumerable<T> items) where T : DataTransferObject
        {
            var list = items.ToList();
            int index = list.FindIndex(i => i.Id == removed.Id);
            if (index < 0)
                return null;
            return index + 1 < list.Count ? list[index + 1] : (index > 0 ? list[index - 1] : null);
        }

        /// <summary>
        /// Adds the criteria to the query, each joined to the ones before it with AndAlso.
        /// </summary>
        public static void BuildCriterias(Query query, IEnumerable<Criteria> criterias)
        {
            foreach (Criteria criteria in criterias)
            {
                if (query.Any())
                    query.AddQuery(TheCriteria<string>.AndAlso());
                query.AddQuery(criteria);
            }
        }

        public static string BytesToString(byte[] bytes)
        {
            return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes);
        }

        public static byte[] StringToBytes(string text)
        {
            return Encoding.UTF8.GetBytes(text ?? string.Empty);
        }

        public static byte[] StreamToBytes(Stream stream)
        {
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }

        /// <summary>
        /// Runs the callback on the user-interface thread.
        /// </summary>
        public static void SynchronizeContext(SendOrPostCallback callback, object state)
        {
            ControlHelper.SynchronizeContext(callback, state);
        }
    }
}
