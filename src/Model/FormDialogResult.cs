namespace DevexpressGenericDialogs.Model
{
    /// <summary>
    /// Value returned from a form dialog by the button that closed it.
    /// </summary>
    public enum FormDialogResult
    {
        Apply,
        Discard,
        Cancel
    }
}
