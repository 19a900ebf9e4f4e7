/*
 * Defines the exception for a record that would clash with an existing one; each of its three
 * constructors just passes an optional message and inner exception to Exception.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence.Exceptions
{
    #region NameSpaces

    using System;

    #endregion

    public class DuplicateRecordException : Exception
    {
        public DuplicateRecordException()
        { 
        }

        public DuplicateRecordException(string message)
            : base(message)
        { 
        }

        public DuplicateRecordException(string message, Exception inner)
            : base(message, inner)
        { 
        }
    }
}
