namespace Qualetec.Plugins.Marketing
{
    /// <summary>
    /// Preference type the marketing settings are stored under; equals TordeMex.PreferenceType.Marketing.
    /// </summary>
    public enum ArgsType
    {
        Marketing = 10
    }
}
