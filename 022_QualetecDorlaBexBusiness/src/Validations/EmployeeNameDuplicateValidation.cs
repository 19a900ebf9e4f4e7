/*
 * Rejects an employee whose FirstName and LastName both equal those of another employee in the
 * repository.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validations
{
    public class EmployeeNameDuplicateValidation : IValidation
    {
        private Service.Common.DTO.Employee _employee;
        public EmployeeNameDuplicateValidation(Service.Common.DTO.Employee employee)
        {
            _employee = employee;
        }

        public Exception Exception
        {
            get { return new Exception("Employee Name already exists"); }
        }

        public bool IsValid
        {
            get
            {
                // String.Equals here is ordinal and case-sensitive, blank names are not skipped,
                // and a record with the same Id is excluded, so re-saving an employee under an
                // unchanged name passes.
                return
                    !(Repositories.EmployeeRepository.Find().Where(
                            e => e.FirstName.Equals(_employee.FirstName) && e.LastName.Equals(_employee.LastName) && !e.Id.Equals(_employee.Id)).Any());
            }
        }
    }
}
