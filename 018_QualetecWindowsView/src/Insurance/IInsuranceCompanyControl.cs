/*
 * Editing surface for one insurance company: code, name, three phone numbers, email, website,
 * address and a discontinued flag, plus an InitialFocus method.
 */
using System.ComponentModel;
using Qualetec.ComplextType;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Insurance
{
    public interface IInsuranceCompanyControl
    {
        /// <summary>
        /// DataObjectField(false) marks each of these properties as a data field that is not a
        /// primary key, for data-binding tools that read these members.
        /// </summary>
        [DataObjectField(false)]
        string CompanyCode { get; set; }
        [DataObjectField(false)]
        string CompanyName { get; set; }
        [DataObjectField(false)]
        Phone PhoneWork { get; set; }
        [DataObjectField(false)]
        Phone Mobile { get; set; }
        [DataObjectField(false)]
        Phone Fax { get; set; }
        [DataObjectField(false)]
        string Email { get; set; }   
        [DataObjectField(false)]
        string Website { get; set; }  
        [DataObjectField(false)]
        Address Address { get; set; }
        [DataObjectField(false)]
        bool Discontinued { get; set; }
        void InitialFocus();
    }
}
