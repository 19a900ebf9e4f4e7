/*
 * Describes a search box holding SearchValue and raising Searching.
 */
namespace Qualetec.Windows.View.Email
{
    using System;
    
    public interface IEmailContactSearch
    {
        string SearchValue { get; set; }

        event EventHandler Searching;
    }
}
