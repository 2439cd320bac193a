/*
 * Standard dialog button captions with explicit consecutive values from 800 (Ok) to 810
 * (Continue).
 */
namespace DevexpressGenericDialogs.Helper
{
    public enum LocalizedCaption
    {
        Ok = 800,
        Cancel = 801,
        Abort = 802,
        Retry = 803,
        Ignore = 804,
        Yes = 805,
        No = 806,
        Close = 807,
        Help = 808,
        TryAgain = 809,
        Continue = 810
    }
}
