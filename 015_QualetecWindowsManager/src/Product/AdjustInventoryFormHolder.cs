/*
 * Only passes a fixed GUID to the base form holder; no form name is set and nothing is overridden.
 */
using System;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.Product
{
    internal class AdjustInventoryFormHolder : FormHolder
    {
        public AdjustInventoryFormHolder()
            : base(Guid.Parse("F9E2156A-63FC-4350-9A43-590988982811"))
        {
        }
    }
}
