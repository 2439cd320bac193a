using System;
using System.Windows;

namespace DevexpressGenericDialogs.Interface
{
    #region IDialogElement
    /// <summary>
    /// IDialogElement
    /// </summary>
    public interface IDialogFormElement
    {
        /// <summary>
        /// Id
        /// </summary>
        Guid ElementId { get; }
        /// <summary>
        /// ElementName
        /// </summary>
        string ElementName { get; set; }
        /// <summary>
        /// Description
        /// </summary>
        string ElementDescription { get; set; }
        /// <summary>
        /// Hint
        /// </summary>
        string ElementHint { get; set; }
        /// <summary>
        /// Width
        /// </summary>
        int? ElementWidth { get; set; }
        /// <summary>
        /// is in this element a force linebreak inside a row element
        /// </summary>
        bool IsFlowBreak { get; set; }
        /// <summary>
        /// FrameworkElement
        /// </summary>
        FrameworkElement FrameworkElement { get; }

        /// <summary>
        /// Focus
        /// </summary>
        void Focus();
    }
    #endregion IDialogElement
}
