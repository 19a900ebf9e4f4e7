public enum FormModal
{
    Normal,
    Dialog,
    UnDock
}

public enum FormMode
{
    General,
    Add,
    Edit,
    Delete,
    View,
    Search,
    Select
}

public enum FormType
{
    General,
    Mode,
    Search,
    Select
}

public delegate void MessageHandler(Qualetec.Windows.Manager.Message message);

public enum NotifyType
{
    None,
    Save,
    SaveAndNew,
    Delete
}

public delegate void SaveEventHandler(object sender, Qualetec.Windows.Args.SaveEventArgs e);

public enum SavingType
{
    None,
    SaveAndRemainOpen,
    SaveAndNew,
    SaveAndClose
}
