/*
 * Blocks deletion of a report template flagged as system or as the default report; the IValidation
 * members are implemented explicitly, so they are reachable only through the interface.
 */
using System;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validations
{
    class ReportTemplateDeleteValidation:IValidation
    {
        IReportTemplate obj;
        public ReportTemplateDeleteValidation(IReportTemplate obj)
        {
            this.obj = obj;
        }


        Exception IValidation.Exception
        {
            get { return new Exception("System or default report template cannot be deleted."); }
        }

        bool IValidation.IsValid
        {
            get
            {
                var valid = !obj.IsSystem;
                // IsDefaultReport is read only when IsSystem is false.
                if (valid)
                    valid = !obj.IsDefaultReport;
                return valid;
            }
        }
    }
}
