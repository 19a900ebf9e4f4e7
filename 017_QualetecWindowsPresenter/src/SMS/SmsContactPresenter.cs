/*
 * Drives the SMS recipient picker: it lists the contacts that have a mobile number, filters them
 * by the search text, and on commit hands the selected contacts back through the command info's
 * To list and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Args;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Controls;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presenter.SMS
{
    public class SmsContactPresenter : ModePresenter<ISmsContactView>
    {
        /// <summary>
        /// Null when the command info passed in is not an SmsCommandInfo, because of the as-cast.
        /// In that case committing hands no recipients back.
        /// </summary>
        private SmsCommandInfo _commandInfo;
        private AsyncBindingList<ContactSummary> _contacts;
        /// <summary>
        /// Filtered view of the contacts, taken from the grid's FilterSource. It is refilled on
        /// each non-blank search.
        /// </summary>
        private AsyncBindingList<ContactSummary> _filterContacts;

        public SmsContactPresenter(Command command, ICommandInfo commandInfo)
            : base(command.FormBuilder.Form as ISmsContactView)
        {
            _commandInfo = commandInfo as SmsCommandInfo;
        }

        public override event ExecuteItemHandler<ItemExecuteEventArgs> ItemExecuted;

        public override void PreparePresenter()
        {
            View.AllowCommit = true;
            View.Search.Searching += OnSearching;
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            // The full list is bound before it is filled. Only contacts with a mobile number whose
            // text is not blank are kept, so the search can call Mobile.ToString without a null
            // check.
            _contacts = View.Contacts.CreateSource();
            _filterContacts = View.Contacts.FilterSource;
            _contacts.AddRange(GetAllContacts().Where(c => c.Mobile != null && !string.IsNullOrWhiteSpace(c.Mobile.Number)));
            base.InitializeData();
        }

        protected override void ProcessDataTobeSaved()
        {
            // Copies every selected contact into the To list of the caller's command info. The
            // calling screen reads them back from there.
            if (_commandInfo != null)
                _commandInfo.To = View.Contacts.SelectedContacs.ToArray();
        }

        protected override void OnSaved()
        {
            if (ItemExecuted != null)
            {
                // Guid.Empty with SavingType.Close, because the picker saves no record of its own.
                ItemExecuted(new ItemExecuteEventArgs(Guid.Empty, SavingType.Close));
            }
        }

        protected override void SetTitle()
        {
            View.Title = "Select SMS Recipients";
        }

        private void OnSearching(object sender, EventArgs e)
        {
            var searchFor = View.Search.SearchValue;
            // A blank search shows the full list again.
            if (string.IsNullOrWhiteSpace(searchFor) || _filterContacts == null)
            {
                View.Contacts.FilterSource = _contacts;
                return;
            }
            _filterContacts.Clear();
            // The name match ignores case, since both sides are lowered, and a null name counts as
            // empty text. The mobile match is case-sensitive on the number's text, so searching
            // "042" matches any number containing 042.
            _filterContacts.AddRange(_contacts.Where(c => (c.ContactName ?? string.Empty).ToLower().Contains(searchFor.ToLower()) ||
                c.Mobile.ToString().Contains(searchFor)).ToArray());
            View.Contacts.FilterSource = _filterContacts;
        }

        private IEnumerable<ContactSummary> GetAllContacts()
        {
            // Pages of 1000 are fetched lazily as AddRange enumerates. With 2300 contacts the
            // requests skip 0, 1000, 2000 and 3000, and the fourth, empty page ends the loop.
            var request = new FindContactSummaryRequest { Paging = new System.Linq.Dynamic.Paging { Take = 1000, Skip = 0 } };
            while (true)
            {
                var response = Agent.CompanyService.FindEntitiesAsContact(request);
                // A failed page throws rather than returning a partial list; the exception
                // surfaces from the AddRange in InitializeData.
                if (!response.Success)
                    throw new Exception(response.Message);
                if (!response.Contacts.Any())
                    yield break;
                foreach (var contact in response.Contacts)
                    yield return contact;
                request.Paging.Skip += request.Paging.Take;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                View.Search.Searching -= OnSearching;
                _commandInfo = null;
                _contacts = null;
                _filterContacts = null;
            }
            base.Dispose(disposing);
        }
    }
}
