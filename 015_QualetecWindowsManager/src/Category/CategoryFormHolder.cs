/*
 * Category form holder that only hands a fixed GUID to the FormHolder base constructor.
 */
using System;
using Qualetec.Windows.Common.Manager;

namespace Qualetec.Windows.Manager.Category
{
    public class CategoryFormHolder : FormHolder
    {

        public CategoryFormHolder()
            : base(new Guid( "7739ABF9-B7FB-47C6-A86F-E34F3C400BA4")){

        }
    }
}
