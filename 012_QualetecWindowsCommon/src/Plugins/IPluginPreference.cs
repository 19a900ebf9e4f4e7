#region Using Directives

using System;
using DorlaBexModel = Qualetec.DorlaBex.Model;
using Qualetec.Windows.Interfaces;
using static Qualetec.Windows.Common.Help.HelpFile;

#endregion

namespace Qualetec.Windows.Common.Plugins
{
    /// <summary>
    /// Defines the plugin preference contract for the DM application
    /// </summary>
    public interface IPluginPreference
    {
        #region Properties

        /// <summary>
        /// Get the preference type
        /// </summary>
        int PreferenceType { get; }

        /// <summary>
        /// Get the Type of the control
        /// </summary>
        Type PreferenceCreator { get; }

        #endregion
    }


    public interface IPreferenceCreator
    {
        IPreferenceSettingControl Control { get; set; }
        IPreferenceSettingControl Create(DorlaBexModel.IPreference e);
    }

    /// <summary>
    /// Defines the Preference Setting control interface
    /// </summary>
    public interface IPreferenceSettingControl : IControlDataBinding
    {
        #region Properties

        /// <summary>
        /// Get/Set the name of the control as it will show up on the tab
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Get/Set the title of the control
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Get/Set the PreferenceType
        /// </summary>
        int PreferenceType { get; set; }

        /// <summary>
        /// Get/Set whether the control is dirty or not
        /// </summary>
        bool IsDirty { get; set; }

        /// <summary>
        /// Gets/Sets the preference.
        /// </summary>
        DorlaBexModel.IPreference Preference { get; set; }
        #endregion

        #region Interface Methods

        /// <summary>
        /// setup the control
        /// </summary>
        void Setup();

        /// <summary>
        /// Get all of the values for this control
        /// </summary>
        /// <returns></returns>
        DorlaBexModel.IPreferenceValue[] GetValues();

        /// <summary>
        /// Validates the control before saving
        /// </summary>
        bool IsValid();

        HelpFileIndex GetHelpIndex();
        #endregion
    }
}
