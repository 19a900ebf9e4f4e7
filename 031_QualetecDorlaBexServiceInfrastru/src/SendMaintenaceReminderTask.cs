/*
 * Sends vehicle reminders by SMS and/or email to the customers whose vehicles fall due for service
 * or warrant inspection within a configured number of days, then marks those vehicles as sent. Run
 * calls SendReminderToCustomer, which first reads the channel flags and email settings into fields
 * and then runs the service pass followed by the warrant pass. Each pass checks its own
 * preference, loads its SMS and email templates into the shared template fields, and queries the
 * due vehicles. It then tries every channel for each vehicle and records the vehicles that had at
 * least one successful send. The fields hold state for one run only, and the templates and email
 * settings are cleared when the run ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Qualetec.ComplextType;
using Qualetec.Log;
using Qualetec.DorlaBex.Business.Loader;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.SMS;
using Qualetec.DorlaBex.Service.Common.Translators;

namespace Qualetec.DorlaBex.Service.Infrastructure
{
    /// <summary>
    /// A task driven through TaskBase.Run; its private fields are filled during a run and read by
    /// the send helpers, so they have meaning only while Run is executing.
    /// </summary>
    internal class SendMaintenaceReminderTask : TaskBase
    {
        #region const value
        /// <summary>
        /// Preference descriptions; all except SMSENABLED and EMAILENABLED are looked up under the
        /// VehicleMaintenance preference type.
        /// </summary>
        private const string REMINDSERVICINTERVAL = "RemindForServiceInterval";
        private const string REMINDWARRANINTERVAL = "RemindForWarrantInterval";
        private const string REMINDFORSERVICE = "RemindCustomerForService";
        private const string REMINDFORWARRANT = "RemindCustomerForWarrant";
        private const string REMINDERSERVICESMSTEMPLATEID = "ServiceReminderTemplateId";
        private const string REMINDERWARRANTSMSTEMPLATEID = "WarrantReminderTemplateId";
        private const string REMINDERSERVICEEMAILTEMPLATEID = "ServiceReminderEmailTemplateId";
        private const string REMINDERWARRANTEMAILTEMPLATEID = "WarrantReminderEmailTemplateId";
        private const string SENDREMINDERBYSMS = "SendBySMS";
        private const string SENDREMINDERBYEMAIL = "SendByEmail";
        /// <summary>
        /// Read under the SMS preference type, unlike the maintenance keys above.
        /// </summary>
        private const string SMSENABLED = "SMSEnabled";
        /// <summary>
        /// Read under the Email preference type and also used as a key into emailSettings to decide
        /// whether the SMTP host settings are applied.
        /// </summary>
        private const string EMAILENABLED = "UseSmtpToSendEmail";
        #endregion

        #region member
        /// <summary>
        /// All Email-type preferences keyed by their description; set by PrepareRequiredData, read
        /// by BuildEmailMessage, and reset to null after each run.
        /// </summary>
        private Dictionary<string, PreferenceValue> emailSettings;
        /// <summary>
        /// True only when the SendBySMS preference is set and the SMS provider reports a positive
        /// balance.
        /// </summary>
        private bool sendBySms;
        private bool sendByEmail;
        private Guid? smsTemplateId;
        private Guid? emailTemplateId;
        /// <summary>
        /// Templates for the pass in progress; the service pass fills them and the warrant pass
        /// replaces them, and each stays null when its id preference is empty or no template
        /// matches.
        /// </summary>
        private SmsTemplate smsTemplate;
        private EmailTemplate emailTemplate;
        #endregion

        #region public methods
        internal SendMaintenaceReminderTask(TaskRun taskRun)
            : base(taskRun)
        {

        }
        #endregion

        #region Override Base methods

        internal override void Run()
        {
            this.SendReminderToCustomer();
        }

        internal override string RunReport()
        {
            return string.Empty;
        }
        #endregion

        #region private methods
        /// <summary>
        /// The finally block clears the templates and email settings even if a pass throws;
        /// sendBySms and sendByEmail are not cleared, but PrepareRequiredData reads them again on
        /// the next run.
        /// </summary>
        private void SendReminderToCustomer()
        {

            try
            {

                // Must run first, because both passes read the channel flags and emailSettings
                // that it sets.
                this.PrepareRequiredData();

                this.SendReminderVehicleForService();

                // Runs only if the service pass did not throw; a failure outside the per-vehicle
                // try, such as a missing preference, skips the warrant pass.
                this.SendReminderVehicleForWarrant();

            }
            finally
            {
                this.smsTemplate = null;
                this.emailTemplate = null;
                this.emailSettings = null;
            }

        }

        /// <summary>
        /// GetMaintenancePreference unboxes the stored value, so these preferences must hold a bool
        /// or the run stops with an exception.
        /// </summary>
        private void PrepareRequiredData()
        {
            this.sendBySms = GetMaintenancePreference<bool>(SENDREMINDERBYSMS);
            this.sendByEmail = GetMaintenancePreference<bool>(SENDREMINDERBYEMAIL);
            this.emailSettings = GetPreferenceValues(TordeMex.PreferenceType.Email);

            // The provider is queried for credit only when SMS is wanted; a zero or negative
            // balance turns SMS off for both passes of this run.
            if (sendBySms)
            {
                sendBySms = this.SmsHasAnoughCredit();
            }
        }

        /// <summary>
        /// Does not null the templates first; it relies on them being null at the start of a run,
        /// as the finally block in SendReminderToCustomer leaves them. A missing id therefore
        /// leaves that template null, and the send methods log the problem and skip that channel.
        /// </summary>
        private void PrepareRequiredDataForService()
        {
            smsTemplateId = GetMaintenancePreference<Guid?>(REMINDERSERVICESMSTEMPLATEID);
            emailTemplateId = GetMaintenancePreference<Guid?>(REMINDERSERVICEEMAILTEMPLATEID);

            if (smsTemplateId.HasValue)
            {
                // FirstOrDefault yields null when no template matches the id.
                this.smsTemplate = BusinessServices.CompanyBusinessService.FindSmsTemplate(new FindSmsTemplateRequest { TemplateId = smsTemplateId.Value }).SmsTemplates.FirstOrDefault();
            }

            if (emailTemplateId.HasValue)
            {
                this.emailTemplate = BusinessServices.CompanyBusinessService.FindEmailTemplate(new FindEmailTemplateRequest { TemplateId = emailTemplateId.Value }).EmailTemplates.FirstOrDefault();
            }

        }

        /// <summary>
        /// Clearing first stops a service template from being reused for warrant reminders when a
        /// warrant template id is not set.
        /// </summary>
        private void PrepareRequireDataFormWarrant()
        {
            this.smsTemplate = null;
            this.emailTemplate = null;

            smsTemplateId = GetMaintenancePreference<Guid?>(REMINDERWARRANTSMSTEMPLATEID);
            emailTemplateId = GetMaintenancePreference<Guid?>(REMINDERWARRANTEMAILTEMPLATEID);

            if (smsTemplateId.HasValue)
            {
                this.smsTemplate = BusinessServices.CompanyBusinessService.FindSmsTemplate(new FindSmsTemplateRequest { TemplateId = smsTemplateId.Value }).SmsTemplates.FirstOrDefault();
            }

            if (emailTemplateId.HasValue)
            {
                this.emailTemplate = BusinessServices.CompanyBusinessService.FindEmailTemplate(new FindEmailTemplateRequest { TemplateId = emailTemplateId.Value }).EmailTemplates.FirstOrDefault();
            }
        }

        private void SendReminderVehicleForService()
        {

            if (NeedToSendServiceReminder())
            {

                this.PrepareRequiredDataForService();

                var vehicles = GetAllVehicleForService();

                // The lookup returns Vehicles even after a failed call, so this guards against
                // null; a null or empty result skips both the sending and the status update.
                if (vehicles != null && vehicles.Any())
                {
                    var updatedVehicle = new List<VehicleDueSummary>();
                    foreach (var vehicle in vehicles)
                    {
                        // Per-vehicle try: an exception is logged, that vehicle is not marked as
                        // sent, and the loop goes on to the next one.
                        try
                        {
                            if (SendServiceReminder(vehicle))
                            {
                                updatedVehicle.Add(vehicle);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Log(ex);
                        }

                    }

                    // Only vehicles with at least one successful channel are marked as sent for
                    // the Service maintenance type.
                    this.UpdateVehicleStatus(updatedVehicle, (int)TordeMex.MaintenanceType.Service);
                }
            }          

        }

        /// <summary>
        /// Returns true when either channel succeeds. For example, if the SMS fails and the email
        /// succeeds, the result is false || true, which is true.
        /// </summary>
        private bool SendServiceReminder(VehicleDueSummary vehicle)
        {
            var result = false;

            var customer = GetCustomer(vehicle.CustomerId);

            // GetCustomer returns null for an empty id, a failed lookup or no match; all three are
            // logged here under the same message.
            if (customer == null)
            {
                Logger.Log(string.Format("Service reminder was not sent for vehicle {0}. There is no customer has been setup.", vehicle.RegistrationNo));
                return false;
            }

            if (sendBySms)
            {
                result = SendServiceReminderBySms(customer, vehicle);
            }

            if (sendByEmail)
            {
                // The call comes before `|| result` so the email is still attempted when the SMS
                // has already succeeded.
                result = SendServiceReminderByEmail(customer, vehicle) || result;
            }            

            return result;

        }

        /// <summary>
        /// The mobile comes from the customer or, failing that, from the primary contact; a missing
        /// number or a missing template is logged and counts as not sent.
        /// </summary>
        private bool SendServiceReminderBySms(Customer customer, VehicleDueSummary vehicle)
        {
            var mobile = GetCustomerMobile(customer);
            if (mobile == null || string.IsNullOrWhiteSpace(mobile.Number))
            {
                Logger.Log(string.Format("Service reminder was not sent for vehicle {0}. There is no mobile phone has been setup.", vehicle.RegistrationNo));
                return false;
            }

            if (smsTemplate == null)
            {
                Logger.Log(string.Format("Service reminder was not sent for vehicle {0}. There is no template has been setup.", vehicle.RegistrationNo));
                return false;
            }

            return SendBySms(mobile, vehicle, smsTemplate);
        }

        private bool SendServiceReminderByEmail(Customer customer, VehicleDueSummary vehicle)
        {
            var email = GetCustomerEmail(customer);
            if (string.IsNullOrWhiteSpace(email))
            {
                Logger.Log(string.Format("Service reminder was not sent for vehicle {0}. There is no email has been setup.", vehicle.RegistrationNo));
                return false;
            }

            if (emailTemplate == null)
            {
                Logger.Log(string.Format("Service reminder was not sent for vehicle {0}. There is no template has been setup.", vehicle.RegistrationNo));
                return false;
            }

            return SendByEmail(email, vehicle, emailTemplate);
        }

        /// <summary>
        /// Needs the RemindCustomerForService preference and at least one globally enabled channel
        /// (SMSEnabled or UseSmtpToSendEmail). This is separate from sendBySms and sendByEmail,
        /// which the per-vehicle send methods check.
        /// </summary>
        private bool NeedToSendServiceReminder()
        {
            var needToSend = GetMaintenancePreference<bool>(REMINDFORSERVICE);
            if (needToSend)
            {
                needToSend = SmsOrEmailHasBeenSetup();
            }

            return needToSend;
        }

        /// <summary>
        /// The window runs from local midnight today to today plus the mapped interval; for
        /// example, a preference value of 2 gives due dates from today to today plus 14 days.
        /// </summary>
        private VehicleDueSummary[] GetAllVehicleForService()
        {
            var reminderDate = GetMaintenancePreference<int>(REMINDSERVICINTERVAL);

            var response = BusinessServices.VehicleBusinessService.FindVehicleDueForService(new FindVehicleDueForServiceRequest
                                                                                                {
                                                                                                    DueFrom = DateTime.Now.Date,
                                                                                                    DueTo = DateTime.Now.Date.AddDays(GetDayInterval(reminderDate)),
                                                                                                    VehicleDueType = (int)TordeMex.VehicleDueType.Registration
                                                                                                });
            // A failure is only logged; Vehicles is returned anyway and may be null.
            if (!response.Success)
            {
                Logger.Log(response.Message);
            }

            return response.Vehicles;
        }

        /// <summary>
        /// Mirrors the service pass, using the warrant preference, templates, query and maintenance
        /// type.
        /// </summary>
        private void SendReminderVehicleForWarrant()
        {
            if (NeedToSendWarrantReminder())
            {

                this.PrepareRequireDataFormWarrant();

                var vehicles = GetAllVehicleForWarrant();

                if (vehicles != null && vehicles.Any())
                {
                    var updatedVehicle = new List<VehicleDueSummary>();
                    foreach (var vehicle in vehicles)
                    {
                        try
                        {
                            if (SendWarrantReminder(vehicle))
                            {
                                updatedVehicle.Add(vehicle);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Log(ex);
                        }

                    }

                    // Successful vehicles are marked as sent for the Warrant maintenance type.
                    this.UpdateVehicleStatus(updatedVehicle, (int)TordeMex.MaintenanceType.Warrant);
                }
            }
        }

        /// <summary>
        /// Combines the channels in the same way as SendServiceReminder: true if either succeeds,
        /// and email is still tried after a successful SMS.
        /// </summary>
        private bool SendWarrantReminder(VehicleDueSummary vehicle)
        {
            var result = false;

            var customer = GetCustomer(vehicle.CustomerId);

            if(customer == null)
            {
                Logger.Log(string.Format("Warrant reminder was not sent for vehicle {0}. There is no customer has been setup.", vehicle.RegistrationNo));
                return false;
            }

            if (sendBySms)
            {
                result = SendWarrantReminderBySms(customer, vehicle);
            }

            if (sendByEmail)
            {
                result = SendWarrantReminderByEmail(customer, vehicle) || result;
            }

            return result;
        }

        /// <summary>
        /// Same rule as NeedToSendServiceReminder, but gated by the RemindCustomerForWarrant
        /// preference.
        /// </summary>
        private bool NeedToSendWarrantReminder()
        {
            var needToSend = GetMaintenancePreference<bool>(REMINDFORWARRANT);
            if (needToSend)
            {
                needToSend = SmsOrEmailHasBeenSetup();
            }

            return needToSend;
        }

        /// <summary>
        /// Falls back to the primary contact's mobile in the same way as the service SMS path; a
        /// missing number or template is logged and counts as not sent.
        /// </summary>
        private bool SendWarrantReminderBySms(Customer customer, VehicleDueSummary vehicle)
        {

            var mobile = GetCustomerMobile(customer);
            if (mobile == null || string.IsNullOrWhiteSpace(mobile.Number))
            {
                Logger.Log(string.Format("Warrant reminder was not sent for vehicle {0}. There is no mobile phone has been setup.", vehicle.RegistrationNo));
                return false;
            }

            if (smsTemplate == null)
            {
                Logger.Log(string.Format("Warrant reminder was not sent for vehicle {0}. There is no template has been setup.", vehicle.RegistrationNo));
                return false;
            }

            return SendBySms(mobile, vehicle, smsTemplate);

        }

        private bool SendWarrantReminderByEmail(Customer customer, VehicleDueSummary vehicle)
        {
            var email = GetCustomerEmail(customer);
            if (string.IsNullOrWhiteSpace(email))
            {
                Logger.Log(string.Format("Warrant reminder was not sent for vehicle {0}. There is no email has been setup.", vehicle.RegistrationNo));
                return false;
            }

            if (emailTemplate == null)
            {
                Logger.Log(string.Format("Warrant reminder was not sent for vehicle {0}. There is no template has been setup.", vehicle.RegistrationNo));
                return false;
            }

            return SendByEmail(email, vehicle, emailTemplate);
        }

        /// <summary>
        /// Same window calculation as the service query, driven by RemindForWarrantInterval and the
        /// CustomerWarrantInspection due type.
        /// </summary>
        private VehicleDueSummary[] GetAllVehicleForWarrant()
        {
            var reminderDate = GetMaintenancePreference<int>(REMINDWARRANINTERVAL);
            var response = BusinessServices.VehicleBusinessService.FindVehicleDueForWarrant(new FindVehicleDueForServiceRequest
                                                                                                {
                                                                                                    DueFrom = DateTime.Now.Date,
                                                                                                    DueTo = DateTime.Now.Date.AddDays(GetDayInterval(reminderDate)),
                                                                                                    VehicleDueType = (int)TordeMex.VehicleDueType.CustomerWarrantInspection
                                                                                                });
            if (!response.Success)
            {
                Logger.Log(response.Message);
            }

            return response.Vehicles;
        }

        /// <summary>
        /// Decodes the template bytes to text, translates them against the vehicle and sends them
        /// to one number; a failure is logged and the service's Success flag is returned.
        /// </summary>
        private bool SendBySms(Phone mobile, VehicleDueSummary vehicle, SmsTemplate template)
        {
            var response = BusinessServices.CompanyBusinessService.SendSMS(new SendSMSRequest
                                                                                {
                                                                                    Message = this.BuildSmsMessage(mobile, vehicle, template.Message.BytesToString())
                                                                                });
            if (!response.Success)
            {
                Logger.Log(response.Message);
            }

            return response.Success;
        }

        /// <summary>
        /// BuildEmailMessage sits outside the try, so a missing setting key or a bad cast there
        /// escapes to the per-vehicle catch in the pass; only exceptions from Send are logged here
        /// and turned into false.
        /// </summary>
        private bool SendByEmail(string emailAddress, VehicleDueSummary vehicle, EmailTemplate template)
        {
            var client = BuildEmailMessage(emailAddress, vehicle, template);

            var success = true;
            try
            {
                client.Send();

            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                success = false;
            }

            return success;
        }

        private string TranslateTemplate(SmsTemplate template, Guid vehicleId)
        {
            var translatorRequest = new TranslateTemplateRequest
                                               {
                                                   TranslatorInfo = new TranslatorInfo 
                                                                        {
                                                                            TranslatorType = (int)TordeMex.TranslatorType.Vehicle,
                                                                            ObjectId = vehicleId 
                                                                        },
                                                   Template = template.Message.BytesToString()
                                               };

            return BusinessServices.CompanyBusinessService.TranslateTemplate(translatorRequest).Result;
        }

        /// <summary>
        /// The recipient is AreaCode and Number joined with no separator; for example "07" and
        /// "123456" give "07123456", and a null AreaCode adds nothing to the string.
        /// </summary>
        private SMSMessage BuildSmsMessage(Phone mobile, VehicleDueSummary vehicle, string body)
        {
            var translatorRequest = new TranslateTemplateRequest
            {
                TranslatorInfo = new TranslatorInfo
                {
                    ObjectId = vehicle.Id,
                    TranslatorType = (int)TordeMex.TranslatorType.Vehicle
                },
                Template = body
            };

            var result = BusinessServices.CompanyBusinessService.TranslateTemplate(translatorRequest);

            return new SMSMessage
            {
                Message = result.Result,
                To = new[] { mobile.AreaCode + mobile.Number }
            };

        }

        /// <summary>
        /// Subject and body are translated in two calls that reuse one request and change only
        /// Template; the body is always sent as HTML.
        /// </summary>
        private EmailClient BuildEmailMessage(string emailAddress, VehicleDueSummary vehicle, EmailTemplate template)
        {
            var client = new EmailClient();

            var subject = template.Subject;
            var body = template.Message.BytesToString();

            var translatorRequest = new TranslateTemplateRequest
                                               {
                                                   TranslatorInfo = new TranslatorInfo {ObjectId = vehicle.Id, TranslatorType = 2}
                                               };
            translatorRequest.Template = subject;
            subject = BusinessServices.CompanyBusinessService.TranslateTemplate(translatorRequest).Result;

            translatorRequest.Template = body;
            body = BusinessServices.CompanyBusinessService.TranslateTemplate(translatorRequest).Result;

            client.To = new[] { emailAddress };
            client.Subject = subject;
            client.IsBodyHtml = true;
            client.Body = body;

            // With settings present, From and Sender come from SendEmailFrom, and the SMTP host,
            // port and SSL settings are applied only when UseSmtpToSendEmail is true. The indexer
            // throws if a key is missing, and the casts throw if a value has the wrong type.
            if (emailSettings != null && emailSettings.Any())
            {
                client.From = (emailSettings["SendEmailFrom"].Value as string);
                client.Sender = client.From;
                if ((bool)emailSettings[EMAILENABLED].Value)
                {
                    client.Host = (emailSettings["SMTPMailHost"].Value as string);
                    client.Port = (int)emailSettings["SmtpPort"].Value;
                    client.EnableSsl = (bool)emailSettings["EnableSSL"].Value;

                    // Credentials are set only when the server needs authentication; otherwise the
                    // client keeps its defaults.
                    if ((bool)emailSettings["SmtpServerRequireAuth"].Value)
                    {
                        client.UseDefaultCredential = false;
                        client.Credentials = new NetworkCredential {
                            UserName = (emailSettings["SmtpUserName"].Value as string), 
                            Password = (emailSettings["SmtpPassword"].Value as string)
                        };
                    }
                }
            }
            else
            {
                // With no Email preferences at all, the client is told to use the local host
                // instead of any configured server.
                client.UseLocalHost = true;
            }

            return client;
        }

        /// <summary>
        /// Either channel being enabled is enough; both are read fresh on each call, so each pass
        /// queries them again.
        /// </summary>
        private bool SmsOrEmailHasBeenSetup()
        {
            var smsEnabled = GetPreferenceValue<bool>(SMSENABLED, TordeMex.PreferenceType.SMS);

            var smtpEnabled = GetPreferenceValue<bool>(EMAILENABLED, TordeMex.PreferenceType.Email);

            return smsEnabled || smtpEnabled;
        }

        /// <summary>
        /// A failed call is only logged; the result still depends on whatever Balance the response
        /// carries.
        /// </summary>
        private bool SmsHasAnoughCredit()
        {
            var response = BusinessServices.CompanyBusinessService.GetSmsProvider(new GetSmsProviderRequest());

            if (!response.Success)
            {
                Logger.Log(response.Message);
            }

            return response.Balance > 0;
        }

        /// <summary>
        /// First throws when no preference matches. The cast unboxes, so T must match the stored
        /// type exactly; Guid? gives null for a null value, but bool or int throw on null.
        /// </summary>
        private T GetMaintenancePreference<T>(string preferenceName)
        {
            var result = BusinessServices.PreferenceValueBusinessService.FindPreferenceValue(new FindPreferenceValueRequest
                                                                                                    {
                                                                                                        PreferenceDescription = preferenceName,
                                                                                                        PreferenceType = (int)TordeMex.PreferenceType.VehicleMaintenance
                                                                                                    });

            return (T)result.PreferenceValues.First().Value;
        }

        private T GetPreferenceValue<T>(string preferenceName, TordeMex.PreferenceType preferenceType)
        {
            var result = BusinessServices.PreferenceValueBusinessService.FindPreferenceValue(new FindPreferenceValueRequest
            {
                PreferenceDescription = preferenceName,
                PreferenceType = (int)preferenceType
            });

            return (T)result.PreferenceValues.First().Value;
        }

        /// <summary>
        /// ToDictionary throws if two Email preferences share a description.
        /// </summary>
        private Dictionary<string, PreferenceValue> GetPreferenceValues(TordeMex.PreferenceType preferenceType)
        {
            var result = BusinessServices.PreferenceValueBusinessService.FindPreferenceValue(new FindPreferenceValueRequest
            {
                PreferenceType = (int)preferenceType
            });
            return result.PreferenceValues.ToDictionary(pv => pv.PreferenceDescription);

        }

        /// <summary>
        /// Maps the interval preference to days: 1 gives 7, 2 gives 14, 3 gives 21, and any other
        /// value, including 0 or a negative, gives 30.
        /// </summary>
        private double GetDayInterval(int interval)
        {
            switch (interval)
            {
                case 1:
                    return 7.0;

                case 2:
                    return 14.0;

                case 3:
                    return 21.0;

                default:
                    return 30.0;
            }
        }

        private Customer GetCustomer(Guid customerId)
        {
            // An empty id returns null without calling the customer service.
            if (customerId == Guid.Empty)
                return null;
            var response = BusinessServices.CustomerBusinessService.FindCustomer(new FindCustomerRequest { CustomerId = customerId });
            if (response.Success)
            {
                return response.Customers.FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Skips the call when nothing was sent; otherwise every id is marked IsSent in one request
        /// under the task's SessionId, and a failure is only logged.
        /// </summary>
        private void UpdateVehicleStatus(List<VehicleDueSummary> vehicles, int maintenanceType)
        {
            if (vehicles.Any())
            {
                var response = BusinessServices.VehicleBusinessService
                                                .UpdateVehicleMaintenanceStatus(new UpdateVehicleMaintenanceRequest
                                                                                            {
                                                                                                SessionId = this.SessionId, 
                                                                                                VehicleIds = vehicles.Select(v => v.Id).ToArray(),
                                                                                                MaintenanceType = maintenanceType,
                                                                                                IsSent = true
                                                                                            });

                if (!response.Success)
                {
                    Logger.Log(string.Format("Update vehicle maintenance status: {0}", response.Message));
                }
            }
        }

        /// <summary>
        /// Returns null when the lookup fails or finds no contact.
        /// </summary>
        private Contact GetCustomerPrimaryContact(Guid contactId)
        {
            var response = BusinessServices.ContactBusinessService.FindContact(new FindContactRequest { ContactId = contactId });
            if (response.Success)
            {
                return response.Contacts.FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Uses the primary contact only when the customer's own mobile is missing or blank; the
        /// result may still be null or blank, which the SMS send methods check.
        /// </summary>
        private Phone GetCustomerMobile(Customer customer)
        {
            var mobile = customer.Mobile;
            if (mobile == null || string.IsNullOrWhiteSpace(mobile.Number))
            {
                if (customer.PrimaryContactId.HasValue)
                {
                    var contact = this.GetCustomerPrimaryContact(customer.PrimaryContactId.Value);
                    if (contact != null)
                    {
                        mobile = contact.Mobile;
                    }
                }
            }

            return mobile;
        }

        /// <summary>
        /// Uses the same fallback for email: the primary contact's address is used only when the
        /// customer's address is blank, and the result may still be blank.
        /// </summary>
        private string GetCustomerEmail(Customer customer)
        {
            var email = customer.Email;
            if (string.IsNullOrWhiteSpace(email))
            {
                if (customer.PrimaryContactId.HasValue)
                {
                    var contact = this.GetCustomerPrimaryContact(customer.PrimaryContactId.Value);
                    if (contact != null)
                    {
                        email = contact.Email;
                    }
                }
            }

            return email;
        }
        #endregion
    }
}
