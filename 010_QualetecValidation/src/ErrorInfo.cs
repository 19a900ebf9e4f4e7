/*
 * Holds one validation failure as a read-only record: the property name, its error message and the
 * object that was checked, all fixed by the constructor.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.Validation
{
    /// <summary>
    /// Because error is set to true, any use of this type outside an obsolete member fails to
    /// compile.
    /// </summary>
    [Obsolete("depricated: please use ValidationResult instead", true)]
    public class ErrorInfo
    {
        private string _propertyName;
        private string _errorMessage;
        private object _instance;

        public ErrorInfo(string propertyName, string errorMessage, object instance)
        {
            _propertyName = propertyName;
            _errorMessage = errorMessage;
            _instance = instance;
        }

        public string PropertyName
        {
            get { return _propertyName; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
        }

        public object Instance
        {
            get { return _instance; }
        }
    }
}
