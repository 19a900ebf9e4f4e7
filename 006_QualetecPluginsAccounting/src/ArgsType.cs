namespace Qualetec.Plugins.Accounting
{
    /// <summary>
    /// Preference type the accounting settings are stored under; equals TordeMex.PreferenceType.Accounting.
    /// </summary>
    public enum ArgsType
    {
        Accounting = 9
    }
}
