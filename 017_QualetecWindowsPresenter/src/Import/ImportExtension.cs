/*
 * Extension helpers for importing rows into objects. SetValue writes one imported string into the
 * property named by a field's AvailableFieldName, converting it by the property's type.
 * RowHasValue and HasRequiredValue check a DataRow's cells through each field's MappedFieldName,
 * and both treat whitespace-only cells as empty.
 */
using System;
using System.Data;
using System.Linq;
using Qualetec.Windows.Common;

namespace Qualetec.Windows.Presenter.Import
{
    internal static class ImportExtension
    {
        public static void SetValue(this object obj, string value, ImportField field)
        {
            var property = obj.GetType().GetProperty(field.AvailableFieldName);
            // A name with no matching public property on the runtime type is skipped silently.
            if (property == null) return;

            if (property.PropertyType == typeof(DateTime) || property.PropertyType == typeof(DateTime?))
            {
                DateTime result;
                // When parsing fails for a DateTime, decimal or int property, that property keeps
                // its current value; for example, "abc" sent to an int property changes nothing.
                if (DateTime.TryParse(value, out result))
                {
                    property.SetValue(obj, result, null);
                    return;
                }
            }
            else if (property.PropertyType == typeof(Decimal) || property.PropertyType == typeof(Decimal?))
            {
                decimal result;
                if (decimal.TryParse(value, out result))
                {
                    property.SetValue(obj, result, null);
                    return;
                }
            }
            else if (property.PropertyType == typeof(Int32) || property.PropertyType == typeof(Int32?))
            {
                int result;
                if (int.TryParse(value, out result))
                {
                    property.SetValue(obj, result, null);
                    return;
                }
            }
            else if (property.PropertyType == typeof(bool))
            {
                bool result;
                // Only a plain bool property reaches this branch, and only "true" or "false" in
                // any letter case parses.
                if (bool.TryParse(value, out result))
                    property.SetValue(obj, result, null);
            }
            else
            {
                // Lowercasing applies only to string properties whose field has ToLowerCase set
                // and whose value is not blank; every other case stores the value as given.
                if (property.PropertyType == typeof(string) && field.ToLowerCase && !string.IsNullOrWhiteSpace(value))
                {
                    property.SetValue(obj, value.ToLower(), null);
                    return;
                }

                property.SetValue(obj, value, null);
            }
        }

        public static bool RowHasValue(this DataRow row, ImportField[] mappedFields)
        {
            int emptyCounter = 0;
            foreach (ImportField field in mappedFields)
            {
                // Fields with no mapped column are skipped but still count toward
                // mappedFields.Count(); with three fields, one of them unmapped and two blank
                // cells, the counter reaches 2, not 3, so the method returns true.
                if (!string.IsNullOrWhiteSpace(field.MappedFieldName))
                    if (string.IsNullOrWhiteSpace(row[field.MappedFieldName].ToString()))
                        emptyCounter++;
            }
            // Returns true when at least one counted cell is non-blank; three mapped fields with
            // three blank cells give false.
            return emptyCounter != mappedFields.Count();
        }

        public static bool HasRequiredValue(this DataRow row, ImportField[] mappedFields)
        {
            var requiredFields = mappedFields.Where(x => x.Required);
            int emptyCounter = 0;
            foreach (ImportField field in requiredFields)
            {
                // The loop stops at the first blank required cell, since one such cell is enough
                // to fail the row; with no required fields the result is true.
                if (emptyCounter > 0) break;
                if (string.IsNullOrWhiteSpace(row[field.MappedFieldName].ToString()))
                    emptyCounter++;
            }
            return emptyCounter == 0;
        }
    }
}
