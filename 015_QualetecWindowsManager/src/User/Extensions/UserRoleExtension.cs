/*
 * Registers a Security tab page on the tabUser tab of the form keyed UserManager, showing
 * RoleControl after the General page. The tab carries a condition that accepts Edit mode contexts.
 * The page is therefore tied to editing an existing user. The plugin's name comes from the base
 * constructor argument.
 */
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Common.Plugins;
using Qualetec.Windows.Common.Plugins.Conditions;
using Qualetec.Windows.Plugins.Conditions;
using Qualetec.Windows.Presentation.Role.Controls;

namespace Qualetec.Windows.Manager.User.Extensions
{
    public class UserRoleExtension : Plugin
    {

        public UserRoleExtension()
            : base("UserRoleExtension")
        {

        }

        public override void PluginInitialize()
        {
            var context = new PluginConditionContext(PluginConditionContext.ContextCheckType.AcceptableContexts, FormMode.Edit);

            var tab = new PluginTab("UserManager", true, "tabUser");
            var tabItem = new PluginTabPage(typeof(RoleControl), "Security", "tabSecurity", insertAfterTabPageText: "General");
            tab.TabItems.Add(tabItem);
            tab.Conditions.Add(context);
            Tabs.Add(tab);

        }
    }
}
