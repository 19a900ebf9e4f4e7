using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Document.Photo.Controls
{
    /// <summary>
    /// The photos of the record of the form it sits on; Add, its only button, attaches one to the record once it is saved.
    /// </summary>
    public class PhotoGrid : RecordTabGrid<Qualetec.DorlaBex.Service.Common.DTO.Document>
    {
        public PhotoGrid()
        {
            DisplayAddButton = true;
            ButtonClick += (s, t, e) =>
            {
                if (t == ButtonType.Add && OwnerId != Guid.Empty)
                {
                    ApplicationManager.Manager<IDocumentManager>().Execute(new AddCommand(SavingType.SaveAndClose, FormModal.Dialog, new DocumentCommandInfo { UniqueId = OwnerId }));
                    RefreshData();
                }
            };
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            AllowAdd = OwnerId != Guid.Empty;   // a record not yet saved has nothing to attach a photo to
            base.OnVisibleChanged(e);
        }

        protected override IEnumerable<Qualetec.DorlaBex.Service.Common.DTO.Document> FindRecords(Guid ownerId)
        {
            var response = Agent.DocumentService.FindPhoto(new FindPhotoRequest { OwnerId = ownerId });
            return Result(response, response.Photos);
        }
    }
}
