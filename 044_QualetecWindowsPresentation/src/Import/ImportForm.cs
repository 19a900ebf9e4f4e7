/*
 * The customer import: the file, the mapping of its columns to the record fields, and the import.
 */
using System.Windows.Forms;
using Qualetec.Windows.View.Import;
using Qualetec.Windows.Presentation.Common;

namespace Qualetec.Windows.Presentation.Import
{
    public class ImportForm : SearchForm, IImportView
    {
        private readonly ImportControl _import = new ImportControl { Dock = DockStyle.Fill };

        public ImportForm()
        {
            Controls.Add(_import);
            ClientSize = new System.Drawing.Size(640, 520);
        }

        public IImportControl ImportControl { get { return _import; } }
    }
}
