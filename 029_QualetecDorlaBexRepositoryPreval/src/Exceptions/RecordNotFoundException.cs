/*
 * Defines the exception for a lookup that finds no matching record; each of its three constructors
 * just passes an optional message and inner exception to Exception.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence.Exceptions
{
    #region NameSpaces

    using System;

    #endregion

    public class RecordNotFoundException : Exception
    {
        public RecordNotFoundException()
        { 
        }

        public RecordNotFoundException(string message)
            : base(message)
        { 
        }

        public RecordNotFoundException(string message, Exception inner)
            : base(message, inner)
        { 
        }
    }
}
