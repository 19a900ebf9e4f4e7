/*
 * Shared base for category editing presenters: it moves the category name between an ItemCategory
 * and the view's Description field, loads a category by the view's UniqueId through the product
 * service, and publishes record-changed events. Category must be set before ProcessDataTobeSaved
 * runs, because that method writes to it without a null check, while InitializeCategory simply
 * skips a null Category.
 */
#region using

using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Category;

#endregion

namespace Qualetec.Windows.Presenter.Category
{
    public abstract class CategoryPresenter : ModePresenter<ICategoryView>
    {
        private CategoryCommandInfo commandInfo;

        protected CategoryPresenter(ICategoryView view, CategoryCommandInfo commandInfo)
            : base(view)
        {
            this.commandInfo = commandInfo;
        }

        protected ItemCategory Category { get; set; }

        protected override void ProcessDataTobeSaved()
        {
            Category.CategoryName = View.Category.Description;
        }

        protected void InitializeCategory()
        {
            if (Category == null)
            {
                return;
            }

            View.Category.Description = Category.CategoryName;
        }

        protected void NotifyChanged(RecordState recordState)
        {
            // Wraps the single current category in a one-element array because the event arguments
            // take a collection of records.
            var eventArgs = new RecordChangedEventArgs<ItemCategory>(new[] { Category}, recordState);
            ObserverHelper.GetEvent<RecordChangedEvent<ItemCategory>>().Publish(eventArgs);
        }

        protected ItemCategory GetCategory()
        {
            var findCategoryResult = Agent.ProductService.FindCategory(
                new FindCategoryRequest { CategoryId = View.UniqueId });

            if (!findCategoryResult.Success)
            {
                ApplicationManager.MessageShowWarning(findCategoryResult.Message, "Unable to load category");
                // Returns null after the warning so callers can detect a failed lookup; a
                // successful lookup that matches nothing also yields null through FirstOrDefault.
                return null;
            }
            
            return findCategoryResult.Categories.FirstOrDefault();
        }       
    }
}
