/*
 * Compares FileInfo objects by file name alone; the same instance counts as equal and a null
 * second argument as unequal. Logger uses it to pick which archives to delete.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Qualetec.Log
{
    public sealed class FileInfoComparer : IEqualityComparer<FileInfo>
    {
        public bool Equals(FileInfo x, FileInfo y)
        {
            if (y == null)
                return false;
            if (ReferenceEquals(x, y))
                return true;
            return x.Name.Equals(y.Name);
        }

        public int GetHashCode(FileInfo obj)
        {
            return obj.GetHashCode();
        }
    }
}
