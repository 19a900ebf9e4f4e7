namespace Qualetec.DorlaBex.FenviRen
{
    /// <summary>
    /// Kinds of session as held in ApplicationSession.SessionType: front-desk sessions are the desktop
    /// client's; any other session is a background application's.
    /// </summary>
    internal static class ApplicationSessionType
    {
        public const int FrontDesk = (int)TordeMex.SessionType.Desktop;
    }
}
