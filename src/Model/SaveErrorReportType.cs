/*
 * Error report options, from no visible report to saving the exception with additional data.
 */
namespace DevexpressGenericDialogs.Model
{
    public enum SaveErrorReportType { NoErrorReportVisible, DelegateErrorReportButton, SaveExceptionAsErrorReport, SaveExceptionAndAdditionalData}
}
