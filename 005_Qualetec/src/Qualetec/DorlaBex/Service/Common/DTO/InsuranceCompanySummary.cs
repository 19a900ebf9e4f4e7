/*
 * Holds insurance company contact details as plain strings, where InsuranceCompany uses Phone
 * values for its numbers. CompanyCode is an auto-property and never notifies; the other five
 * setters call NotifyPropertyChanged only when the string actually changes.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class InsuranceCompanySummary: DataTransferObject
	{
		[DataMember]
		public string CompanyCode { get; set; }

		private string _companyName;
		[DataMember]
		public string CompanyName
		{
			get { return _companyName; }
			set
			{
				// String inequality compares contents ordinally, so assigning an equal string
				// built elsewhere raises nothing, while going from null to an empty string does
				// count as a change.
				if (_companyName != value)
				{
					_companyName = value;
					NotifyPropertyChanged("CompanyName");
				}
			}
		}

		private string _contact;
		[DataMember]
		public string Contact
		{
			get { return _contact; }
			set
			{
				if (_contact != value)
				{
					_contact = value;
					NotifyPropertyChanged("Contact");
				}
			}
		}

		private string _phoneWork;
		[DataMember]
		public string PhoneWork
		{
			get { return _phoneWork; }
			set
			{
				if (_phoneWork != value)
				{
					_phoneWork = value;
					NotifyPropertyChanged("PhoneWork");
				}
			}
		}

		private string _mobile;
		[DataMember]
		public string Mobile
		{
			get { return _mobile; }
			set
			{
				if (_mobile != value)
				{
					_mobile = value;
					NotifyPropertyChanged("Mobile");
				}
			}
		}

		private string _email;
		[DataMember]
		public string Email
		{
			get { return _email; }
			set
			{
				if (_email != value)
				{
					_email = value;
					NotifyPropertyChanged("Email");
				}
			}
		}
	}
}
