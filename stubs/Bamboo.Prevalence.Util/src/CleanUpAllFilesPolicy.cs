// Small stand-in for the Bamboo.Prevalence.Util library, written for this project.
using System.IO;
using System.Linq;
using Bamboo.Prevalence.Implementation;

namespace Bamboo.Prevalence.Util
{
    /// <summary>Selects every snapshot and command log older than the newest snapshot.</summary>
    public class CleanUpAllFilesPolicy : ICleanUpPolicy
    {
        public static readonly ICleanUpPolicy Default = new CleanUpAllFilesPolicy();

        public FileInfo[] SelectFiles(PrevalenceEngine engine)
        {
            var finder = new NumberedFileFinder(engine.PrevalenceBase);
            FileInfo snapshot = finder.LastSnapshot;
            if (snapshot == null)
                return new FileInfo[0];
            long last = NumberedFileFinder.GetNumber(snapshot);
            return finder.Files.Where(f => NumberedFileFinder.GetNumber(f) < last).ToArray();
        }
    }
}
