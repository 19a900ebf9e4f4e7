/*
 * Communication log entry: delivery date, destination and message as raw bytes.
 */
using System;

namespace Qualetec.DorlaBex.Model
{
    public interface ICommunicationLog : IDomainObject
    {
        DateTime DeliveryDate { get; set; }
        string Destination { get; set; }
        byte[] Message { get; set; }
    }
}
