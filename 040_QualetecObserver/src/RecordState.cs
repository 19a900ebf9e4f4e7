namespace Qualetec.Observer
{
    /// <summary>
    /// What happened to the records of a RecordChangedEventArgs. The callers name the same states
    /// several ways, so the other names are aliases of Added, Modified and Deleted; Saved (a record
    /// written back after its form committed) stays its own state.
    /// </summary>
    public enum RecordState
    {
        Added = 0,
        Add = Added,
        ADD = Added,
        AddNew = Added,
        New = Added,
        Insert = Added,
        Inserted = Added,

        Modified = 1,
        Modify = Modified,
        MODIFY = Modified,
        Update = Modified,
        Updated = Modified,
        Edit = Modified,
        EditData = Modified,
        Change = Modified,
        Rejected = Modified,

        Deleted = 2,
        Delete = Deleted,
        DELETE = Deleted,
        Remove = Deleted,
        Removed = Deleted,

        Saved = 3,
        ModeCommited = Saved
    }
}
