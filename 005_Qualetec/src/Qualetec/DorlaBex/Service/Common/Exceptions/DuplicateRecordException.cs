/*
 * Thrown with a message when a record being saved already exists.
 */
using System;

namespace Qualetec.DorlaBex.Service.Common.Exceptions
{
    public class DuplicateRecordException : Exception
    {
        public DuplicateRecordException(string message)
            : base(message)
        {
        }
    }
}
