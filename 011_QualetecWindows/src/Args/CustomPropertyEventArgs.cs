/*
 * Passes a named property and its value, both settable by handlers.
 */
using System;

namespace Qualetec.Windows.Args
{
    public class CustomPropertyEventArgs : EventArgs
    {
        #region Properties
        public string PropertyName { get; set; }
        public object Value { get; set; }
        #endregion
    }
}
