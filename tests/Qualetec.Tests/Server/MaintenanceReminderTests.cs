/*
 * Checks that the daily maintenance reminder run texts each owner whose service or WOF date is
 * near, using the template chosen for that kind, and texts nobody whose dates are far off. The
 * test adds three customers with vehicles and two SMS templates through the service agent. It
 * gives a new gateway user a balance, sets the SMS and VehicleMaintenance preferences, and then
 * calls the task manager's private RunTasks by reflection. It reads the sent texts back from the
 * gateway's sms.json file, which is deleted first so that texts from earlier runs are not counted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Qualetec.ComplextType;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.SMS;
using Qualetec.DorlaBex.Service.Infrastructure;
using Qualetec.Tests.Support;
using TordeMex;
using Xunit;

namespace Qualetec.Tests.Server
{
    public class MaintenanceReminderTests
    {
        /// <summary>
        /// Reads every preference of the given type and, for each property of the anonymous object,
        /// sets the value of the preference whose description equals the property name. Single
        /// throws when a name matches no preference or more than one, so a misspelt property fails
        /// the test here. The whole list is then written back in one update that must succeed.
        /// </summary>
        static void SetPreferences(PreferenceType type, object values)
        {
            var prefs = Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest { PreferenceType = (int)type }).PreferenceValues;
            foreach (var property in values.GetType().GetProperties())
                prefs.Single(p => p.PreferenceDescription == property.Name).Value = property.GetValue(values);
            Assert.True(Agent.PreferenceService.UpdatePreferenceValue(new UpdatePreferenceValueRequest { PreferenceValues = prefs }).Success);
        }

        /// <summary>
        /// Adds a customer whose mobile is area code 021 plus the given number, and a vehicle for
        /// them whose service and WOF dates are that many days from today. Returns area code plus
        /// number, the string the gateway is expected to record in each message's To field.
        /// </summary>
        static string AddCustomerWithVehicle(string number, int serviceInDays, int wofInDays)
        {
            var customer = (Customer)Customer.CreateNew();
            customer.CustomerName = "Reminder " + number;
            customer.Mobile = new Phone { AreaCode = "021", Number = number };
            Assert.True(Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } }).Success);
            var vehicle = Vehicle.CreateNew();
            vehicle.ClientId = customer.Id;
            vehicle.RegistrationNo = "R" + number;
            vehicle.NextServiceDate = DateTime.Today.AddDays(serviceInDays);
            vehicle.NextWarrantDate = DateTime.Today.AddDays(wofInDays);
            Assert.True(Agent.AccountReceivableService.AddVehicle(new AddVehicleRequest { Vehicles = new[] { vehicle }, Make = "Mazda", Model = "Demio" }).Success);
            return "021" + number;
        }

        /// <summary>
        /// Uses the message as the template's name and stores it as UTF-8 bytes in the template's
        /// message. Returns the Id given by CreateNew so that a preference can point at this
        /// template.
        /// </summary>
        static Guid AddTemplate(string message)
        {
            var template = SmsTemplate.CreateNew();
            template.TemplateName = message;
            template.Message = Encoding.UTF8.GetBytes(message);
            Assert.True(Agent.CompanyService.AddSmsTemplate(new AddSmsTemplateRequest { Template = template }).Success);
            return template.Id;
        }

        [Fact]
        public void TheReminderTaskTextsTheOwnersOfVehiclesDueForServiceOrWof()
        {
            TestServer.SignInAdministrator();
            // Masks a random hash to its low 24 bits (0 to 16,777,215) and pads it to eight
            // digits: 0x123 gives "00000291". Each call below replaces the first digit with 1, 2
            // or 3, giving "10000291", "20000291" and "30000291", so the three numbers always
            // differ from each other.
            var tag = (Guid.NewGuid().GetHashCode() & 0xFFFFFF).ToString("D8");
            // The first vehicle's service is 5 days away and its WOF 90. The second's WOF is 3
            // days away and its service 60. The third has both dates at 60 and 90 days. The
            // assertions expect only the 5-day and 3-day dates to draw a text under the interval
            // of 1 set below.
            var serviceDue = AddCustomerWithVehicle("1" + tag.Substring(1), 5, 90);
            var wofDue = AddCustomerWithVehicle("2" + tag.Substring(1), 60, 3);
            var nothingDue = AddCustomerWithVehicle("3" + tag.Substring(1), 60, 90);
            var service = AddTemplate("Your car is due for its service.");
            var wof = AddTemplate("Your car's WOF runs out soon.");
            // The gateway account (the stand-in's store, next to its assembly) has credit.
            var user = "garage" + tag;
            // The gateway's files live in a folder beside the gateway type's assembly. Creating
            // the folder lets the balance file be written even when the folder is missing, and
            // deleting sms.json drops texts left by earlier runs.
            var gateway = Path.Combine(Path.GetDirectoryName(typeof(VodafoneNZ).Assembly.Location), "VodafoneNZ");
            Directory.CreateDirectory(gateway);
            File.Delete(Path.Combine(gateway, "sms.json"));
            // The balance file maps the new user name to 50, so this run's gateway account has
            // credit to send with.
            File.WriteAllText(Path.Combine(gateway, "balance.json"), JsonConvert.SerializeObject(new Dictionary<string, decimal> { { user, 50m } }));
            // Turns SMS on with the VODAFONENZ provider, whose JSON settings name the new user.
            // Each sent message records that user name, and the assertions match on it.
            SetPreferences(PreferenceType.SMS, new { SMSEnabled = true, SMSProvider = (int)SmsProvider.VODAFONENZ, SMSJsonSetting = JsonConvert.SerializeObject(new { UserName = user, Password = "pw" }) });
            // Turns on both service and WOF reminders, each with an interval of 1 and its own
            // template, and has the reminders sent by SMS.
            SetPreferences(PreferenceType.VehicleMaintenance, new
            {
                RemindCustomerForService = true, RemindForServiceInterval = 1, ServiceReminderTemplateId = (Guid?)service,
                RemindCustomerForWarrant = true, RemindForWarrantInterval = 1, WarrantReminderTemplateId = (Guid?)wof, SendBySMS = true
            });

            // As the manager runs it each day: a server session of its own, then SendMaintenaceReminderTask.Run().
            typeof(MaintenanceReminderTaskManager).GetMethod("RunTasks", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new MaintenanceReminderTaskManager(), null);

            // Each entry in sms.json is a JSON object that carries at least the To, UserName and
            // Message fields read below.
            var sent = JArray.Parse(File.ReadAllText(Path.Combine(gateway, "sms.json")));
            // Distinct: the server's own daily timer (a minute after start) may run the task too.
            Func<string, string[]> textsTo = to => sent.Where(m => (string)m["To"] == to).Select(m => m["UserName"] + ": " + m["Message"]).Distinct().ToArray();
            // The service-due owner gets exactly one text, from the service template, and the
            // WOF-due owner exactly one from the WOF template, both under the test's user. The
            // third owner gets none.
            Assert.Equal(new[] { user + ": Your car is due for its service." }, textsTo(serviceDue));
            Assert.Equal(new[] { user + ": Your car's WOF runs out soon." }, textsTo(wofDue));
            Assert.Empty(textsTo(nothingDue));
        }
    }
}
