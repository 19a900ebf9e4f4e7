/*
 * Checks that Helper.CreateAlternateView turns local file images in HTML into linked resources and
 * leaves web images as they are.
 */
using System;
using System.IO;
using Qualetec.DorlaBex.Service.Common;
using Xunit;

namespace Qualetec.Tests.Server
{
    public class EmailViewTests
    {
        [Fact]
        public void HtmlViewEmbedsEachLocalImageOnceAndLeavesWebImages()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mail" + Guid.NewGuid().ToString("N"))).FullName;
            var logo = Path.Combine(folder, "logo.png");
            File.WriteAllBytes(logo, new byte[] { 1, 2, 3 });
            // The same local logo is referenced twice and a web image once.
            var html = "<html><body><p><img src=\"file:///" + logo + "\"></p><img src=\"file:///" + logo + "\"><img src=\"http://example.org/a.png\"></body></html>";

            using (var view = Helper.CreateAlternateView(html))
            {
                // Both references share one resource, whose content id comes from the file name
                // without its extension and whose media type comes from the .png extension.
                var resource = Assert.Single(view.LinkedResources);
                Assert.Equal("logo", resource.ContentId);
                Assert.Equal("image/png", resource.ContentType.MediaType);
                var body = new StreamReader(view.ContentStream).ReadToEnd();
                // Splitting on the cid reference gives one more piece than there are occurrences,
                // so subtracting one counts the two rewritten sources.
                Assert.Equal(2, body.Split(new[] { "cid:logo" }, StringSplitOptions.None).Length - 1);
                Assert.Contains("http://example.org/a.png", body);
            }
            Directory.Delete(folder, true);
        }
    }
}
