/*
 * Fills a category combo box with categories from the product service and keeps that list in step
 * with category change events published through the observer. The constructor loads the list,
 * turns on autocomplete and then subscribes. Disposing either the combo or the controller removes
 * the subscriptions. Add and edit pass commands to the category manager. Delete asks for
 * confirmation, calls the service and, on success, publishes a Deleted event, which the handler
 * here also receives, so the item leaves the list and the selection is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request; 
using Qualetec.DorlaBex.Service.Common.Response; 
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Manager.Contracts;
namespace Qualetec.Windows.Desktop.Controls.Product.Controllers
{
    public class CategoriesComboController:IDisposable
    {
        private CategoriesCombo _combo;
        private AsyncBindingList<ItemCategory> _categories;
        private SubscriptionToken _categoryToken;
        public CategoriesComboController(CategoriesCombo combo)
        {
            _combo = combo;
            // The combo supplies the list instance; the controller then fills and updates that
            // same list rather than replacing it.
            _categories = _combo.CreateSource();
            // Loading happens before the subscription, so change events are applied only after the
            // initial list exists.
            PopulateCategories();
            _combo.AutoComplete = true;
            AddEventHandlers();
        }
        internal void AddCategory()
        {
            ApplicationManager.Manager<ICategoryManager>()
                .Execute(new AddCommand(SavingType.Local, FormModal.Independent, null));
        }

        internal void EditCategory()
        {

            // With nothing selected this yields Guid.Empty, and the edit command is still issued
            // with that id.
            var selectedId = _combo.CategoryId.GetValueOrDefault();
            ApplicationManager.Manager<ICategoryManager>()
                .Execute(new EditCommand(new CategoryCommandInfo { UniqueId = selectedId },
                    FormModal.Independent, SavingType.Local));
        }

        internal void DeleteCategory()
        {
            var selectedId = _combo.CategoryId.GetValueOrDefault();
            // No selection gives Guid.Empty, which skips the prompt and the service call entirely.
            if (selectedId != Guid.Empty)
                if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?",
                                                        "Delete Category") == DialogResult.Yes)
                    try
                    {
                        // The busy flag is cleared in the finally block, so it is reset even if
                        // Execute throws.
                        ApplicationManager.ApplicationBusy(true);
                        ApplicationManager.Manager<ICategoryManager>()
                            .Execute(new DeleteCommand(selectedId),
                                     new ExecuteService<Agent>(c =>
                                     {
                                         var response =
                                             Agent.ProductService.DeleteCategory(new DeleteCategoryRequest()
                                             {
                                                 CategoryId = selectedId
                                             });
                                         if (response.Success)
                                         {
                                             // The published record carries only the deleted id,
                                             // with no name.
                                             var dto = new ItemCategory { Id = selectedId };
                                             ObserverHelper.GetEvent<RecordChangedEvent<ItemCategory>>()
                                                 .Publish(new RecordChangedEventArgs<ItemCategory>(
                                                     new[] { dto }, RecordState.Deleted));
                                         }
                                         else
                                             ApplicationManager.MessageShowWarning(response.Message,
                                                                                      "Unable to delete category");
                                     }));

                    }
                    finally
                    {
                        ApplicationManager.ApplicationBusy(false);
                    }
        }

        private void AddEventHandlers()
        {
            _combo.Disposed += _combo_Disposed;
            _categoryToken = ObserverHelper.GetEvent<RecordChangedEvent<ItemCategory>>()
                .Subscribe(OnCategoryChanged, ThreadOption.BackgroundThread);
        }

        private void RemoveEventHandlers()
        {
            _combo.Disposed -= _combo_Disposed;
            ObserverHelper.GetEvent<RecordChangedEvent<ItemCategory>>()
                .Unsubscribe(_categoryToken);
        }
        private void PopulateCategories()
        {
            var response =
                Agent.ProductService.FindCategory(new FindCategoryRequest());
            if (response.Success)
            {
                // AddRange appends to the list, and nothing clears it first.
                _categories.AddRange(response.Categories);
            }
            else
                ApplicationManager.MessageShowWarning(response.Message,
                                                         "Unable to loade category");
        }

        /// <summary>
        /// Unsubscribing when the combo is disposed stops later events from calling into a disposed
        /// control.
        /// </summary>
        void _combo_Disposed(object sender, EventArgs e)
        {
            RemoveEventHandlers();
        }

        private void OnCategoryChanged(RecordChangedEventArgs<ItemCategory> args)
        {
            // Calls from the background subscription are re-invoked on the combo's UI thread and
            // handled there.
            if (_combo.InvokeRequired)
            {
                _combo.Invoke(new Action<RecordChangedEventArgs<ItemCategory>>(OnCategoryChanged), args);
                return;
            }
            // The selection is captured before syncing so a Modified update can restore it
            // afterwards.
            var id = _combo.CategoryId;
            _categories.SyncrhonizeList(args.Records, args.RecordState, UpdateCategory);
            switch (args.RecordState)
            {
                case RecordState.New:
                    // A new category becomes the selection, taken from the first record in the
                    // event.
                    _combo.CategoryId = args.Records.FirstOrDefault().Id;
                    break;
                case RecordState.Modified:
                    _combo.CategoryId = id;
                    break;
                case RecordState.Deleted:
                    // Any deletion clears the selection, whichever category was removed.
                    _combo.CategoryId = Guid.Empty;
                    break;
            }
        }

        /// <summary>
        /// Only the name is copied onto the existing list item; other fields of the incoming record
        /// are ignored.
        /// </summary>
        void UpdateCategory(ItemCategory oldObj, ItemCategory newObj)
        {
            oldObj.CategoryName = newObj.CategoryName;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Combo disposal also calls RemoveEventHandlers, so this may run after that has
            // already happened.
            RemoveEventHandlers();
        }

        #endregion
    }

}
