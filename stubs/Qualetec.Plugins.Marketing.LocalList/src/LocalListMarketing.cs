/*
 * Stands in for a marketing package provider plug-in (the packages that 008 loads from
 * Plugins\Marketing cannot be had here). Its subscriber lists live in a local JSON file: the
 * path given as the preference value, or LocalList.json beside this DLL.
 * Export adds or updates, by e-mail, the customers in the chosen list; import hands the list's
 * subscribers that did not come from a customer back as new customers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Plugins.Marketing.Args;
using Qualetec.Plugins.Marketing.DTO;

namespace Qualetec.Plugins.Marketing.LocalList
{
    public class LocalListMarketing : MarketingBase
    {
        private string _path;

        public LocalListMarketing()
            : base("LocalList")
        {
        }

        public class Subscriber
        {
            public string Email { get; set; }
            public string Name { get; set; }
            public Guid? CustomerId { get; set; }
        }

        public class StoredList
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public List<Subscriber> Subscribers { get; set; } = new List<Subscriber>();
        }

        private string FilePath
        {
            get
            {
                return string.IsNullOrEmpty(_path)
                    ? Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "LocalList.json")
                    : _path;
            }
        }

        private List<StoredList> Load()
        {
            if (!File.Exists(FilePath)) return new List<StoredList>();
            return JsonConvert.DeserializeObject<List<StoredList>>(File.ReadAllText(FilePath)) ?? new List<StoredList>();
        }

        private void Save(List<StoredList> lists)
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(lists, Formatting.Indented));
        }

        public override IEnumerable<SubscriberList> GetList()
        {
            return Load().Select(l => new SubscriberList {Id = l.Id, Name = l.Name}).ToList();
        }

        public override MarketingLabel Label
        {
            get { return new ListLabel(); }
        }

        // The package's one setting: its list file's path, entered in a text box.
        private class ListLabel : MarketingLabel
        {
            public override string GetAccountingLabelDescription(MarketingEnum.LabelType label)
            {
                return "List file (JSON), kept by the package:";
            }

            public override Contracts.IMarketingSettingControl CreateLabel(MarketingEnum.LabelType label)
            {
                return new ListFileBox();
            }
        }

        private class ListFileBox : TextBox, Contracts.IMarketingSettingControl
        {
            public void Setup() { Name = "txtListFile"; }
            public void SetValues(string value) { Text = value; }
            public string GetValues() { return Text; }
        }

        public override void SetDefaultValue(string preferenceValue)
        {
            _path = preferenceValue;
        }

        public override void ShowSegmentHowTo()
        {
            MessageBox.Show("Each list in " + FilePath + " is a segment: add a list with its own Id and Name to the file.",
                            "Segments", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public override void ExportSubscriber(ExportArgs args)
        {
            base.ExportSubscriber(args);
            List<StoredList> lists = Load();
            StoredList list = lists.First(l => l.Id == args.List.Id);
            Customer[] customers = args.Customers ?? new Customer[0];
            var progress = new ProgressEventArgs {TotalItem = customers.Length};
            OnStartExportImport(progress);
            foreach (Customer customer in customers)
            {
                if (Stopped()) break;
                Subscriber subscriber = list.Subscribers.FirstOrDefault(
                    s => string.Equals(s.Email, customer.Email, StringComparison.OrdinalIgnoreCase));
                bool added = subscriber == null;
                if (added) list.Subscribers.Add(subscriber = new Subscriber {Email = customer.Email});
                subscriber.Name = customer.CustomerName;
                subscriber.CustomerId = customer.Id;
                OnProcessAction(added ? "Added" : "Updated", customer.CustomerName + " <" + customer.Email + ">",
                                added ? ActionState.Added : ActionState.Completed);
                Step(progress, true);
            }
            Save(lists);
            Cleanup();
        }

        public override void ImportSubscriber(SubscriberList subscriberList)
        {
            base.ImportSubscriber(subscriberList);
            List<StoredList> lists = Load();
            StoredList list = lists.First(l => l.Id == subscriberList.Id);
            List<Subscriber> subscribers = list.Subscribers.Where(s => s.CustomerId == null).ToList();
            var progress = new ProgressEventArgs {TotalItem = subscribers.Count};
            OnStartExportImport(progress);
            foreach (Subscriber subscriber in subscribers)
            {
                if (Stopped()) break;
                var customer = (Customer) Customer.CreateNew();
                customer.CustomerName = subscriber.Name;
                customer.Email = subscriber.Email;
                customer.AllowEmail = true;
                var args = new SynchronizationArgs(customer) {State = DataRowState.Added};
                if (SynchronizeAction != null) SynchronizeAction(args);
                if (args.Success) subscriber.CustomerId = customer.Id;
                OnProcessAction(args.Success ? "Imported" : "Failed", subscriber.Email + (args.Message == null ? "" : " " + args.Message),
                                args.Success ? ActionState.Added : ActionState.Error);
                Step(progress, args.Success);
            }
            Save(lists);
            Cleanup();
        }

        private bool Stopped()
        {
            if (!StopAction) return false;
            OnStoping(new CancelActionArgs {Cancel = true});
            return true;
        }

        private void Step(ProgressEventArgs progress, bool success)
        {
            progress.Processed++;
            if (success) progress.SuccessItem++; else progress.FailedItem++;
            progress.PercentComplete = progress.Processed * 100.0 / progress.TotalItem;
            OnExportImportProgress(progress);
        }

        protected override void Initialization()
        {
        }

        protected override void Cleanup()
        {
            OnExportImportFinish();
        }
    }
}
