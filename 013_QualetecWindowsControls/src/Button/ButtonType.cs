namespace Qualetec.Windows.Controls.Button
{
    /// <summary>
    /// Which command a button click stands for. Callers name some commands several ways; those
    /// names are aliases of the same command.
    /// </summary>
    public enum ButtonType
    {
        None = 0,
        Add,
        AddNew = Add,
        AddButtonClick = Add,
        AddEmployee = Add,
        Edit,
        EditButtonClick = Edit,
        EditEmployee = Edit,
        Delete,
        DeleteButtonClick = Delete,
        DeleteEmployee = Delete,
        Select,
        Choose = Select,
        ChooseEmployee = Select,
        Accept = Select,
        PRIMARY_BUTTON_CLICKED = Select,
        BACK_BUTTON_CLICKED = Select,
        View,
        Close,
        Cancel,
        OK,
        Print
    }

    public delegate void ButtonClickEventHandler(object sender, ButtonType buttonType, System.EventArgs e);
}
