namespace Qualetec.Windows.View.Category
{
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Plugins.ControlProvider;
    using Qualetec.Windows.Plugins.Interfaces;

    public interface IFindCategoryView : ISearchView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        /// <summary>
        /// Sets allow edit
        /// </summary>
        bool AllowEdit { set; }

        /// <summary>
        /// Sets allow delete
        /// </summary>
        bool AllowDelete { set; }

        IFindCategoryControl FindCategoryControl { get; }

        ICategoryGrid CategoryGrid { get; }

        /// <summary>
        /// Sets the diplay edit button
        /// </summary>
        /// <value>True if [display edit]; otherwise, false.</value>
        bool DisplayEdit  { set; }

         /// <summary>
        /// Sets the diplay delete button
        /// </summary>
        /// <value><c>true</c> if [display delete]; otherwise, <c>false</c>.</value>
        bool DisplayDelete { set; }
    }
}
