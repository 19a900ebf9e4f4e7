/*
 * Gives an ImageBox its click-to-load behaviour: the user picks a file in a dialog and, if its
 * size is within limits, the file is shown in the box. Handlers are attached when the controller
 * is constructed. They are removed in Dispose, which runs when the box itself is disposed. The
 * stream of the loaded image stays open in _imageStream for as long as the image is shown.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Interfaces;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Contracts;

namespace Qualetec.Windows.Desktop.Controls
{
    public class ImageBoxController : IDisposable
    {
        private ImageBox imageBox;
        private IModeView view;

        public ImageBoxController(ImageBox imageBox)
        {
            this.imageBox = imageBox;
            // The form is looked up only once here; if the box is not yet on a form, view stays
            // null.
            this.view = imageBox.FindForm() as IModeView;
            this.AddEventHandlers();
        }

        private void InitializeData()
        {
            if(this.view != null && this.view.UniqueId != Guid.Empty)
            {
                var request = new FindBlobRequest
                {
                    OwnerId = view.UniqueId
                };

                var response = Agent.DocumentService.FindBlob(request);

                if (!response.Success)
                {
                    ApplicationManager.MessageShowWarning(response.Message, "Unable to load image");
                    return;
                }

                var blob = response.Blobs.FirstOrDefault();
                if(blob != null)
                {
                    imageBox.Image = Image.FromStream(new MemoryStream(blob.Content));
                }
            }
        }

        private void AddEventHandlers()
        {
            imageBox.MouseHover += new EventHandler(imageBox_MouseHover);
            imageBox.Click += new EventHandler(imageBox_Click);
            imageBox.Disposed += new EventHandler(imageBox_Disposed);
        }

        private void RemoveEventHandlers()
        {
            imageBox.MouseHover -= new EventHandler(imageBox_MouseHover);
            imageBox.Click -= new EventHandler(imageBox_Click);
            imageBox.Disposed -= new EventHandler(imageBox_Disposed);
        }

        void imageBox_MouseHover(object sender, EventArgs e)
        {
            // Only sets a hand cursor; nothing here resets it when the mouse leaves.
            imageBox.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// GDI+ needs the source stream of an image created with Image.FromStream to stay open for
        /// the image's lifetime, so the stream is kept here instead of being disposed right away.
        /// </summary>
        private Stream _imageStream;

        void imageBox_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (!string.IsNullOrWhiteSpace(imageBox.ImageFilter))
                {
                    dialog.Filter = imageBox.ImageFilter;
                }
                else
                {
                    dialog.Filter = "Files|*.jpg;*.jpeg;*.png";
                }
                
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    FileInfo info = new FileInfo(dialog.FileName);
                    long imageFileLength = info.Length;
                    // Accepts files from 1 to 1,000,000 bytes. An empty file and an oversized file
                    // each get their own warning, and the current image is left unchanged.
                    if (imageFileLength > 0 && imageFileLength <= 1000000)
                    {
                        // The old stream is disposed only after the new image is assigned, because
                        // the old image still depends on it while it is shown.
                        Stream previousStream = _imageStream;
                        _imageStream = dialog.OpenFile();
                        imageBox.Image = Image.FromStream(_imageStream);
                        if (previousStream != null)
                        {
                            previousStream.Dispose();
                        }
                    }
                    else if (imageFileLength == 0)
                    {
                        ApplicationManager.MessageShowWarning("The selected file is empty.\r\nPlease choose a valid image file.", "Empty Image");
                    }
                    else
                    {
                        // The size is shown in decimal megabytes rounded to two places, for
                        // example 2,345,678 bytes gives 2.35.
                        ApplicationManager.MessageShowWarning(string.Format("Your image is too large. The current size is {0}MB.\r\nPlease reduce your image size by resizing it up to 1MB or 305 x 165.", Math.Round(imageFileLength / 1000000d, 2)), "Oversized Image");
                    }
                }
            }    
        }

        /// <summary>
        /// Runs when the box is disposed: it releases the open image stream and then detaches this
        /// controller's handlers through Dispose.
        /// </summary>
        void imageBox_Disposed(object sender, EventArgs e)
        {
            if (_imageStream != null)
            {
                _imageStream.Dispose();
                _imageStream = null;
            }

            this.Dispose();
        }

        public void Dispose()
        {
            this.RemoveEventHandlers();
        }
    }
}
