/*
 * Creates a new product category. On save a fresh category object is built and sent to the product
 * service as the only element of an AddCategory request, and the outcome decides what follows. A
 * failed call shows a warning and returns false. Success raises Executed with the new category's
 * Id and tells other screens a record was created.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Category;

namespace Qualetec.Windows.Presenter.Category
{
    using Observer;

    public class AddCategoryPresenter : CategoryPresenter
    {
        public override event ExecuteItemHandler Executed;

        public AddCategoryPresenter(ICategoryView view, CategoryCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }

        protected override void InitializeData()
        {
            View.Category.InitialFocus();

            base.InitializeData();
        }

        public override void PreparePresenter()
        {
            // The title is set here, before the base preparation runs, rather than during data
            // loading.
            SetTitle();
            base.PreparePresenter();
        }

        protected override void ProcessDataTobeSaved()
        {
            // Each save attempt starts from a new category, assigned before the base step runs.
            Category = DorlaBex.Service.Common.DTO.ItemCategory.CreateNew();
            base.ProcessDataTobeSaved();
        }

        protected override bool Execute()
        {
            var response = Agent.ProductService.AddCategory(new AddCategoryRequest()
            {
                Categories = new[] { Category }
            });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to add category");
            }

            return response.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                Executed(Category.Id);
            }

            NotifyChanged(RecordState.New);
        }

        protected override void SetTitle()
        {
            View.Title = "Add Category";
        }
    }
}
