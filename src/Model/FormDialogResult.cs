namespace DevexpressGenericDialogs.Model
{
    /// <summary>
    /// Value returned from a form dialog by the button that closed it. None is the default value,
    /// before any button is chosen.
    /// </summary>
    public enum FormDialogResult
    {
        None,
        Apply,
        Discard,
        Cancel,
        Yes,
        No,
        Ok
    }
}
