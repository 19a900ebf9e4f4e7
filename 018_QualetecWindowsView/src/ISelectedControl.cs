/*
 * Describes a generic multi-select control returning its selected records as a list and reporting
 * selection changes and binding completion.
 */
using System;
using System.Collections.Generic;
namespace Qualetec.Windows.View
{
        public interface ISelectedControl<T>
        {
            event EventHandler SelectionChanged;

            event EventHandler DataBindingComplete;

            bool EnableControl { set; }

            IList<T> GetSelectedRecords();
        }
}
