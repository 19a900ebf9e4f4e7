/*
 * Carries an import's file path and supplier in, and its success flag and error message back.
 */
using System;

namespace Qualetec.Plugins.Supplier
{
    public class ImportInfo
    {
        public string FilePath { get; set; }

        public Guid SupplierId { get; set; }

        public string ErrorMsg { get; set; }

        public bool ImportOk { get; set; }
    }
}
