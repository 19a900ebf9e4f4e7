/*
 * Describes the company details editor, carrying name, address, phone and fax, email, registration
 * numbers and tax settings, with the tax rate held as a decimal.
 */
namespace Qualetec.Windows.View.Company
{
    using Qualetec.Windows.Interfaces;
    using System;

    using Qualetec.ComplextType;

    public interface ICompanyControl : IControlDataBinding
    {
        string CompanyName { get; set; }

        Address Address { get;set; }

        Phone PhoneNumber { get; set; }

        Phone Fax { get; set; }

        string EmailAddress { get; set; }

        string GstNumber { get; set; }

        string CompanyRegNumber { get; set; }

        string TaxType { get; set; }

        Decimal TaxRate { get; set; }
    }
}
