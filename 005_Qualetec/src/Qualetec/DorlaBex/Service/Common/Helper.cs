/*
 * Static utilities shared by the services: joining query criteria, copying properties between
 * objects, ASCII string and byte conversion, loading field-library JSON files, payment due-date
 * arithmetic, color lookup, directory copying, a case-insensitive contains test, and building an
 * HTML e-mail view with embedded local images. CreateAlternateView parses the HTML with MIL.Html
 * and walks the tree through GetImageNodes. GetImages and GetContent then rewrite each local image
 * source to a cid: reference, and the image files are attached as linked resources.
 * CalculateDueDate dispatches to one helper per period type, and each helper finds the last day of
 * its period and adds the days due.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Dynamic;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using MIL.Html;
using Qualetec.DorlaBex.Service.Common.Translators;
using Newtonsoft.Json;

namespace Qualetec.DorlaBex.Service.Common
{
    public static class Helper
    {
        /// <summary>
        /// Holds one embedded image: ContentId is the cid used in the HTML, SourcePath is the file
        /// on disk and MediaType is the MIME type given to the LinkedResource.
        /// </summary>
        private sealed class AlternateContent
        {
            public AlternateContent(string cid, string sPath)
            {
                this.ContentId = cid;
                this.SourcePath = sPath;
            }
            public string ContentId { get; set; }

            public string SourcePath { get; set; }

            public string MediaType { get; set; }

        }

        /// <summary>
        /// An AndAlso joiner goes before every criterion once the query holds anything. Three
        /// criteria on an empty query give c1, AndAlso, c2, AndAlso, c3, and if the query already
        /// had entries the first criterion is joined too. An empty list adds nothing.
        /// </summary>
        public static void BuildCriterias(Query query, List<Criteria> criterias)
        {
            if (criterias.Any())
            {
                foreach (var item in criterias)
                {
                    if (query.Any())
                    {
                        query.AddQuery(TheCriteria<string>.AndAlso());
                    }

                    query.AddQuery(item);
                }
            }
        }

        /// <summary>
        /// Copies each writable destination property from the source property of the same name,
        /// found through TypeDescriptor on the runtime objects. Destination properties with no
        /// match in the source keep their values, and values are assigned without conversion.
        /// </summary>
        public static void Convert<TSource, TDestination>(this TSource source, TDestination destination)
        {
            PropertyDescriptorCollection sourceProperties = TypeDescriptor.GetProperties(source);
            PropertyDescriptorCollection destinationProperties = TypeDescriptor.GetProperties(destination);
            foreach (PropertyDescriptor destinationProperty in destinationProperties)
            {
                if (destinationProperty.IsReadOnly)
                {
                    continue;
                }

                PropertyDescriptor sourceProperty = sourceProperties[destinationProperty.Name];
                if (sourceProperty == null)
                {
                    continue;
                }

                destinationProperty.SetValue(destination, sourceProperty.GetValue(source));
            }
        }

        /// <summary>
        /// Each destination needs a public parameterless constructor for Activator.CreateInstance;
        /// the result keeps the source order.
        /// </summary>
        public static IList<TDestination> Convert<TSource, TDestination>(this IEnumerable<TSource> source)
        {
            var list = new List<TDestination>();

            foreach (var item in source)
            {
                var destination = Activator.CreateInstance<TDestination>();

                Convert<TSource, TDestination>(item, destination);

                list.Add(destination);
            }

            return list;
        }

        public static TDestination Convert<TSource, TDestination>(this TSource source)
        {
            TDestination destination = Activator.CreateInstance<TDestination>();

            Convert<TSource, TDestination>(source,destination);
            return destination;
        }

        /// <summary>
        /// The source is typed as object, but its properties are read from its runtime type, so
        /// anonymous objects can be copied as well.
        /// </summary>
        public static TDestination Convert<TDestination>(this object source)
        {
            TDestination destination = Activator.CreateInstance<TDestination>();

            Convert<object, TDestination>(source, destination);

            return destination;
        }

        /// <summary>
        /// ASCII encoding turns every character outside 0–127 into '?', so such characters are lost
        /// in a round trip through BytesToString.
        /// </summary>
        public static byte[] StringToBytes(this string s)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetBytes(s);
        }

        public static string BytesToString(this byte[] bytes)
        {
            // A null array gives an empty string rather than an exception.
            if (bytes == null)
            {
                return string.Empty;
            }
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetString(bytes);
        }

        /// <summary>
        /// Reads one JSON file per name of the Library enum from the Library folder beside this
        /// assembly, so a name X maps to Library\X.txt. Missing files are skipped, and all entries
        /// are merged into one array.
        /// </summary>
        public static Library[] GetFieldLibraries()
        {
            var folderPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Library");
            
            var libraries = new List<Library>();
            
            foreach (var tmp in typeof(TordeMex.Library).GetEnumNames())
            {
                var filePath = Path.Combine(folderPath,String.Format("{0}.txt",tmp));
                if (!File.Exists(filePath))
                {
                    continue;
                }

                var source = JsonConvert.DeserializeObject<LibrarySource>(File.ReadAllText(filePath));
                if (source != null)
                {
                    libraries.AddRange(source.Libraries);
                }
            }
            
            return libraries.ToArray();
        }

        /// <summary>
        /// Period terms give the last day of the period plus daysDue; any other term counts daysDue
        /// from currentDate itself. For a current date in month 5 with daysDue 10, CurrentMonth
        /// gives day 31 of month 5 plus 10 days, which is day 10 of month 6.
        /// </summary>
        public static DateTime CalculateDueDate(this DateTime currentDate, TordeMex.PaymentTermType paymentType, Int32 daysDue)
        {
            DateTime dueDate = currentDate;
            switch (paymentType)
            {
                case TordeMex.PaymentTermType.CurrentMonth:
                    dueDate = GetCurrentMonth(currentDate, daysDue);
                    break;
                case TordeMex.PaymentTermType.CurrentQuarter:
                    dueDate = GetCurrentQuater(currentDate, daysDue);
                    break;
                case TordeMex.PaymentTermType.CurrentHalfYear:
                    dueDate = GetCurrentHalfYear(currentDate, daysDue);
                    break;
                case TordeMex.PaymentTermType.CurrentYear:
                    dueDate = GetCurrentYear(currentDate, daysDue);
                    break;
                default:
                    dueDate = dueDate.AddDays(daysDue);
                    break;
            }

            return dueDate;
        }

        /// <summary>
        /// "Grey" in any letter case is mapped to the spelling Color.FromName knows; other names
        /// pass unchanged, and the ARGB value comes back as an int.
        /// </summary>
        public static Int32? GetColor(string colorName)
        {
            if (!String.IsNullOrWhiteSpace(colorName) &&
                colorName.Equals("Grey", StringComparison.InvariantCultureIgnoreCase))
            {
                colorName = "Gray";
            }

            return Color.FromName(colorName).ToArgb();
        }

        /// <summary>
        /// The images must be rewritten before document.HTML is read, so that the view text already
        /// holds the cid references matching the linked resources added below.
        /// </summary>
        public static AlternateView CreateAlternateView(string html)
        {
            AlternateView view = null;

            HtmlDocument document = HtmlDocument.Create(html);

            Dictionary<string, AlternateContent> contents = GetImages(document);

            view = AlternateView.CreateAlternateViewFromString(document.HTML, null, "text/html");

            foreach (var tmp in contents)
            {
                LinkedResource resource = new LinkedResource(tmp.Value.SourcePath, tmp.Value.MediaType);
                resource.ContentId = tmp.Key.ToString();
                view.LinkedResources.Add(resource);
            }
            return view;
        }

        /// <summary>
        /// Creates the destination if needed, overwrites files of the same name, and recurses into
        /// subfolders only when copySubDirs is true.
        /// </summary>
        public static void CopyDirectory(String sourceDirName, String destDirName, Boolean copySubDirs)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            foreach (FileInfo file in dir.GetFiles())
            {
                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, true);
            }

            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dir.GetDirectories())
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    CopyDirectory(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        /// <summary>
        /// Case-insensitive substring test: "Invoice Total".Like("total") is true, and a null or
        /// blank value on either side gives false.
        /// </summary>
        public static bool Like(this String a, string b)
        {
            if (String.IsNullOrWhiteSpace(a))
            {
                return false;
            }

            if (String.IsNullOrWhiteSpace(b))
            {
                return false;
            }

            return a.ToLower().Contains(b.ToLower());
        }

        private static Dictionary<string, AlternateContent> GetImages(HtmlDocument document)
        {
            HtmlNodeCollection imageNodes = new HtmlNodeCollection();
            Dictionary<string, AlternateContent> contents = new Dictionary<string, AlternateContent>();
            GetImageNodes(document.Nodes, imageNodes);

            foreach (HtmlElement item in imageNodes)
            {
                AlternateContent content = GetContent(item.Attributes["src"].Value.Replace("file:///", "").Replace("%20", " "));
                if (content != null)
                {
                    // An image used several times gets one content id, so its file is attached
                    // once while every img tag points at it.
                    AlternateContent existing = contents.Values.FirstOrDefault(c => string.Equals(c.SourcePath, content.SourcePath, StringComparison.OrdinalIgnoreCase));
                    if (existing != null)
                    {
                        content = existing;
                    }
                    else
                    {
                        while (contents.ContainsKey(content.ContentId))
                        {
                            content.ContentId = content.ContentId + "_" + contents.Count;
                        }
                        contents.Add(content.ContentId, content);
                    }
                    item.Attributes["src"].Value = string.Format("cid:{0}", content.ContentId);
                }
            }

            return contents;
        }

        private static AlternateContent GetContent(string imgPath)
        {
            AlternateContent content = null;
            Uri uri;
            if (!Uri.TryCreate(imgPath, UriKind.Absolute, out uri))
            {
                return null;
            }
            // Only sources with a Basic host type are embedded; an http address has a DNS host, so
            // GetContent returns null and its src stays unchanged.
            if (uri.HostNameType == UriHostNameType.Basic)
            {
                // The content id is the file name without its extension, and the media type comes
                // from the extension, so a path ending in logo.png gives id logo and image/png.
                content = new AlternateContent(System.IO.Path.GetFileNameWithoutExtension(uri.LocalPath), uri.LocalPath);
                content.MediaType = String.Format("image/{0}", System.IO.Path.GetExtension(uri.LocalPath).Replace(".", ""));
            }

            return content;
        }

        /// <summary>
        /// Depth-first walk that collects img elements at any nesting level, matching the tag name
        /// case-insensitively; text and other non-element nodes are passed over.
        /// </summary>
        private static void GetImageNodes(HtmlNodeCollection nodes, HtmlNodeCollection imageNodes)
        {
            foreach (var item in nodes)
            {
                HtmlElement element = item as HtmlElement;
                if (element != null)
                {
                    if (element.Name.ToLower() == "img")
                    {
                        imageNodes.Add(element);
                    }

                    if (element.Nodes.Count > 0)
                    {
                        GetImageNodes(element.Nodes, imageNodes);
                    }
                }
            }
        }

        private static DateTime GetCurrentMonth(DateTime currentDate, Int32 daysDue)
        {
            var last = System.DateTime.DaysInMonth(currentDate.Year, currentDate.Month);
            var lastDate = new DateTime(currentDate.Year, currentDate.Month, last);

            return lastDate.AddDays(daysDue);
        }

        private static DateTime GetCurrentQuater(DateTime currentDate, Int32 daysDue)
        {
            // The quarter comes from the month: month 5 gives (4/3)+1 = 2, whose first month is 4,
            // and adding three months then stepping back one day lands on the last day of month 6.
            var quarterNumber = ((currentDate.Month - 1) / 3) + 1;
            var firstDayOfQuater = new DateTime(currentDate.Year, (((quarterNumber - 1) * 3) + 1), 1);
            var lastDayOfQuater = firstDayOfQuater.AddMonths(3).AddDays(-1);

            return lastDayOfQuater.AddDays(daysDue);
        }

        private static DateTime GetCurrentHalfYear(DateTime currentDate, Int32 daysDue)
        {
            // Same scheme with six-month halves: month 8 gives (7/6)+1 = 2, first month 7, so the
            // last day is day 31 of month 12.
            int quarterNumber = ((currentDate.Month - 1) / 6) + 1;
            DateTime firstDayOfQuater = new DateTime(currentDate.Year, (((quarterNumber - 1) * 6) + 1), 1);
            DateTime lastDayOfQuater = firstDayOfQuater.AddMonths(6).AddDays(-1);

            return lastDayOfQuater.AddDays(daysDue);
        }

        private static DateTime GetCurrentYear(DateTime currentDate, Int32 daysDue)
        {
            // The last day of month 12 of the current year, to which daysDue is added.
            var last = DateTime.DaysInMonth(currentDate.Year, 12);
            var lastDate = new DateTime(currentDate.Year, 12, last);

            return lastDate.AddDays(daysDue);
        }
    }
}
