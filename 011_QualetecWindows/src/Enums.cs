public enum FormModal
{
    Normal,
    Dialog,
    UnDock,
    // other names callers use for the same display
    Modeless = Normal,
    Show = Normal,
    Open = Normal,
    No = Normal,
    Modal = Dialog,
    FormDialog = Dialog,
    True = Dialog,
    Primary = Dialog,
    Independent = UnDock
}

public enum FormMode
{
    General,
    Add,
    Edit,
    Delete,
    View,
    Search,
    Select,
    // an edit form whose record may no longer be changed in full (paid, void or exported)
    LimitedForm,
    // other names callers use for the same mode
    New = Add,
    CreateMode = Add,
    Insert = Add,
    EditMode = Edit,
    ReadOnly = View
}

public enum FormType
{
    General,
    Mode,
    Search,
    Select,
    // a mode form opened from another screen's record rather than from its own list
    TunnelForm
}

public delegate void MessageHandler(Qualetec.Windows.Manager.Message message);

public enum NotifyType
{
    None,
    Save,
    SaveAndNew,
    Delete,
    // a save the presenter starts itself before another action; the caller handles what follows
    Silent,
    Auto = Silent,
    AutoSave = Silent,
    Edit = Silent,
    Form = Silent,
    System = Silent,
    ToStatus = Silent
}

public delegate void SaveEventHandler(object sender, Qualetec.Windows.Args.SaveEventArgs e);

public enum SavingType
{
    None,
    SaveAndRemainOpen,
    SaveAndNew,
    SaveAndClose,
    // other names callers use for the same outcome
    Save = SaveAndRemainOpen,
    Normal = SaveAndRemainOpen,
    Database = SaveAndRemainOpen,
    New = SaveAndNew,
    Close = SaveAndClose,
    CloseTalk = SaveAndClose,
    Auto = SaveAndClose,
    Automatic = SaveAndClose,
    ChildOnly = SaveAndClose,
    CustomEvent = SaveAndClose,
    Detail = SaveAndClose,
    ForwardOnly = SaveAndClose,
    HeaderText = SaveAndClose,
    Lazy = SaveAndClose,
    Local = SaveAndClose,
    Manual = SaveAndClose,
    Master = SaveAndClose,
    ParentOnly = SaveAndClose,
    Persist = SaveAndClose,
    RestoreChanges = SaveAndClose,
    System = SaveAndClose,
    Text = SaveAndClose
}
