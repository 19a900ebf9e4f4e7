namespace Qualetec.Windows.Common.CommandInfos
{
    /// <summary>
    /// An e-mail's addressees, chosen from the contacts.
    /// </summary>
    public class EmailContactCommandInfo : EmailCommandInfo
    {
    }
}
