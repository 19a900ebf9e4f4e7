/*
 * Describes a logo picker holding raw image bytes, with browse and remove events.
 */
namespace Qualetec.Windows.View.Company
{
    using System;

    public interface ICompanyLogoControl
    {
        event EventHandler RemovePicture;

        event EventHandler BrowsePicture;

        byte[] Logo { get; set; }
    }
}
