/*
 * Carries an error message and the names of the members it concerns. The message can be changed
 * later, but the member names can only be set by a constructor.
 */
using System.Collections.Generic;

namespace Qualetec.Validation
{
    public class ValidationInfo
    {
        public ValidationInfo(string errorMessage)
            : this(errorMessage, null)
        {
        }

        /// <summary>
        /// Copy constructor for subclasses: the member-name sequence is shared rather than copied,
        /// and a null source leaves both properties null.
        /// </summary>
        protected ValidationInfo(ValidationInfo validationInfo)
        {
            if (validationInfo != null)
            {
                this.ErrorMessage = validationInfo.ErrorMessage;
                this.MemberNames = validationInfo.MemberNames;
            }
        }

        public ValidationInfo(string errorMessage, IEnumerable<string> memberNames)
        {
            this.ErrorMessage = errorMessage;
            this.MemberNames = memberNames;
        }

        public string ErrorMessage { get; set; }
        public IEnumerable<string> MemberNames { get; private set; }
    }
}
