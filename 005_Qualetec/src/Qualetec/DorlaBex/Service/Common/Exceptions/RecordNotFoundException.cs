/*
 * Thrown with a message when a requested record cannot be found.
 */
using System;

namespace Qualetec.DorlaBex.Service.Common.Exceptions
{
    public class RecordNotFoundException : Exception
    {
        public RecordNotFoundException(string message)
            : base(message)
        {
        }
    }
}
