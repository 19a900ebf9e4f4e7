using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Document.Photo.Controls
{
    /// <summary>
    /// The photos of the record of the form it sits on.
    /// </summary>
    public class PhotoGrid : RecordTabGrid<Qualetec.DorlaBex.Service.Common.DTO.Document>
    {
        protected override IEnumerable<Qualetec.DorlaBex.Service.Common.DTO.Document> FindRecords(Guid ownerId)
        {
            var response = Agent.DocumentService.FindPhoto(new FindPhotoRequest { OwnerId = ownerId });
            return Result(response, response.Photos);
        }
    }
}
