/*
 * Represents an insurance company and implements IInsuranceCompany, with Create giving a new
 * instance a fresh Id. Every property except CompanyCode keeps a private field and calls
 * NotifyPropertyChanged only when the assigned value differs; CompanyCode is an auto-property and
 * never notifies.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Qualetec.ComplextType;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class InsuranceCompany : DataTransferObject, IInsuranceCompany
	{
		[DataMember]
		public string CompanyCode { get; set; }

		private string _companyName;
		/// <summary>
		/// Required and StringLength(255) are only metadata: the setter accepts null or a
		/// 300-character name without complaint, and the limits apply only where a DataAnnotations
		/// validator is run on the object.
		/// </summary>
		[DataMember]
		[Required]
		[StringLength(255)]
		public string CompanyName
		{
			get { return _companyName; }
			set
			{
				if (_companyName != value)
				{
					_companyName = value;
					NotifyPropertyChanged("CompanyName");
				}
			}
		}

		private Phone _phoneWork;
		[DataMember]
		public Phone PhoneWork
		{
			get { return _phoneWork; }
			set
			{
				// The comparison uses whatever equality the Phone type defines; if it defines
				// none, a different instance with equal content still counts as a change and
				// notifies.
				if (_phoneWork != value)
				{
					_phoneWork = value;
					NotifyPropertyChanged("PhoneWork");
				}
			}
		}

		private Phone _mobile;
		[DataMember]
		public Phone Mobile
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

		private Phone _fax;
		[DataMember]
		public Phone Fax
		{
			get { return _fax; }
			set
			{
				if (_fax != value)
				{
					_fax = value;
					NotifyPropertyChanged("Fax");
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

		private string _webSite;
		[DataMember]
		public string Website
		{
			get { return _webSite; }
			set
			{
				if (_webSite != value)
				{
					_webSite = value;
					NotifyPropertyChanged("Website");
				}
			}
		}

		private Address _address;
		[DataMember]
		public Address Address
		{
			get { return _address; }
			set
			{
				if (_address != value)
				{
					_address = value;
					NotifyPropertyChanged("Address");
				}
			}
		}

		private bool _discontinued;
		[DataMember]
		public bool Discontinued
		{
			get { return _discontinued; }
			set
			{
				if (_discontinued != value)
				{
					_discontinued = value;
					NotifyPropertyChanged("Discontinued");
				}
			}
		}

		/// <summary>
		/// Only Id is set; every other property keeps its default until assigned.
		/// </summary>
		public static InsuranceCompany Create()
		{
			return new InsuranceCompany {Id = Guid.NewGuid()};
		}
	}
}
