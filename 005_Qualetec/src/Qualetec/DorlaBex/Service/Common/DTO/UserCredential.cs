/*
 * Carries a user's login record: first and last name, user name, password, an active flag, a type
 * code and an optional linked Guid.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class UserCredential : DataTransferObject, IUserCredential
    {
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public int UserTypeId { get; set; }
        [DataMember]
        public Guid? LinkGuid { get; set; }

        /// <summary>
        /// Gives local names to TordeMex.UserType values, so casting UserType.Admin to int gives
        /// the same number as TordeMex.UserType.Administrator.
        /// </summary>
        public enum UserType
        {
            User = TordeMex.UserType.General,
            Admin = TordeMex.UserType.Administrator
        }

        /// <summary>
        /// Sets only a new Guid Id. IsActive stays false and UserTypeId stays zero until the caller
        /// sets them.
        /// </summary>
        public static UserCredential CreateNew()
        {
            return new UserCredential()
            {
                Id = Guid.NewGuid()
            };
        }
    }
}
