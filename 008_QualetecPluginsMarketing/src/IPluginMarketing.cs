/*
 * Contract for a marketing package plugin: it lists subscriber lists, exports customers to a list
 * and imports a list's subscribers. It reports start, progress, finish, stop requests and each
 * action through events. It hands records to SynchronizeAction, and its Label supplies the
 * package's settings control.
 */
using System;
using System.Collections.Generic;
using Qualetec.Plugins.Marketing.Args;
using Qualetec.Plugins.Marketing.DTO;

namespace Qualetec.Plugins.Marketing
{
    public interface IPluginMarketing
    {
        int DefaultCount { get; }

        Action<SynchronizationArgs> SynchronizeAction { get; set; }

        MarketingLabel Label { get; }

        event Action<ProgressEventArgs> ExportImportStart;
        event Action<ProgressEventArgs> ExportImportProgress;
        event Action<EventArgs> ExportImportFinish;
        event Action<CancelActionArgs> Stoping;
        event Action<SynchronisationAction> ProcessAction;

        void ImportSubscriber(SubscriberList list);

        void ExportSubscriber(ExportArgs args);

        IEnumerable<SubscriberList> GetList();

        void ShowSegmentHowTo();

        void SetDefaultValue(string preferenceValue);

        void Stop();
    }
}
