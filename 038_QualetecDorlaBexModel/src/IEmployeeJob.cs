/*
 * Links one employee to one job through a pair of non-null Guid ids.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface IEmployeeJob : IDomainObject
    {
        Guid EmployeeId { get; set; }
        Guid JobId { get; set; }
    }
}
