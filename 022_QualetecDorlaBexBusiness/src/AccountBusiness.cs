/*
 * Exposes account lookup and batch add, update and delete through the IAccountBusiness interface,
 * implemented explicitly so the methods are reachable only through that interface. Reads go
 * straight to the account repository and convert the records to DTOs. Writes first validate the
 * request's session, then register each change in a unit of work bound to that session and commit
 * once at the end. SetAccount is the one place DTO fields are copied onto domain accounts, and
 * both the create and update paths use it.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Validation;
using Account = Qualetec.DorlaBex.Service.Common.DTO.Account;

namespace Qualetec.DorlaBex.Business
{
    public class AccountBusiness : IAccountBusiness
    {
        /// <summary>
        /// Passes the request unchanged to the repository and sets Success to true however many
        /// records come back, so no match yields an empty array rather than a failure.
        /// </summary>
        FindAccountResponse IAccountBusiness.FindAccount(FindAccountRequest request)
        {
            var result = Repositories.AccountRepository.FindAccount(request);

            var response = new FindAccountResponse
            {
                Accounts = result.Records.ConvertAccounts().ToArray(),
                Success = true
            };

            return response;
        }

        AddAccountResponse IAccountBusiness.AddAccount(AddAccountRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new Repository.UnitOfWork(session))
            {
                var repository = Repositories.AccountRepository;

                // Each DTO is validated just before it is registered. If the third of five
                // accounts fails validation, the exception leaves the method before Commit is
                // called for any of the five.
                foreach (var s in request.Accounts)
                {
                    ValidationHelper.EnsureFieldValid(s);
                    var account = CreateNewAccount(s);

                    uow.RegisterNew(account, repository);
                }

                // A single commit covers every account registered in the loop above.
                uow.Commit();
                var response = new AddAccountResponse {Success = true};

                return response;
            }
        }

        UpdateAccountResponse IAccountBusiness.UpdateAccount(UpdateAccountRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new Repository.UnitOfWork(session))
            {
                var repository = Repositories.AccountRepository;

                foreach (var s in request.Accounts)
                {
                    ValidationHelper.EnsureFieldValid(s);
                    // The existing record is loaded first, so an Id that is not already stored
                    // raises RecordNotFoundException instead of registering a new account.
                    var account = GetAccountToUpdate(s);

                    uow.RegisterChanged(account, repository);
                }

                uow.Commit();
                var response = new UpdateAccountResponse {Success = true};

                return response;
            }
        }

        DeleteAccountResponse IAccountBusiness.DeleteAccount(DeleteAccountRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new Repository.UnitOfWork(session))
            {
                // Looks the account up by id with the same finder the read path uses, and takes
                // the first record if several match.
                var account =
                    Repositories.AccountRepository.FindAccount(new FindAccountRequest {AccountId = request.AccountId})
                        .Records.FirstOrDefault();
                // A missing account is reported here as ArgumentException, while the update path
                // throws RecordNotFoundException.
                if(account == null)
                    throw new ArgumentException("Account not found");

                uow.RegisterRemoved(account, Repositories.AccountRepository);

                uow.Commit();

                var response = new DeleteAccountResponse {Success = true};
                return response;
            }
        }

        /// <summary>
        /// Builds a fresh domain account from the DTO, keeping the Id the caller supplied rather
        /// than assigning one here.
        /// </summary>
        private IAccount CreateNewAccount(Account source)
        {
            var domainAccount = new Qualetec.DorlaBex.Domain.DomainObjects.Account();
            SetAccount(source, domainAccount);

            return domainAccount;
        }

        /// <summary>
        /// Loads the stored account and overwrites its fields from the DTO, so the returned object
        /// is the repository's own record.
        /// </summary>
        private IAccount GetAccountToUpdate(Account source)
        {
            var account = Repositories.AccountRepository.FindAccount(new FindAccountRequest { AccountId = source.Id }).Records.FirstOrDefault();
            if (account == null)
                throw new RecordNotFoundException("Account could not be found");

            SetAccount(source, account);

            return account;
        }

        /// <summary>
        /// Copies eight properties, Id included. Any other property of the destination keeps its
        /// current value on update and its initial value on create.
        /// </summary>
        private void SetAccount(Account source, IAccount destination)
        {
            destination.Id = source.Id;
            destination.AccountName = source.AccountName;
            destination.AccountNumber = source.AccountNumber;
            destination.AccountNumberPrefix = source.AccountNumberPrefix;
            destination.AccountType = source.AccountType;
            destination.Description = source.Description;
            destination.GstCode = source.GstCode;
            destination.IsActive = source.IsActive;
        }
    }
}
