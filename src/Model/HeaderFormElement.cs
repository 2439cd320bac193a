/*
 * A form element that shows bold header text and takes no input. Each read of FrameworkElement
 * builds a new WPF Label from Header, with margins of 5 on the left and right. So every read
 * returns a fresh control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevexpressGenericDialogs.Interface;

namespace DevexpressGenericDialogs.Model
{
    public class HeaderFormElement : IDialogFormElement
    {
        /// <summary>
        /// This has no setter and is never assigned here.
        /// </summary>
        public Guid ElementId { get; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementHint { get; set; }
        public int? ElementWidth { get; set; }
        public bool IsFlowBreak { get; set; }

        public string Header { get; set; }

        public FrameworkElement FrameworkElement
        {
            get
            {
                Label header = new Label();
                header.Content = this.Header;
                header.FontWeight = FontWeights.Bold;
                header.Margin = new Thickness(5, 0, 5, 0);

                return header;
            }
        }

        /// <summary>
        /// Focus does nothing, because the label has no input to focus.
        /// </summary>
        public void Focus()
        {
           
        }
    }
}
