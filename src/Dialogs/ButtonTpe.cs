/*
 * Names three dialog button kinds: Default, Enter and Cancel.
 */
namespace DevexpressGenericDialogs.Dialogs
{
    public enum ButtonTpe
    {
        Default, Enter, Cancel
    }
}
