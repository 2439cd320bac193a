namespace DevexpressGenericDialogs.Model
{
    /// <summary>
    /// None is the default value, before any button is chosen.
    /// </summary>
    public enum FormDialogResult { None, Yes, No, Ok, Cancel }
}
