/*
 * Plain data for one export or import action: its id, the action text, a description and a state.
 */
using System;

namespace Qualetec.Plugins.Accounting
{
    public class ExportImportAction
    {
        public Guid Id { get; set; }

        public string Action { get; set; }

        public String Description { get; set; }

        public ActionState State { get; set; }
    }
}
