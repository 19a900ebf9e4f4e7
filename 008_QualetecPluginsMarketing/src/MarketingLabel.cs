/*
 * Default label provider for a marketing plugin. Subclasses override its virtual members; without
 * overrides it reports zero labels, lists two label types, gives empty descriptions and cannot
 * create controls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Timers;
using Qualetec.Plugins.Marketing.Contracts;


namespace Qualetec.Plugins.Marketing
{
    public class MarketingLabel
    {
        public virtual int LabelCount { get { return 0; } }

        /// <summary>
        /// MarketingPackageSetup is left out of the default list, and a new read-only wrapper is
        /// built on every call.
        /// </summary>
        public virtual ReadOnlyCollection<MarketingEnum.LabelType> GetMarketingLabels()
        {
            return new ReadOnlyCollection<MarketingEnum.LabelType>(
                new List<MarketingEnum.LabelType>
                    {
                        MarketingEnum.LabelType.MarketingPackage,
                        MarketingEnum.LabelType.MarketingPackageSetting
                    });
        }

        public virtual string GetAccountingLabelDescription(MarketingEnum.LabelType label)
        {
            return "";
        }

        /// <summary>
        /// Throws NotImplementedException unless a subclass overrides it.
        /// </summary>
        public virtual IMarketingSettingControl CreateLabel(MarketingEnum.LabelType label)
        {
            throw new NotImplementedException();
        }
    }
}
