/*
 * Data-bound control holding a single location name string.
 */
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Location
{
    public interface ILocationControl : IControlDataBinding
    {
        string LocationName { get; set; }
    }
}
