/*
 * Three picker modes: date only, date with time, or time only.
 */
namespace DevexpressGenericDialogs.Model
{
    public enum DatePickerType { Date, DateTime, Time }
}
