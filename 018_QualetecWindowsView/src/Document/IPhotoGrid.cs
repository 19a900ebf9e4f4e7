/*
 * Describes a photo grid scoped to an owner Guid, raising button clicks and double clicks.
 */
namespace Qualetec.Windows.View.Document
{
    using System;

    using Qualetec.Windows.Controls.Button;

    public interface IPhotoGrid
    {
        event ButtonClickEventHandler ButtonClick;

        event EventHandler DoubleClick;

        Guid OwnerId { get; set; }
    }
}
