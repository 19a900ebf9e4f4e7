/*
 * Describes nullable employee dates, an int gender value and an active flag.
 */
namespace Qualetec.Windows.View.Employee
{
    using System;

    public interface IEmployeeAdditionalInfoControl
    {
        DateTime? BirthDate { get; set; }

        DateTime? DateHired { get; set; }

        DateTime? LastReviewDate { get; set; }

        int Gender { get; set; }

        bool IsActive { get; set; }
    }
}
