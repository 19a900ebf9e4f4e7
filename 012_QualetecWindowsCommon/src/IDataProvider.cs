#region

using System;
using System.Collections.Generic;

#endregion

namespace Qualetec.Windows.Common
{
    /// <summary>
    /// Defines data provider interface to for Report usage.  This provides interface to wire business logic with the reports.
    /// </summary>
    public interface IDataProvider
    {
        #region Methods

        IEnumerable<object> GetData();

        #endregion
        Guid? GetDefaultReportTemplateId();

    }
}
