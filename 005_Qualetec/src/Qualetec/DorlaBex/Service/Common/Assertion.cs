/*
 * Guard helpers: AssertParameterNotNull throws ArgumentNullException naming the parameter when it
 * is null, and AssertParameter throws ArgumentException with the description and name when the
 * condition is false.
 */
using System;

namespace Qualetec.DorlaBex.Service.Common
{
    public class Assertion
    {
        public static void AssertParameterNotNull(string paramName, object parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(paramName);
            }
        }

        public static void AssertParameter(string paramName, string description, bool condition)
        {
            if (!condition)
            {
                throw new ArgumentException(description, paramName);
            }
        }
    }
}
