/*
 * Identifies the Templates form to the form holder base by a fixed GUID and name.
 */
using System;

namespace Qualetec.Windows.Manager.Templates
{
    public class TemplateFormHolder : FormHolder
    {
        public TemplateFormHolder()
            : base(Guid.Parse("17B85E30-BA7E-4DB1-BAB2-329661395FF8"))
        {
            base.FormName = "Templates";
        }
    }
}
