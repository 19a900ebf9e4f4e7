/*
 * Search criteria for insurance companies, code, name and whether discontinued ones are included,
 * with Search and Clear events.
 */
using System;


namespace Qualetec.Windows.View.Insurance
{
    public interface IFindInsuranceCompanyControl
    {
        event EventHandler Search;
        event EventHandler Clear;
        string CompanyCode { get; set; }
        string InsuranceCompanyName { get; set; }
        bool IncludeDiscontinued { get; set; }
    }
}
