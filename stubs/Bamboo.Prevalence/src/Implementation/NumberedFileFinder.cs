// Small stand-in for the Bamboo.Prevalence library, written for this project.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Bamboo.Prevalence.Implementation
{
    /// <summary>Lists the numbered .snapshot and .commandlog files of a prevalence folder, oldest first.</summary>
    public class NumberedFileFinder
    {
        internal const string SnapshotExtension = ".snapshot";
        internal const string CommandLogExtension = ".commandlog";

        private readonly List<FileInfo> _files;

        public NumberedFileFinder(DirectoryInfo prevalenceBase)
        {
            long number;
            _files = prevalenceBase.GetFiles()
                .Where(f => (f.Extension == SnapshotExtension || f.Extension == CommandLogExtension)
                    && long.TryParse(Path.GetFileNameWithoutExtension(f.Name), out number))
                .OrderBy(GetNumber).ToList();
        }

        /// <summary>The newest snapshot, or null if there is none.</summary>
        public FileInfo LastSnapshot
        {
            get { return _files.LastOrDefault(f => f.Extension == SnapshotExtension); }
        }

        internal IList<FileInfo> Files
        {
            get { return _files; }
        }

        internal static long GetNumber(FileInfo file)
        {
            return long.Parse(Path.GetFileNameWithoutExtension(file.Name));
        }
    }
}
