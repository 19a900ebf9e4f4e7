/*
 * Manages the single company record and the messaging features built around it. It imports
 * licenses under the company name, sends e-mail through SMTP settings held in e-mail preferences,
 * and sends SMS through a provider chosen from SMS preferences, logging each destination
 * afterwards. It also finds, adds, updates and deletes SMS and e-mail templates, refusing deletes
 * while a preference still points at the template, and fills templates through translator classes.
 * It builds GST return figures on either a payment or an invoice basis. Write operations validate
 * the session, register changes on a UnitOfWork and commit it before answering.
 */
using System;
using System.Linq;

using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.Validation;
using System.Collections.Generic;
using System.Net;
using Qualetec.DorlaBex.Service.Common.SMS;
using Qualetec.DorlaBex.Service.Common.Translators;
using Qualetec.QualetecOnline.Api.V1.Models;
using ValroRen;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;
using UserCredential = Qualetec.QualetecOnline.Api.V1.Models.UserCredential;

namespace Qualetec.DorlaBex.Business
{
    /// <summary>
    /// Holds no instance state, so each call stands alone and every write opens its own UnitOfWork.
    /// Several members are explicit interface implementations and can only be reached through an
    /// ICompanyBusiness reference, while others are public.
    /// </summary>
    public class CompanyBusiness : ICompanyBusiness
    {
        /// <summary>
        /// SMS provider whose settings come from a JSON preference string holding an API key. The
        /// string is parsed again on every Send or GetBalance, and each call builds a fresh API
        /// service from the key.
        /// </summary>
        public class QualetecNZ : ISmsProvider
        {
            /// <summary>
            /// Send splits longer messages into parts of at most this many characters and sends
            /// each part as a separate request.
            /// </summary>
            const int MaxMsgLength = 160;
            /// <summary>
            /// Only reported through MaxDestinationNumber; Send itself passes every entry of sms.To
            /// without checking the count.
            /// </summary>
            const int MaxDestNumber = 100;

            /// <summary>
            /// Raw JSON text that is parsed only inside BuildCredential, so malformed JSON is not
            /// detected here but when Send or GetBalance runs.
            /// </summary>
            string preference;

            public QualetecNZ(string preference)
            {
                // IsNullOrWhiteSpace rejects null, empty and blank strings alike, so a provider is
                // never built without some setting text.
                if (string.IsNullOrWhiteSpace(preference))
                {
                    throw new ArgumentNullException("preference");
                }

                this.preference = preference;
            }

            public string ProviderName
            {
                get { return "Qualetec NZ"; }
            }

            public int MaxMessageLength
            {
                get { return MaxMsgLength; }
            }

            public int MaxDestinationNumber
            {
                get { return MaxDestNumber; }
            }

            /// <summary>
            /// Each call makes a live network request through RequestBalance; nothing is cached
            /// between calls.
            /// </summary>
            public decimal GetBalance()
            {
                return RequestBalance();
            }
            /// <summary>
            /// Every part of the split message goes to all destinations in one request. If a later
            /// part fails, SendSMS throws, the remaining parts are not sent, and the earlier parts
            /// have already gone out.
            /// </summary>
            public void Send(SMSMessage sms)
            {
                if (sms == null)
                {
                    throw new ArgumentNullException("message");
                }

                // The credential is parsed once per Send, and its API key is copied into the
                // UserCredential that authenticates the service.
                var credential = BuildCredential();

                var cr = new UserCredential
                {
                    Key = credential.API
                };

                var splittedMessages = SMSHelper.SplitByLength(sms.Message, this.MaxMessageLength);

                // One service instance is created and shared by all parts of this message.
                var svc = new QualetecOnline.Api.V1.QualetecApiService(cr);

                foreach (var message in splittedMessages)
                {
                    SendSMS(sms.To, message, svc);
                }
            }

            /// <summary>
            /// Destinations are joined with commas into a single To value, so {"a","b"} becomes
            /// "a,b". An unsuccessful result becomes an Exception carrying the service's message,
            /// and CompanyBusiness.SendSMS turns that into a failed response.
            /// </summary>
            void SendSMS(string[] destination, string message, QualetecOnline.Api.V1.QualetecApiService service)
            {
                var result = service.SMS.Send(new QualetecOnline.Api.V1.SendSMSRequest
                {
                    To = string.Join(",", destination),
                    Message = message,
                    Provider = 2
                }).Execute();

                if (!result.Success)
                {
                    throw new Exception(result.Message);
                }
            }

            /// <summary>
            /// The API key is sent twice, once in the service credential and once in the request
            /// body. The returned balance is cast to decimal for the ISmsProvider contract.
            /// </summary>
            decimal RequestBalance()
            {
                var credential = BuildCredential();

                var arsvc = new QualetecOnline.Api.V1.QualetecApiService(new UserCredential { Key = credential.API }).Account;

                var request = new QualetecOnline.Api.V1.GetApiAccountBalanceRequest() { AccountType = 2, Key = credential.API };

                var response = arsvc.GetBalance(request).Execute();

                return (decimal)response.Balance;
            }

            /// <summary>
            /// Json.NET maps the JSON property API onto QualetecSMSCredential.API; this is the only
            /// place the preference text is read.
            /// </summary>
            private QualetecSMSCredential BuildCredential()
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<QualetecSMSCredential>(this.preference);
            }
        }

        /// <summary>
        /// Shape of the JSON setting stored for the nested provider; only the API key is read.
        /// </summary>
        public class QualetecSMSCredential
        {
            public string API { get; set; }
        }

        /// <summary>
        /// Returns the stored company converted to its DTO. The request is not used and no session
        /// is checked.
        /// </summary>
        CompanyInfoResponse ICompanyBusiness.GetCompany(CompanyInfoRequest request)
        {
            return new CompanyInfoResponse
            {
                CompanyInfo = Repositories.CompanyRepository.GetCompany().ConvertCompany(),
                Success = true
            };
        }

        /// <summary>
        /// The session is validated before the fields. If either check throws, no UnitOfWork is
        /// opened and nothing is saved.
        /// </summary>
        UpdateCompanyResponse ICompanyBusiness.UpdateCompany(UpdateCompanyRequest request)
        {
            IApplicationSession requestSession;
            SessionHelper.ValidateSession(request, out requestSession);

            ValidationHelper.EnsureFieldValid(request.CompanyInfo);

            using (UnitOfWork uow = new UnitOfWork(requestSession))
            {
                // Loads the existing record and copies the editable fields onto it; it throws if
                // no company exists yet.
                ICompany company = GetCompanyToSave(request.CompanyInfo);
                uow.RegisterChanged(company, Repositories.CompanyRepository);

                uow.Commit();

                return new UpdateCompanyResponse { Success = true };
            }
        }

        /// <summary>
        /// Runs without a session. The company name comes from the first license, so Licenses must
        /// hold at least one entry; otherwise the access to CompanyName throws before the try
        /// block, and that exception escapes instead of becoming a failed response.
        /// </summary>
        ImportLicenseResponse ICompanyBusiness.ImportLicense(ImportLicenseRequest request)
        {
            using (UnitOfWork uow = new UnitOfWork())
            {
                // Registers a new or renamed company on this unit of work, to be committed
                // together with the license import.
                UpdateCompany(uow, request.Licenses.FirstOrDefault().CompanyName);
                ILicenseBusiness licenseBusiness = new LicenseBusiness();

                try
                {
                    var response = licenseBusiness.ImportLicense(request);
                    if (response.Success)
                    {
                        // The company change is committed only when the import reports success. On
                        // failure, or on an exception, the registered company change is never
                        // committed.
                        uow.Commit();    
                    }
                    

                    return response;
                }
                catch (Exception ex)
                {
                    // Exceptions from the license import are returned as a failed response
                    // carrying the exception message.
                    return new ImportLicenseResponse { Success = false, Message = ex.Message };
                }
            }
        }

        /// <summary>
        /// Sends an HTML e-mail whose body is decoded from bytes. From is used as both the From and
        /// Sender addresses. Exceptions from the preference lookup, the casts or the send are not
        /// caught, so they reach the caller.
        /// </summary>
        public SendEmailResponse SendEmail(SendEmailRequest request)
        {
            var emlClient = new EmailClient
            {
                From = request.From,
                Sender = request.From,
                To = request.To,
                Cc = request.Cc,
                Subject = request.Subject,
                Attachements = request.Attachments,
                IsBodyHtml = true,
                Body = request.Message.BytesToString()
            };
            // The SMTP server is the one the e-mail preferences name.
            var smtp = ((IPreferenceValueBusiness)ObjectFactory.Resolve<PreferenceValueBusiness>()).FindPreferenceValue(new FindPreferenceValueRequest { PreferenceType = (byte)TordeMex.PreferenceType.Email })
                .PreferenceValues.ToDictionary(p => p.PreferenceDescription, p => p.Value);
            // The e-mail preferences are keyed by PreferenceDescription. A missing key throws
            // KeyNotFoundException, and two preferences with the same description make
            // ToDictionary throw. "as string" yields null for a value that is not a string.
            emlClient.Host = smtp["SMTPMailHost"] as string;
            // Unboxing casts require the stored values to be a boxed int and a boxed bool; any
            // other type throws InvalidCastException.
            emlClient.Port = (int)smtp["SmtpPort"];
            emlClient.EnableSsl = (bool)smtp["EnableSSL"];
            // Explicit credentials are set only when authentication is required; otherwise
            // EmailClient keeps its own credential settings.
            if ((bool)smtp["SmtpServerRequireAuth"])
            {
                emlClient.UseDefaultCredential = false;
                emlClient.Credentials = new NetworkCredential(smtp["SmtpUserName"] as string, smtp["SmtpPassword"] as string);
            }

            emlClient.Send();

            return new SendEmailResponse { Success = true };
        }

        /// <summary>
        /// Returns a failure rather than throwing when no provider is configured.
        /// </summary>
        public SendSMSResponse SendSMS(SendSMSRequest request)
        {
            Assertion.AssertParameterNotNull("request", request);

            // CreateSmsProvider returns null when the SMS preferences cannot be read, when SMS is
            // disabled, or when the stored provider matches no known provider.
            var smsProvider = CreateSmsProvider();

            if (smsProvider == null)
            {
                return new SendSMSResponse
                {
                    Success = false,
                    Message = "SMS setting has not been setup"
                };
            }

            try
            {
                // Logging runs only after Send returns, so failed sends are not logged. An
                // exception thrown while logging also produces a failed response, even though the
                // messages were already sent.
                smsProvider.Send(request.Message);
                LogMessage(request.Message.Message, request.Message.To);
            }
            catch (Exception ex)
            {
                return new SendSMSResponse
                {
                    Success = false,
                    Message = ex.Message
                };
            }

            return new SendSMSResponse { Success = true };
        }

        /// <summary>
        /// Reports the configured provider's limits and current balance. GetBalance makes a network
        /// call, and its exceptions are not caught here.
        /// </summary>
        public GetSmsProviderResponse GetSmsProvider(GetSmsProviderRequest request)
        {
            var smsProvider = CreateSmsProvider();

            if (smsProvider == null)
            {
                return new GetSmsProviderResponse
                {
                    Success = false,
                    Message = "SMS setting has not been setup"
                };
            }

            return new GetSmsProviderResponse
            {
                Success = true,
                ProviderName = smsProvider.ProviderName,
                Balance = smsProvider.GetBalance(),
                MaxMessageLength = smsProvider.MaxMessageLength,
                MaxDestination = smsProvider.MaxDestinationNumber
            };
        }

        /// <summary>
        /// The repository does the search. Both optional filters then run in memory over the
        /// returned records and can be combined.
        /// </summary>
        FindContactSummaryResponse ICompanyBusiness.FindEntitiesAsContact(FindContactSummaryRequest request)
        {
            var result = Repositories.ContactRepository.FindEntitiesAsContact(request);

            IEnumerable<ContactSummary> contacts = result.Records;

            if (request.OnlyHaveEmail)
            {
                contacts = contacts.Where(r => !string.IsNullOrWhiteSpace(r.EmailAddress));
            }

            if (request.OnlyHaveMobile)
            {
                // Mobile is tested through ToString, so only its text form must be non-blank.
                contacts = contacts.Where(r => r.Mobile != null && !string.IsNullOrWhiteSpace(r.Mobile.ToString()));
            }

            return new FindContactSummaryResponse
            {
                Success = true,
                Contacts = contacts.OrderBy(c => c.ContactType).ThenBy(c => c.ContactName).ToArray()
            };
        }

        /// <summary>
        /// Searching and paging are done by the repository. TotalRows is the repository's count,
        /// not the length of the converted array.
        /// </summary>
        FindSmsTemplateResponse ICompanyBusiness.FindSmsTemplate(FindSmsTemplateRequest request)
        {
            QueryResult<ISMSTemplate> result = Repositories.SmsTemplate.FindSmsTemplate(request);

            return new FindSmsTemplateResponse
            {
                Success = true,
                SmsTemplates = result.Records.Convert<ISMSTemplate, Service.Common.DTO.SmsTemplate>().ToArray(),
                TotalRows = result.TotalRows
            };
        }

        /// <summary>
        /// Works like FindSmsTemplate, but for e-mail templates.
        /// </summary>
        FindEmailTemplateResponse ICompanyBusiness.FindEmailTemplate(FindEmailTemplateRequest request)
        {
            QueryResult<IEmailTemplate> result = Repositories.EmailTemplate.FindEmailTemplate(request);

            return new FindEmailTemplateResponse
            {
                Success = true,
                EmailTemplates = result.Records.Convert<IEmailTemplate, Service.Common.DTO.EmailTemplate>().ToArray(),
                TotalRows = result.TotalRows
            };
        }

        /// <summary>
        /// The add, update and delete template operations share one pattern: validate the session,
        /// let a Process method register the change, then commit once.
        /// </summary>
        AddSmsTemplateResponse ICompanyBusiness.AddSmsTemplate(AddSmsTemplateRequest request)
        {
            IApplicationSession requestSession;
            SessionHelper.ValidateSession(request, out requestSession);

            using (UnitOfWork uow = new UnitOfWork(requestSession))
            {
                // Field validation happens inside ProcessAddSmsTemplate, after the unit of work is
                // opened but before anything is registered.
                ProcessAddSmsTemplate(request, uow);
                uow.Commit();

                return new AddSmsTemplateResponse { Success = true };
            }
        }

        AddEmailTemplateResponse ICompanyBusiness.AddEmailTemplate(AddEmailTemplateRequest request)
        {
            IApplicationSession requestSession;
            SessionHelper.ValidateSession(request, out requestSession);

            using (UnitOfWork uow = new UnitOfWork(requestSession))
            {
                ProcessAddEmailTemplate(request, uow);

                uow.Commit();

                return new AddEmailTemplateResponse { Success = true };
            }
        }

        UpdateSmsTemplateResponse ICompanyBusiness.UpdateSmsTemplate(UpdateSmsTemplateRequest request)
        {
            IApplicationSession requestSession;
            SessionHelper.ValidateSession(request, out requestSession);

            using (UnitOfWork uow = new UnitOfWork(requestSession))
            {
                ProcessUpdateSmsTemplate(request, uow);
                uow.Commit();

                return new UpdateSmsTemplateResponse { Success = true };
            }
        }

        /// <summary>
        /// Public, unlike the SMS counterpart, so it is reachable without casting to
        /// ICompanyBusiness.
        /// </summary>
        public UpdateEmailTemplateResponse UpdateEmailTemplate(UpdateEmailTemplateRequest request)
        {
            IApplicationSession requestSession;
            SessionHelper.ValidateSession(request, out requestSession);

            using (UnitOfWork uow = new UnitOfWork(requestSession))
            {
                ProcessUpdateEmailTemplate(request, uow);
                uow.Commit();

                return new UpdateEmailTemplateResponse { Success = true };
            }
        }

        /// <summary>
        /// A template referenced by any of the three SMS preferences checked in
        /// IsOkToDeleteSmsTemplate is refused, and nothing is registered or committed.
        /// </summary>
        DeleteSmsTemplateResponse ICompanyBusiness.DeleteSmsTemplate(DeleteSmsTemplateRequest request)
        {
            IApplicationSession requestSession;
            SessionHelper.ValidateSession(request, out requestSession);

            using (UnitOfWork uow = new UnitOfWork(requestSession))
            {
                if (!IsOkToDeleteSmsTemplate(request))
                {
                    return new DeleteSmsTemplateResponse
                    {
                        Success = false,
                        Message = "SMS template cannot be deleted as this template is used in Preference setting."
                    };
                }

                // Deleting an id that does not exist registers nothing but still reports success.
                ProcessDeleteSmsTemplate(request, uow);
                uow.Commit();

                return new DeleteSmsTemplateResponse { Success = true };
            }
        }

        /// <summary>
        /// Only the default e-mail template preference blocks this delete.
        /// </summary>
        DeleteEmailTemplateResponse ICompanyBusiness.DeleteEmailTemplate(DeleteEmailTemplateRequest request)
        {
            IApplicationSession requestSession;
            SessionHelper.ValidateSession(request, out requestSession);

            using (UnitOfWork uow = new UnitOfWork(requestSession))
            {
                if (!IsOkToDeleteEmailTemplate(request))
                {
                    return new DeleteEmailTemplateResponse
                    {
                        Success = false,
                        Message = "Email template cannot be deleted as this template is used in Preference setting."
                    };
                }

                ProcessDeleteEmailTemplate(request, uow);
                uow.Commit();

                return new DeleteEmailTemplateResponse { Success = true };
            }
        }

        /// <summary>
        /// query starts as the raw template and is replaced only when translation succeeds. Any
        /// exception, including an unsupported translator type from CreateTranslator, becomes a
        /// failed response with the exception message.
        /// </summary>
        public TranslateTemplateResponse TranslateTemplate(TranslateTemplateRequest request)
        {
            string query = request.Template;

            try
            {
                // The translator is disposed as soon as the one Translate call finishes.
                using (Translator translator = CreateTranslator(request))
                {
                    query = translator.Translate(request.Template);
                }
            }
            catch (Exception ex)
            {
                return new TranslateTemplateResponse
                {
                    Success = false,
                    Message = ex.Message
                };
            }

            return new TranslateTemplateResponse
            {
                Success = true,
                Result = query
            };
        }

        public GetFieldLibraryResponse GetFieldLibrary(GetFieldLibraryRequest request)
        {
            return new GetFieldLibraryResponse
            {
                Success = true,
                Libraries = Helper.GetFieldLibraries()
            };
        }

        /// <summary>
        /// Uses the key supplied in the request rather than stored preferences, and checks no
        /// session. Exceptions from the remote call propagate to the caller.
        /// </summary>
        public GetApiAccountBalanceResponse GetApiAccountBalance(GetApiAccountBalanceRequest request)
        {
            var cr = new UserCredential
            {
                Key = request.Key
            };

            var arsvc = new QualetecOnline.Api.V1.QualetecApiService(cr).Account;

            var req = new QualetecOnline.Api.V1.GetApiAccountBalanceRequest
            {
                Key = cr.Key,
                AccountType = request.AccountType
            };

            var result = arsvc.GetBalance(req).Execute();

            return new GetApiAccountBalanceResponse
            {
                Success = true,
                Balance = result.Balance
            };
        }

        /// <summary>
        /// Copies nine fields onto the stored company. CompanyName is not among them; it changes
        /// only through UpdateCompany during license import.
        /// </summary>
        ICompany GetCompanyToSave(DTO.Company company)
        {
            ICompany objToSave = Repositories.CompanyRepository.GetCompany();

            if (objToSave == null)
            {
                throw new Exception("Company not found");
            }

            objToSave.Address = company.Address;
            objToSave.PhoneNumber = company.PhoneNumber;
            objToSave.Fax = company.Fax;
            objToSave.EmailAddress = company.EmailAddress;
            objToSave.CompanyRegNumber = company.CompanyRegNumber;
            objToSave.GstRegNumber = company.GstRegNumber;
            objToSave.TaxType = company.TaxType;
            objToSave.TaxRate = company.TaxRate;
            objToSave.Logo = company.Logo;

            return objToSave;
        }

        /// <summary>
        /// Creates the company with a new Guid if none exists, renames it when the name differs,
        /// and registers nothing when the name already matches.
        /// </summary>
        static void UpdateCompany(UnitOfWork uow, string newCompany)
        {
            var company = Repositories.CompanyRepository.GetCompany();

            if (company == null)
            {
                company = new Domain.DomainObjects.Company
                {
                    Id = Guid.NewGuid(),
                    CompanyName = newCompany
                };

                uow.RegisterNew(company, Repositories.CompanyRepository);
            }
            else if (company.CompanyName != newCompany)
            {
                company.CompanyName = newCompany;
                uow.RegisterChanged(company, Repositories.CompanyRepository);
            }
        }

        /// <summary>
        /// Every step must succeed for a provider to be returned. First throws
        /// InvalidOperationException if SMSEnabled, SMSProvider or SMSJsonSetting is missing.
        /// SMSEnabled must hold a boxed bool, and SMSProvider must hold a value that unboxes to the
        /// enum.
        /// </summary>
        ISmsProvider CreateSmsProvider()
        {
            var prefResp = GetSMSPreferenceValue();

            ISmsProvider sp = null;

            if (prefResp.Success)
            {
                var prefs = prefResp.PreferenceValues;

                if ((bool)(prefs.First(v => v.PreferenceDescription.Equals("SMSEnabled")).Value))
                {
                    TordeMex.SmsProvider provider = (TordeMex.SmsProvider) prefs.First(v => v.PreferenceDescription.Equals("SMSProvider")).Value;
                    string pref = prefs.First(v => v.PreferenceDescription.Equals("SMSJsonSetting")).Value.ToString();

                    // A provider value with no matching case leaves sp null, which callers report
                    // as "SMS setting has not been setup".
                    switch (provider)
                    {
                        case TordeMex.SmsProvider.CLICKATELL:
                            sp = new Clickatell(pref);
                            break;

                        case TordeMex.SmsProvider.VODAFONENZ:
                            sp = new VodafoneNZ(pref);
                            break;

                        case TordeMex.SmsProvider.QUALETEC:
                            sp = new QualetecNZ(pref);
                            break;

                        case TordeMex.SmsProvider.BURSTSMSNZ:
                            sp = new BurstSMS(pref);
                            break;
                    }
                }
            }

            return sp;
        }

        /// <summary>
        /// Validates the DTO, converts it into a new domain object and registers it as new. The
        /// caller commits.
        /// </summary>
        void ProcessAddSmsTemplate(AddSmsTemplateRequest request, UnitOfWork uow)
        {
            var targetRep = Repositories.SmsTemplate;

            ValidationHelper.EnsureFieldValid(request.Template);

            ISMSTemplate obj = CreateNewSmsTemplate(request.Template);

            uow.RegisterNew(obj, targetRep);
        }

        void ProcessAddEmailTemplate(AddEmailTemplateRequest request, UnitOfWork uow)
        {
            var targetRep = Repositories.EmailTemplate;

            ValidationHelper.EnsureFieldValid(request.EmailTemplate);

            IEmailTemplate obj = CreateNewEmailTemplate(request.EmailTemplate);

            uow.RegisterNew(obj, targetRep);
        }

        /// <summary>
        /// A fresh domain object is filled from the DTO by Helper.Convert. The same shape is used
        /// for e-mail templates below.
        /// </summary>
        ISMSTemplate CreateNewSmsTemplate(DTO.SmsTemplate source)
        {
            Domain.DomainObjects.SmsTemplate obj = new Domain.DomainObjects.SmsTemplate();

            Helper.Convert(source, obj);

            return obj;
        }

        IEmailTemplate CreateNewEmailTemplate(DTO.EmailTemplate source)
        {
            Domain.DomainObjects.EmailTemplate obj = new Domain.DomainObjects.EmailTemplate();

            Helper.Convert(source, obj);

            return obj;
        }

        /// <summary>
        /// The template is rebuilt from the DTO, not loaded from storage, so whatever the DTO
        /// carries, including its Id, is what gets registered as changed.
        /// </summary>
        void ProcessUpdateSmsTemplate(UpdateSmsTemplateRequest request, UnitOfWork uow)
        {
            ValidationHelper.EnsureFieldValid(request.Template);
            ISMSTemplate targetObj = GetSmsTemplateToUpdate(request.Template);
            uow.RegisterChanged(targetObj, Repositories.SmsTemplate);
        }

        void ProcessUpdateEmailTemplate(UpdateEmailTemplateRequest request, UnitOfWork uow)
        {
            ValidationHelper.EnsureFieldValid(request.EmailTemplate);
            IEmailTemplate targetObj = GetEmailTemplateToUpdate(request.EmailTemplate);
            uow.RegisterChanged(targetObj, Repositories.EmailTemplate);
        }

        /// <summary>
        /// No existing record is read; the returned object holds only what Helper.Convert copies
        /// from source.
        /// </summary>
        ISMSTemplate GetSmsTemplateToUpdate(DTO.SmsTemplate source)
        {
            ISMSTemplate targetObj = new Domain.DomainObjects.SmsTemplate();

            Helper.Convert(source, targetObj);

            return targetObj;
        }

        IEmailTemplate GetEmailTemplateToUpdate(DTO.EmailTemplate source)
        {
            IEmailTemplate targetObj = new Domain.DomainObjects.EmailTemplate();

            Helper.Convert(source, targetObj);

            return targetObj;
        }

        /// <summary>
        /// isOk really means "a reference was found", and the method returns its negation. The
        /// three preference lookups run one after another only while no reference has been found,
        /// so the first hit stops the search. Each lookup compares the stored value with the id
        /// using Equals.
        /// </summary>
        bool IsOkToDeleteSmsTemplate(DeleteSmsTemplateRequest request)
        {
            bool isOk = Repositories.PreferenceValueRepository.Find()
                    .Where(pv => pv.PreferenceDescription.Equals("SMSDefaultTemplateId") &&
                        pv.Value != null && pv.Value.Equals(request.SmsTemplateId)).Any();

            if (!isOk)
            {
                isOk = Repositories.PreferenceValueRepository.Find()
                    .Where(pv => pv.PreferenceDescription.Equals("ServiceReminderTemplateId") &&
                        pv.Value != null && pv.Value.Equals(request.SmsTemplateId)).Any();

                if (!isOk)
                {
                    isOk = Repositories.PreferenceValueRepository.Find()
                        .Where(pv => pv.PreferenceDescription.Equals("WarrantReminderTemplateId") &&
                            pv.Value != null && pv.Value.Equals(request.SmsTemplateId)).Any();
                }
            }

            return !isOk;
        }

        /// <summary>
        /// Looks up the template by Id and registers its removal. A missing template is silently
        /// skipped.
        /// </summary>
        void ProcessDeleteSmsTemplate(DeleteSmsTemplateRequest request, UnitOfWork uow)
        {
            ISMSTemplate targetSmsTemplate = Repositories.SmsTemplate.Find().FirstOrDefault(q => q.Id.Equals(request.SmsTemplateId));

            if (targetSmsTemplate != null)
            {
                uow.RegisterRemoved(targetSmsTemplate, Repositories.SmsTemplate);
            }
        }

        /// <summary>
        /// Returns true only when no DefaultEmailTemplateId preference holds this id.
        /// </summary>
        bool IsOkToDeleteEmailTemplate(DeleteEmailTemplateRequest request)
        {
            return !Repositories.PreferenceValueRepository.Find().Where(pv => 
                pv.PreferenceDescription.Equals("DefaultEmailTemplateId") && pv.Value != null && pv.Value.Equals(request.EmailTemplateId)).Any();
        }

        void ProcessDeleteEmailTemplate(DeleteEmailTemplateRequest request, UnitOfWork uow)
        {
            IEmailTemplate targetEmailTemplate = Repositories.EmailTemplate.Find().FirstOrDefault(q => q.Id.Equals(request.EmailTemplateId));

            if (targetEmailTemplate != null)
            {
                uow.RegisterRemoved(targetEmailTemplate, Repositories.EmailTemplate);
            }
        }

        /// <summary>
        /// Resolves the preference service through ObjectFactory and asks for all preferences of
        /// the SMS type. Both SMS methods rely on the Success flag of the result.
        /// </summary>
        static FindPreferenceValueResponse GetSMSPreferenceValue()
        {
            var preferenceSvc = (IPreferenceValueBusiness)ObjectFactory.Resolve<PreferenceValueBusiness>();
            var request = new FindPreferenceValueRequest
            {
                PreferenceType = (byte)TordeMex.PreferenceType.SMS
            };

            return preferenceSvc.FindPreferenceValue(request);
        }

        /// <summary>
        /// Maps the numeric TranslatorType to one translator class. Any other value throws
        /// NotSupportedException, which TranslateTemplate turns into a failed response.
        /// </summary>
        Translator CreateTranslator(TranslateTemplateRequest request)
        {
            Translator translator = null;

            switch ((TordeMex.TranslatorType)request.TranslatorInfo.TranslatorType)
            {
                case TordeMex.TranslatorType.Company:
                    translator = new Translators.CompanyTemplateTranslator(request.TranslatorInfo);
                    break;

                case TordeMex.TranslatorType.Vehicle:
                    translator = new Translators.VehicleTemplateTranslator(request.TranslatorInfo);
                    break;

                case TordeMex.TranslatorType.Quote:
                    translator = new Translators.QuoteTemplateTranslator(request.TranslatorInfo);
                    break;

                case TordeMex.TranslatorType.WorkOrder:
                    translator = new Translators.WorkOrderTemplateTranslator(request.TranslatorInfo);
                    break;

                case TordeMex.TranslatorType.Invoice:
                    translator = new Translators.InvoiceTemplateTranslator(request.TranslatorInfo);
                    break;

                case TordeMex.TranslatorType.Order:
                    translator = new Translators.PurchaseOrderTemplateTranslator(request.TranslatorInfo);
                    break;

                case TordeMex.TranslatorType.SupplierInvoice:
                    translator = new Translators.SupplierInvoiceTemplateTranslator(request.TranslatorInfo);
                    break;

                case TordeMex.TranslatorType.InvoiceStatement:
                    translator = new Translators.InvoiceStatmentTemplateTranslator(request.TranslatorInfo);
                    break;

                default:
                    throw new NotSupportedException("None is not supported translator type.");
            }

            return translator;
        }

        /// <summary>
        /// Writes one log row per destination, each with its own Guid, the same message bytes and
        /// the local time from DateTime.Now. The rows use a UnitOfWork without a session and are
        /// committed once at the end.
        /// </summary>
        void LogMessage(string message, string[] destinations)
        {
            ICommunicationLog log = null;

            using (UnitOfWork uow = new UnitOfWork())
            {
                foreach (var dest in destinations)
                {
                    log = new Domain.DomainObjects.CommunicationLog
                    {
                        Id = Guid.NewGuid(),
                        DeliveryDate = DateTime.Now,
                        Destination = dest,
                        Message = message.StringToBytes()
                    };

                    uow.RegisterNew(log, Repositories.CommunicationLog);
                }

                uow.Commit();
            }
        }

        /// <summary>
        /// Searching and paging are done by the repository; no session is checked.
        /// </summary>
        public FindCommunicationLogResponse FindCommunicationLog(FindCommunicationLogRequest request)
        {
            var result = Repositories.CommunicationLog.FindCommunicationLog(request);

            return new FindCommunicationLogResponse
            {
                Success = true,
                TotalRows = result.TotalRows,
                CommunicationLogs = result.Records.Convert<ICommunicationLog, DTO.CommunicationLog>().ToArray(),
            };
        }

        /// <summary>
        /// A GstMethod equal to Payment selects the payment basis; every other value, including
        /// unknown ones, falls back to the invoice basis.
        /// </summary>
        public FindGstReturnResponse FindGstReturn(FindGstReturnRequest request)
        {
            IApplicationSession requestSession;
            SessionHelper.ValidateSession(request, out requestSession);

            GstReturn result = null;

            switch (request.GstMethod)
            {
                case (int)GstMethodType.Payment:
                    result = GetGstReturnByPayment(request);
                    break;

                default:
                    result = GetGstReturnByInvoice(request);
                    break;
            }

            if (result != null)
            {
                // The requested period is copied onto the result so the caller sees the range the
                // figures cover.
                result.Start = request.Start;
                result.End = request.End;
            }

            return new FindGstReturnResponse { Success = true, GstReturn = result };
        }

        /// <summary>
        /// On the payment basis, sales come from non-void received payments and purchases from
        /// non-void paid payments. Both ends of the date range are inclusive.
        /// </summary>
        GstReturn GetGstReturnByPayment(FindGstReturnRequest request)
        {
            GstReturn result = new GstReturn();

            var receivedPayments = Repositories.ReceivePaymentRepository.Find()
                .Where(x => x.PaymentDate >= request.Start && x.PaymentDate <= request.End && x.PaymentType == (int)TordeMex.PaymentType.Received && x.IsVoid == false);

            result.TotalSalesAndIncome = receivedPayments.Sum(x => x.Amount);

            // Zero-rated supplies count every untaxed line, in full, on any invoice linked to a
            // payment in the period.
            result.ZeroRatedSupplies = GetInvoicedZeroRatedItems(GetInvoices(receivedPayments));

            result.NetGstSalesAndIncome = result.TotalSalesAndIncome - result.ZeroRatedSupplies;

            // Takes 3/23 of the tax-inclusive amount. For example, a net of 2300 gives 300 of GST
            // collected, before the debit adjustment is added.
            result.TotalGstCollectedOnSalesAndIncome = result.NetGstSalesAndIncome * 3 / 23;

            result.DebitAdjustment = request.DebitAdjustment;

            result.TotalGstCollected = result.TotalGstCollectedOnSalesAndIncome + result.DebitAdjustment;

            var paidPayments = Repositories.PayPaymentRepository.Find()
                .Where(x => x.PaymentDate >= request.Start && x.PaymentDate <= request.End && x.PaymentType == (int)TordeMex.PaymentType.Paid && x.IsVoid == false);

            result.TotalPurchaseAndExpenses = paidPayments.Sum(x => x.Amount);

            // Same fraction on the payments out: paid payments of 1150 give a GST credit of 150.
            result.TotalGstCreditOnPurchaseAndExpenses = result.TotalPurchaseAndExpenses * 3 / 23;

            result.CreditAdjustment = request.CreditAdjustment;

            result.TotalGstCredit = result.TotalGstCreditOnPurchaseAndExpenses + result.CreditAdjustment;

            // TotalDifference is always the non-negative gap; for example, collected 300 and
            // credit 150 give 150. Whether it is owed or refundable is not kept here, and the
            // caller must compare TotalGstCollected with TotalGstCredit.
            if (result.TotalGstCredit > result.TotalGstCollected)
            {
                result.TotalDifference = result.TotalGstCredit - result.TotalGstCollected;
            }
            else
            {
                result.TotalDifference = result.TotalGstCollected - result.TotalGstCredit;
            }

            return result;
        }

        /// <summary>
        /// On the invoice basis, each total is Subtotal plus TaxTotal. Sales exclude void invoices,
        /// while supplier invoices are filtered only by date.
        /// </summary>
        GstReturn GetGstReturnByInvoice(FindGstReturnRequest request)
        {
            GstReturn result = new GstReturn();

            var invoices = Repositories.InvoiceRepository.Find()
                .Where(x => x.InvoiceDate >= request.Start && x.InvoiceDate <= request.End && x.IsVoid == false);

            result.TotalSalesAndIncome = invoices.Sum(x => x.Subtotal + x.TaxTotal);

            // The ids of the selected invoices feed the zero-rated calculation, so only untaxed
            // lines on those invoices count.
            result.ZeroRatedSupplies = GetInvoicedZeroRatedItems(invoices.Select(x => x.Id).ToArray());
            result.NetGstSalesAndIncome = result.TotalSalesAndIncome - result.ZeroRatedSupplies;
            result.TotalGstCollectedOnSalesAndIncome = result.NetGstSalesAndIncome * 3 / 23;

            result.DebitAdjustment = request.DebitAdjustment;

            result.TotalGstCollected = result.TotalGstCollectedOnSalesAndIncome + result.DebitAdjustment;

            var purchases = Repositories.SupplierInvoiceRepository.Find()
                .Where(x => x.SupplierInvoiceDate >= request.Start && x.SupplierInvoiceDate <= request.End);

            result.TotalPurchaseAndExpenses = purchases.Sum(x => x.Subtotal + x.TaxTotal);

            result.TotalGstCreditOnPurchaseAndExpenses = result.TotalPurchaseAndExpenses * 3 / 23;

            result.CreditAdjustment = request.CreditAdjustment;

            result.TotalGstCredit = result.TotalGstCreditOnPurchaseAndExpenses + result.CreditAdjustment;

            if (result.TotalGstCredit > result.TotalGstCollected)
            {
                result.TotalDifference = result.TotalGstCredit - result.TotalGstCollected;
            }
            else
            {
                result.TotalDifference = result.TotalGstCollected - result.TotalGstCredit;
            }

            return result;
        }

        /// <summary>
        /// paymentIds stays a query, so Contains is composed into the invoice-payment query rather
        /// than run over a loaded list. An invoice paid by two payments appears twice in the
        /// result, but the later Contains test makes duplicates harmless.
        /// </summary>
        Guid[] GetInvoices(IQueryable<IPayment> receivedPayments)
        {
            var paymentIds = receivedPayments.Select(x => x.Id);

            var invoiceIds = Repositories.InvoicePayment.Find()
                .Where(x => paymentIds.Contains(x.PaymentId))
                .Select(x => x.InvoiceId)
                .ToArray();

            return invoiceIds;
        }

        /// <summary>
        /// Sums untaxed line items belonging to the given invoice ids, with null UnitSell, Quantity
        /// or Discount treated as 0. Discount is a percentage: unit 50, quantity 4 and discount 10
        /// give 200 - 20 = 180.
        /// </summary>
        decimal GetInvoicedZeroRatedItems(Guid[] invIds)
        {
            var query = Repositories.LineItemRepository.Find()
                .Where(x => invIds.Contains(x.ActionId) && x.TaxType == (int)TordeMex.TaxType.None);

            // The gross total and the discount are two separate Sum queries over the same filter,
            // and their difference is returned.
            var zero = query.Sum(x => ((x.UnitSell ?? 0) * (x.Quantity ?? 0)));
            var discount = query.Sum(x => ((x.UnitSell ?? 0) * (x.Quantity ?? 0)) * (x.Discount ?? 0) / 100);

            return zero - discount;
        }
    }
}
