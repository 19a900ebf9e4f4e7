/*
 * Rejects a user credential whose UserName is already held by a different record in the user
 * credential repository.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validations
{
    public class UserNameDuplicateValidation : IValidation
    {
        private Service.Common.DTO.UserCredential _obj;
        public UserNameDuplicateValidation(Service.Common.DTO.UserCredential obj)
        {
            _obj = obj;
        }

        public Exception Exception
        {
            get { return new Exception("UserName already exists"); }
        }

        public bool IsValid
        {
            get
            {
                // A blank or whitespace user name skips the lookup and passes.
                if (string.IsNullOrWhiteSpace(_obj.UserName))
                    return true;

                var findRequest = new FindUserCredentialRequest { UserName = _obj.UserName };

                // Matching rules for UserName are decided inside FindUser; only the first returned
                // record is examined.
                var obj = Repositories.UserCredentialRepository.FindUser(findRequest).Records.FirstOrDefault();
                if (obj == null)
                    return true;

                // Passes when that record is this same credential, so re-saving a user with an
                // unchanged name is allowed.
                return obj.Id == _obj.Id;
            }
        }
    }
}
