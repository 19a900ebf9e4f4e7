/*
 * Loads an existing category, shows it for editing, and on save sends it back to the product
 * service as a one-element UpdateCategory request. Failure shows a warning and returns false.
 * Success refreshes the title, raises Executed with the category's Id and announces an edit.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Category;

namespace Qualetec.Windows.Presenter.Category
{
    using Observer;

    public class EditCategoryPresenter : CategoryPresenter
    {
        public override event ExecuteItemHandler Executed;

        public EditCategoryPresenter(ICategoryView view, CategoryCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }

        protected override void InitializeData()
        {
            // The finally block runs EndDataBinding even if loading or filling the category
            // throws.
            try
            {
                Category = GetCategory();
                View.BeginDataBinding();

                base.InitializeData();

                InitializeCategory();
                SetTitle();
            }
            finally
            {
                View.EndDataBinding();
            }
        }

        protected override bool Execute()
        {
            var response = Agent.ProductService.UpdateCategory(new UpdateCategoryRequest()
            {
                Categories = new[] { Category }
            });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to edit category");
            }

            return response.Success;
        }

        protected override void OnSaved()
        {
            // The name may have changed during editing, so the title is rebuilt from the saved
            // category.
            SetTitle();

            if (Executed != null)
            {
                Executed(Category.Id);
            }

            NotifyChanged(RecordState.EditData);
        }

        protected override void SetTitle()
        {
            // With CategoryName "Tools" the title reads "Edit Category -- Tools".
            if (Category == null) return;
            View.Title = string.Format("Edit Category -- {0}", Category.CategoryName);
        }
    }
}
