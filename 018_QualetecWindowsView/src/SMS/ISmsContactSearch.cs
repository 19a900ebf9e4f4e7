/*
 * Declares a search box exposing its text and a Searching event.
 */
using System;

namespace Qualetec.Windows.View.SMS
{
    public interface ISmsContactSearch
    {
        event EventHandler Searching;

        string SearchValue { get; set; }
    }
}
