/*
 * Wraps a DevExpress TextEdit as a single-line or multi-line text form element. Reading
 * FrameworkElement copies Text into the editor, lets Enter add new lines when Multiline is set,
 * and applies an optional height. The handler added in the constructor writes each edit back to
 * Text.
 */
using System;
using System.Windows;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Editors;

namespace DevexpressGenericDialogs.Model
{
    public class TextBoxFormElement : IDialogFormElement
    {
        private FrameworkElement _frameworkElement;
        /// <summary>
        /// Its private setter is never called here, so the value is never assigned.
        /// </summary>
        public Guid ElementId { get; private set; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementHint { get; set; }
        public int? ElementWidth { get; set; }

        public FrameworkElement FrameworkElement
        {
            get
            {
                TextEdit.Text = Text;
                TextEdit.AcceptsReturn = Multiline;
                // Multi-line text starts at the top of the box; single-line text keeps the
                // editor's own vertical alignment.
                if (Multiline)
                    TextEdit.VerticalContentAlignment = VerticalAlignment.Top;

                // Only height is applied here; ElementWidth is not read by this element.
                if (ElementHeight.HasValue)
                    TextEdit.Height = ElementHeight.Value;

                _frameworkElement = TextEdit;
                return _frameworkElement;
            }
        }

        public bool IsFlowBreak { get; set; } = false;
        public int? ElementHeight { get; set; }
        public bool Multiline { get; set; } = false;
        public string Text { get; set; }

        public TextEdit TextEdit { get; private set; }
        public TextBoxFormElement()
        {
            TextEdit = new TextEdit();
            // ToString turns a non-string value into text, and a null new value gives null Text.
            TextEdit.EditValueChanged += (sender, args) => { Text = args.NewValue?.ToString(); };
        }

        public void Focus()
        {
            TextEdit?.Focus();
        }
    }
}
