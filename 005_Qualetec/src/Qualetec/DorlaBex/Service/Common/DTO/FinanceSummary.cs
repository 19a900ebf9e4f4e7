/*
 * Carries one entity's finance figures across a data contract: five balance-due levels and four
 * transaction totals, tagged with the entity's id and name. All nine decimal properties follow one
 * pattern: a private backing field, and a setter that stores the value and calls
 * NotifyPropertyChanged only when it differs, so assigning the same value twice raises nothing.
 * Under [DataContract] only [DataMember] members are serialized, so the backing fields never
 * travel on their own.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class FinanceSummary : DataTransferObject
	{
		/// <summary>
		/// EntityId and EntityName are auto-properties, so changing them raises no change
		/// notification, unlike the decimals below.
		/// </summary>
		[DataMember]
		public Guid EntityId { get; set; }

		[DataMember]
		public string EntityName { get; set; }

		private decimal _balanceDueLevel1;
		[DataMember]
		public decimal BalanceDueLevel1
		{
			get { return _balanceDueLevel1; }
			set
			{
				// Decimal comparison ignores scale: assigning 1.00 over a stored 1.0 counts as no
				// change, keeps the old representation and raises nothing.
				if (_balanceDueLevel1 != value)
				{
					_balanceDueLevel1 = value;
					NotifyPropertyChanged("BalanceDueLevel1");
				}
			}
		}

		private decimal _balanceDueLevel2;
		[DataMember]
		public decimal BalanceDueLevel2
		{
			get { return _balanceDueLevel2; }
			set
			{
				if (_balanceDueLevel2 != value)
				{
					_balanceDueLevel2 = value;
					NotifyPropertyChanged("BalanceDueLevel2");
				}
			}
		}

		private decimal _balanceDueLevel3;
		[DataMember]
		public decimal BalanceDueLevel3
		{
			get { return _balanceDueLevel3; }
			set
			{
				if (_balanceDueLevel3 != value)
				{
					_balanceDueLevel3 = value;
					NotifyPropertyChanged("BalanceDueLevel3");
				}
			}
		}

		private decimal _balanceDueLevel4;
		[DataMember]
		public decimal BalanceDueLevel4
		{
			get { return _balanceDueLevel4; }
			set
			{
				if (_balanceDueLevel4 != value)
				{
					_balanceDueLevel4 = value;
					NotifyPropertyChanged("BalanceDueLevel4");
				}
			}
		}

		private decimal _balanceDueLevel5;
		[DataMember]
		public decimal BalanceDueLevel5
		{
			get { return _balanceDueLevel5; }
			set
			{
				if (_balanceDueLevel5 != value)
				{
					_balanceDueLevel5 = value;
					NotifyPropertyChanged("BalanceDueLevel5");
				}
			}
		}

		private decimal _transactionMonthToDate;
		[DataMember]
		public decimal TransactionMonthToDate
		{
			get { return _transactionMonthToDate; }
			set
			{
				if (_transactionMonthToDate != value)
				{
					_transactionMonthToDate = value;
					NotifyPropertyChanged("TransactionMonthToDate");
				}
			}
		}

		/// <summary>
		/// The notification string is the property name, TransactionYearToDate, not the plural
		/// field name; renaming either must keep that string equal to the property's name.
		/// </summary>
		private decimal _transactionsYearToDate;
		[DataMember]
		public decimal TransactionYearToDate
		{
			get { return _transactionsYearToDate; }
			set
			{
				if (_transactionsYearToDate != value)
				{
					_transactionsYearToDate = value;
					NotifyPropertyChanged("TransactionYearToDate");
				}
			}
		}

		private decimal _transactionLastYear;
		[DataMember]
		public decimal TransactionLastYear
		{
			get { return _transactionLastYear; }
			set
			{
				if (_transactionLastYear != value)
				{
					_transactionLastYear = value;
					NotifyPropertyChanged("TransactionLastYear");
				}
			}
		}	
		
		private decimal _transactionLifeTime;
		[DataMember]
		public decimal TransactionLifeTime
		{
			get { return _transactionLifeTime; }
			set
			{
				if (_transactionLifeTime != value)
				{
					_transactionLifeTime = value;
					NotifyPropertyChanged("TransactionLifeTime");
				}
			}
		}
	}
}
