/*
 * Logs one sent message with its delivery time, destination string and body as bytes. The setters
 * assign directly, so Message holds the very array the caller passed, and no change is tracked.
 */
using System;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class CommunicationLog : DomainObject, ICommunicationLog
    {
        private DateTime _deliveryDate;
        private String _destination;
        private byte[] _message;
     
        public DateTime DeliveryDate
        {
            get { return _deliveryDate; }
            set{_deliveryDate=value;}
        }
                
        public String Destination
        {
            get { return _destination; }
            set{_destination=value;}
        }

        public byte[] Message
        {
            get { return _message; }
            set{_message=value;}
        }

     

    }
}
