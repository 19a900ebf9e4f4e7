// Small stand-in for the Bamboo.Prevalence.Util library, written for this project.
using System.IO;

namespace Bamboo.Prevalence.Util
{
    /// <summary>Chooses the files of a prevalence folder that may be deleted after a snapshot.</summary>
    public interface ICleanUpPolicy
    {
        FileInfo[] SelectFiles(PrevalenceEngine engine);
    }
}
