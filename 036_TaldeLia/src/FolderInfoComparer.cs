using System;
using System.Collections.Generic;
using System.IO;

namespace TaldeLia
{
    public sealed class FolderInfoComparer : System.Collections.Generic.IEqualityComparer<DirectoryInfo>
    {
        public bool Equals(DirectoryInfo x, DirectoryInfo y)
        {
            if (Object.ReferenceEquals(y, null)) return false;

            //Check whether the compared objects reference the same data.
            if (Object.ReferenceEquals(x, y)) return true;

            //Check whether the folders' names are equal.
            return x.Name.Equals(y.Name);
        }

        public int GetHashCode(DirectoryInfo obj)
        {
            //Calculate the hash code for the folder.
            return obj.GetHashCode();
        }

    }
}
