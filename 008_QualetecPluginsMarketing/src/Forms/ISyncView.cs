using System;
using System.Collections.Generic;
using Qualetec.Plugins.Marketing.Args;
using Qualetec.Plugins.Marketing.DTO;

namespace Qualetec.Plugins.Marketing.Forms
{
    /// <summary>
    /// The sync screen: pick a subscriber list, export customers to it or import its subscribers,
    /// follow progress and the actions the package reports. Members may be called from any thread.
    /// </summary>
    public interface ISyncView
    {
        event EventHandler ExportClick;
        event EventHandler ImportClick;
        event EventHandler SegmentHowToClick;
        event EventHandler StopClick;

        SubscriberList SelectedList { get; }

        void SetLists(IEnumerable<SubscriberList> lists);

        void SetRunning(bool running);

        void ShowProgress(ProgressEventArgs e);

        void AddAction(SynchronisationAction action);
    }
}
