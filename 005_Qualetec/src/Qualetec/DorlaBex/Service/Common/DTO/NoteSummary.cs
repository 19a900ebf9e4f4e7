/*
 * Summarizes one note by owner, entry date, who entered it and subject; OwnerId is an
 * auto-property, while the other three setters notify only on a real change.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
	[DataContract]
	public class NoteSummary : DataTransferObject
	{
		[DataMember]
		public Guid OwnerId { get; set; }

		private DateTime _dateEntered;
		[DataMember]
		public DateTime DateEntered
		{
			get { return _dateEntered; }
			set
			{
				// DateTime equality compares ticks only, so a value differing just in Kind, such
				// as Utc versus Local with the same ticks, counts as unchanged.
				if (_dateEntered != value)
				{
					_dateEntered = value;
					NotifyPropertyChanged("DateEntered");
				}
			}
		}

		private string _enteredBy;
		[DataMember]
		public string EnteredBy
		{
			get { return _enteredBy; }
			set
			{
				if (_enteredBy != value)
				{
					_enteredBy = value;
					NotifyPropertyChanged("EnteredBy");
				}
			}
		}

		private string _subject;
		[DataMember]
		public string Subject
		{
			get { return _subject; }
			set
			{
				if (_subject != value)
				{
					_subject = value;
					NotifyPropertyChanged("Subject");
				}
			}
		}
	}
}
