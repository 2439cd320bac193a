/*
 * Wraps a DevExpress DateEdit that picks a date, a date and time, or a time, as chosen by
 * DatePickerType at construction. Reading FrameworkElement sets the layout, the current value from
 * DateTime, and a standard .NET format mask for that type. It also subscribes a handler that
 * writes edits back to DateTime.
 */
using System;
using System.Windows;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;

namespace DevexpressGenericDialogs.Model
{
    public class DatepickerFormElement : IDialogFormElement
    {
        private FrameworkElement _frameworkElement;
        public DatePickerType DatePickerType { get; set; }
        public Guid ElementId { get; set; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementHint { get; set; }
        public int? ElementWidth { get; set; }

        public FrameworkElement FrameworkElement
        {
            get
            {
                DateEdit.MaskUseAsDisplayFormat = true;
                DateEdit.HorizontalAlignment = HorizontalAlignment.Stretch;
                DateEdit.VerticalAlignment = VerticalAlignment.Center;
                DateEdit.VerticalContentAlignment = VerticalAlignment.Center;
                // Calendar style is set first, and the Time case below replaces it with a picker
                // style. Setting the style after the switch would undo that.
                DateEdit.StyleSettings = new DateEditCalendarStyleSettings();
                if (ElementWidth.HasValue)
                    DateEdit.Width = ElementWidth.Value;

                // This runs before the handler below is added, so on the first read it does not
                // write back into DateTime.
                DateEdit.EditValue = DateTime;

                // The masks are standard .NET date format strings: d is a short date, g a short
                // date and time, T a long time. A DatePickerType value not listed keeps the
                // editor's existing mask.
                switch (DatePickerType)
                {
                    case DatePickerType.Date:
                        DateEdit.Mask = "d";
                        break;
                    case DatePickerType.DateTime:
                        DateEdit.Mask = "g";
                        break;
                    case DatePickerType.Time:
                        DateEdit.Mask = "T";
                        DateEdit.StyleSettings = new DateEditPickerStyleSettings();
                        break;
                }

                // The handler is added in the getter, so each read of FrameworkElement adds one
                // more. The as-cast gives null when the new value is not a DateTime.
                DateEdit.EditValueChanged += (sender, args) => { DateTime = args.NewValue as DateTime?; };
                _frameworkElement = DateEdit;
                return _frameworkElement;
            }
        }

        public void Focus()
        {
            DateEdit?.Focus();
        }

        public bool IsFlowBreak { get; set; } = false;
        public DateTime? DateTime { get; set; }
        public DateEdit DateEdit { get; private set; }

        public DatepickerFormElement(DatePickerType datePickerType)
        {
            DatePickerType = datePickerType;
            DateEdit = new DateEdit();
        }
    }
}
