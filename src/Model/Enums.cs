/*
 * Declares a four-value enumeration nested in a static class, with no other logic.
 */
namespace DevexpressGenericDialogs.Model
{
    public static class Enums
    {
        public enum SaveErrorReportType
        {
            /// <summary>
            /// As the first member, this has value zero and is the enum's default.
            /// </summary>
            NoErrorReportVisible,
            DelegateErrorReportButton,
            SaveExceptionAsErrorReport,
            SaveExceptionAndAdditionalData
        }
    }
}
