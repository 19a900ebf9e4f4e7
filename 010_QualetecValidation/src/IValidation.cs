/*
 * One check's result: whether it passed and the exception to throw otherwise.
 */
using System;

namespace Qualetec.Validation
{
    public interface IValidation
    {
        bool IsValid { get; }
        Exception Exception { get; }
    }
}
