/*
 * A role privilege editor keyed by RoleId that raises include and exclude events and exposes a
 * read-only IsDirty flag. Its CreateSource methods return async binding lists for the excluded and
 * included sides, and its Get methods return each side as an array.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Controls;

namespace Qualetec.Windows.View.Privilege {
  public interface IPrivilegeControl {
    event EventHandler IncludePrivilege;
    event EventHandler ExcludePrivilege;

    Guid RoleId { get; set; }
    bool IsDirty { get; }

    bool AllowEditPrivilege { set; }

    AsyncBindingList<Qualetec.DorlaBex.Service.Common.DTO.Privilege> CreateSourceExcluded();
    AsyncBindingList<Qualetec.DorlaBex.Service.Common.DTO.Privilege> CreateSourceIncluded();
    Qualetec.DorlaBex.Service.Common.DTO.Privilege[] GetExcludedPrivileges();
    Qualetec.DorlaBex.Service.Common.DTO.Privilege[] GetIncludedPrivileges();
  }
}
