/*
 * Describes one dialog button: its label, hint, click action and return value. The non-generic
 * class fixes the return value's type to FormDialogResult.
 */
using System;

namespace DevexpressGenericDialogs.Model
{
    public class ButtonDefinition : ButtonDefinition<FormDialogResult>
    {
        
    }

    public class ButtonDefinition<T>
    {
        public string Text { get; set; }
        public string Hint { get; set; }

        public Action Action { get; set; }
        public T ReturnValue { get; set; }
        public bool CloseOnClick { get; set; } = true;
        public bool? DialogResult { get; set; }
    }
}
