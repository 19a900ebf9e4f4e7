/*
 * Serves as the default label for an accounting package. It reports a LabelCount of 0, lists
 * AccountingPackage and AccountingPackageSetting as its labels, gives every label an empty
 * description and throws on CreateLabel. A package that needs setting controls supplies a subclass
 * that overrides these members.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Qualetec.Plugins.Accounting.Contracts;

namespace Qualetec.Plugins.Accounting
{
    public class AccountingLabel
    {
        public virtual int LabelCount { get { return 0; } }

        public virtual ReadOnlyCollection<AccountingEnum.LabelType> GetAccountingLabels()
        {
            return new ReadOnlyCollection<AccountingEnum.LabelType>(
                new List<AccountingEnum.LabelType>
                    {
                        AccountingEnum.LabelType.AccountingPackage,
                        AccountingEnum.LabelType.AccountingPackageSetting
                    });
        }

        public virtual string GetAccountingLabelDescription(AccountingEnum.LabelType label)
        {
            return "";
        }

        /// <summary>
        /// AccountingPreferenceController calls this for AccountingPackageSetting whenever a
        /// package's Label is non-null, so a label subclass has to override it or that call throws
        /// NotImplementedException.
        /// </summary>
        public virtual IAccountingSettingControl CreateLabel(AccountingEnum.LabelType label)
        {
            throw new NotImplementedException();
        }
    }
}
