/*
 * Backs a dialog for choosing email recipients: it loads every contact that has an email address,
 * lets the user narrow the list by search text, and merges the chosen contacts' addresses into the
 * To or Cc field. Contacts are fetched page by page on a background scheduler and appended in
 * batches to the full list. Search events are throttled and run a filter from that full list into
 * a separate filtered list. On save, the edited To and Cc strings are written back into the
 * command info and ItemExecuted is raised with a close request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Qualetec.Windows.Args;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.View.Email;

namespace Qualetec.Windows.Presenter.Email
{
    public class EmailContactPresenter : ModePresenter<IEmailContactView>
    {
        #region -- data --
        private Command command;
        private EmailContactCommandInfo commandInfo;
        /// <summary>
        /// Every loaded contact; searches always filter from this list, not from the filtered one.
        /// </summary>
        private AsyncBindingList<ContactSummary> _contacts;
        /// <summary>
        /// Holds the current search hits; it is cleared and refilled on each non-blank search.
        /// </summary>
        private AsyncBindingList<ContactSummary> _filterContacs;
        /// <summary>
        /// Subscription for the background contact load; disposing it stops the paging enumeration.
        /// </summary>
        private IDisposable _observable;
        private IDisposable _searchObservable;
        #endregion

        #region -- event --
        public override event ExecuteItemHandler<ItemExecuteEventArgs> ItemExecuted;
        #endregion

        #region -- constructor --
        public EmailContactPresenter(Command command, ICommandInfo commandInfo)
            : base(command.FormBuilder.Form as IEmailContactView)
        {
            this.command = command;
            this.commandInfo = commandInfo as EmailContactCommandInfo;
        }
        #endregion
        #region -- methods --
        public override void PreparePresenter()
        {
            this.View.AllowCommit = true;
            this.AddEventHandlers();
            base.PreparePresenter();
        }
        #endregion

        #region -- protected --
        protected override void InitializeData()
        {
            this._contacts = this.View.Contacts.CreateSource();
            this._filterContacs = this.View.Contacts.FilterSource;
            // Strips semicolons only at the ends, so ";a@x;b@y;" becomes "a@x;b@y" while inner
            // separators stay.
            this.View.SelectedContact.MailTo = commandInfo.MailTo.TrimStart(';').TrimEnd(';');
            this.View.SelectedContact.MailCc = commandInfo.MailCc.TrimStart(';').TrimEnd(';');
            this.PopulateContacts();
            base.InitializeData();
            this.SetTitle();
        }

        protected override bool Execute()
        {
            return true;
        }

        protected override void ProcessDataTobeSaved()
        {
            commandInfo.MailTo = this.View.SelectedContact.MailTo;
            commandInfo.MailCc = this.View.SelectedContact.MailCc;
        }

        protected override void OnSaved()
        {
            if (ItemExecuted != null)
            {
                ItemExecuted(new ItemExecuteEventArgs(Guid.Empty, SavingType.Close));
            }
        }

        protected override void SetTitle()
        {
            this.View.Title = "Send an Email";
        }
        #endregion

        #region -- private --
        private void AddEventHandlers()
        {
            var searching = Observable.FromEventPattern<EventArgs>(this.View.Search, "Searching");
            // Throttle fires only after 0.5 s with no new Searching event, so typing "smith" runs
            // one search rather than five; ObserveOn uses the context current at subscription
            // time, so SearchContact runs on the thread that wired the handlers.
            this._searchObservable = searching.Throttle(TimeSpan.FromSeconds(0.5))
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe((EventPattern<EventArgs> e) => SearchContact());

            this.View.SelectedContact.ContactSelectedCc += this.SelectedContact_ContactSelectedCc;
            this.View.SelectedContact.ContactSelectedTo += this.SelectedContact_ContactSelectedTo;
        }


        private void RemoveEventHandlers()
        {
            this._searchObservable.Dispose();
            this.View.SelectedContact.ContactSelectedCc -= this.SelectedContact_ContactSelectedCc;
            this.View.SelectedContact.ContactSelectedTo -= this.SelectedContact_ContactSelectedTo;
        }


        private void SearchContact()
        {
            this._filterContacs.Clear();
            var searchFor = this.View.Search.SearchValue;
            if (!string.IsNullOrWhiteSpace(searchFor))
            {
                // Matching is a case-insensitive substring test on name, address or contact type,
                // so "SM" matches "Smith" or "sm@x".
                var Contacts = this._contacts.Where(c => c.ContactName.ToLower().Contains(searchFor.ToLower()) ||
                    c.EmailAddress.ToLower().Contains(searchFor.ToLower()) ||
                    c.ContactType.ToLower().Contains(searchFor.ToLower()));

                this._filterContacs.AddRange(Contacts.ToArray());
                this.View.Contacts.FilterSource = this._filterContacs;
            }
            else
                this.View.Contacts.FilterSource = this._contacts;
        }

        private void SelectedContact_ContactSelectedTo(object sender, EventArgs e)
        {
            var selected = this.View.Contacts.SelectedContacs;
            if (selected.Any())
            {
                // Splits the existing field on ';' and trims each entry, so "a@x; b@y" gives
                // ["a@x", "b@y"].
                var toContacts = this.View.SelectedContact.MailTo.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
                // Union drops duplicates with an exact, case-sensitive match: adding b@y and c@z
                // to the list above gives a@x, b@y, c@z, which is joined as "a@x; b@y; c@z".
                toContacts = toContacts.Union(selected.Select(c => c.EmailAddress)).ToArray();
                this.View.SelectedContact.MailTo = string.Join("; ", toContacts.Where(s => !string.IsNullOrWhiteSpace(s)).Distinct());
            }
        }
        private void SelectedContact_ContactSelectedCc(object sender, EventArgs e)
        {
            var selected = this.View.Contacts.SelectedContacs;
            if (selected.Any())
            {
                // Same merge as the To handler, applied to the Cc field.
                var ccContacts = this.View.SelectedContact.MailCc.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
                ccContacts = ccContacts.Union(selected.Select(c => c.EmailAddress)).ToArray();
                this.View.SelectedContact.MailCc = string.Join("; ", ccContacts.Where(s => !string.IsNullOrWhiteSpace(s)).Distinct());
            }
        }


        private void PopulateContacts()
        {
            // The lazy page enumeration runs on a pool thread; Buffer(1000) groups contacts into
            // batches of up to 1000, each added in one AddRange, and any exception from a page
            // request reaches the error handler and is shown as a message.
            this._observable = GetAllContacts()
                .ToObservable(Scheduler.Default)
                .Buffer(1000)
                .ObserveOn(Scheduler.Default)
                .Subscribe((data) =>
                {
                    this._contacts.AddRange(data);
                }, (ex) =>
                {
                    Qualetec.Windows.ApplicationManager.MessageShow(ex.Message, "Qualetec workshop");
                });



        }
        private IEnumerable<ContactSummary> GetAllContacts()
        {
            // Requests only contacts that have an email address, 1000 per page starting at offset
            // 0.
            var request = new DorlaBex.Service.Common.Request.FindContactSummaryRequest() { OnlyHaveEmail = true, Paging = new System.Linq.Dynamic.Paging() { Take = 1000, Skip = 0 } };
            DorlaBex.Service.Common.Response.FindContactSummaryResponse response = null;

            do
            {
                response = Qualetec.DorlaBex.Proxy.Agent.CompanyService.FindEntitiesAsContact(request);
                // Skip is advanced before the next loop test, so every request asks for the page
                // after the last.
                request.Paging.Skip += request.Paging.Take;
                if (!response.Success)
                {
                    // A failed page ends the enumeration with an exception, which the subscriber
                    // in PopulateContacts reports.
                    throw new Exception(response.Message);
                }

                foreach (var c in response.Contacts)
                    yield return c;

            } while (response.Success && response.Contacts.Any());
        }
        #endregion
        #region -- protected --

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {

                // Unhooks the view events before the subscriptions and lists are released, so no
                // handler runs against nulled fields.
                this.RemoveEventHandlers();
                if (this._observable != null)
                    this._observable.Dispose();
                this._observable = null;

                if (this._searchObservable != null)
                    this._searchObservable.Dispose();
                this._searchObservable = null;

                this.command = null;
                this.commandInfo = null;
                this._contacts = null;
                this._filterContacs = null;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
