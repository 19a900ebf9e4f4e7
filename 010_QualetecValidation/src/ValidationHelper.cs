/*
 * Runs DataAnnotations validation on any object, either returning the collected results or
 * throwing on the first failure. TryValidate builds a new context and an empty result list, then
 * passes both to Validator.TryValidateObject. EnsureFieldValid is an extension on object that
 * calls TryValidate and turns the first result into a plain Exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Qualetec.Validation
{
    public static class ValidationHelper
    {
        [Obsolete("Consider use TryValidate instead", true)]
        public static IEnumerable<ErrorInfo> Validate(object instance)
        {
            return from prop in TypeDescriptor.GetProperties(instance).Cast<PropertyDescriptor>()
                   from attr in prop.Attributes.OfType<ValidationAttribute>()
                   where !attr.IsValid(prop.GetValue(instance))
                   select new ErrorInfo(prop.Name, attr.FormatErrorMessage(string.Empty), instance);
        }

        /// <summary>
        /// Defaults to checking every validation attribute, not just the Required ones.
        /// </summary>
        public static bool TryValidate(object instance, out ICollection<ValidationResult> results)
        {
            return TryValidate(instance, out results, true);
        }

        public static bool TryValidate(object instance, out ICollection<ValidationResult> results, bool validateAllProperties)
        {
            var context = new ValidationContext(instance, null, null);
            results = new List<ValidationResult>();
            return Validator.TryValidateObject(instance, context, results, validateAllProperties);
        }

        public static void EnsureFieldValid(this object instance)
        {
            ICollection<ValidationResult> results = null;
            // Only the first result's message becomes the exception text, and any later failures
            // are dropped.
            if (!TryValidate(instance, out results))
                throw new Exception(results.FirstOrDefault().ErrorMessage);
        }
    }
}
