/*
 * Registers the insurance company form with the form-holder base under a fixed GUID and the
 * display name "Insurance Company".
 */
using Qualetec.Windows.Interfaces;
using System;

namespace Qualetec.Windows.Manager.Insurance
{
    public class InsuranceCompanyFormHolder : FormHolder
    {
        public InsuranceCompanyFormHolder()
            : base(Guid.Parse("A8D5A653-BA66-4F42-8C61-556C8B8BA47F"))
        {
            this.FormName = "Insurance Company";
        }
    }
}
