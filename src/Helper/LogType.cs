/*
 * Five log categories, numbered implicitly from zero, starting with Error.
 */
namespace DevexpressGenericDialogs.Helper
{
    public enum LogType
    {
        Error, Success,Neutral,Debug,Warning
    }
}
