/*
 * Describes an editor for a category's description that can move focus to its first input.
 */
namespace Qualetec.Windows.View.Category
{
    using Qualetec.Windows.Interfaces;

    using Qualetec.ComplextType;

    public interface ICategoryControl : IControlDataBinding
    {
        string Description { get; set; }

        void InitialFocus();
    }
}
