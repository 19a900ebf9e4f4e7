using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Note.Controls
{
    /// <summary>
    /// The notes of the record of the form it sits on; Add adds a note to it, Edit or a double click opens the note.
    /// </summary>
    public class NoteGrid : RecordTabGrid<NoteSummary>
    {
        public NoteGrid()
        {
            OpensRecords<INoteManager>(() => new NoteCommandInfo { OwnerId = OwnerId }, note => new NoteCommandInfo { UniqueId = note.Id, OwnerId = OwnerId });
        }

        public bool ShowDateEntered { get; set; } = true;

        public bool ShowSubject { get; set; } = true;

        protected override IEnumerable<NoteSummary> FindRecords(Guid ownerId)
        {
            var response = Agent.AccountReceivableService.FindNoteSummary(new FindNoteSummaryRequest { OwnerId = ownerId });
            var notes = Result(response, response.Notes);
            if (GridResult.Columns.Contains("DateEntered")) GridResult.Columns["DateEntered"].Visible = ShowDateEntered;
            if (GridResult.Columns.Contains("Subject")) GridResult.Columns["Subject"].Visible = ShowSubject;
            return notes;
        }
    }
}
