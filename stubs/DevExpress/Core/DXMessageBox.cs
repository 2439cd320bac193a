// Stand-in for DevExpress WPF 20.2 (DevExpress.Xpf.Core and DevExpress.Utils.Localization): the
// message box and the localizer its button captions come from.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using DevExpress.Utils.Localization;

namespace DevExpress.Utils.Localization
{
    /// <summary>
    /// A table of captions by id. Active is the table in use; until one is set it gives each id's
    /// name. The table is filled on the first look-up, after the derived constructor has run.
    /// </summary>
    public class XtraLocalizer<T> where T : struct, Enum
    {
        private static XtraLocalizer<T> active;
        private Dictionary<T, string> table;

        public static XtraLocalizer<T> Active
        {
            get => active ??= new XtraLocalizer<T>();
            set => active = value;
        }

        public string GetLocalizedString(T id)
        {
            if (table == null)
            {
                table = new Dictionary<T, string>();
                PopulateStringTable();
            }
            return table.TryGetValue(id, out string text) ? text : id.ToString();
        }

        protected virtual void PopulateStringTable()
        {
        }

        protected void AddString(T id, string text)
        {
            table[id] = text;
        }
    }
}

namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// One id per message box button, named as MessageBoxResult names the button.
    /// </summary>
    public enum DXMessageBoxStringId { Ok, Cancel, Yes, No }

    public class DXMessageBoxLocalizer : XtraLocalizer<DXMessageBoxStringId>
    {
        protected override void PopulateStringTable()
        {
            AddString(DXMessageBoxStringId.Ok, "OK");
            AddString(DXMessageBoxStringId.Cancel, "Cancel");
            AddString(DXMessageBoxStringId.Yes, "Yes");
            AddString(DXMessageBoxStringId.No, "No");
        }

        internal static string Caption(MessageBoxResult button)
        {
            return Active.GetLocalizedString(Enum.Parse<DXMessageBoxStringId>(button.ToString(), true));
        }
    }

    public static class DXMessageBox
    {
        /// <summary>
        /// Shows a modal box with the text, the icon and the buttons, captioned by the active
        /// localizer, and returns the button clicked.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            string iconName = icon switch
            {
                MessageBoxImage.Hand => "Error",
                MessageBoxImage.Question => "Question",
                MessageBoxImage.Exclamation => "Warning",
                MessageBoxImage.Asterisk => "Information",
                _ => null
            };
            DockPanel content = new() { Margin = new Thickness(10) };
            if (iconName != null)
            {
                Uri source = new($"pack://application:,,,/DevExpress.Xpf.Core.v20.2;component/Core/Window/Icons/{iconName}_48x48.png");
                content.Children.Add(new Image { Source = new BitmapImage(source), Width = 48, Height = 48, Margin = new Thickness(0, 0, 10, 0) });
            }
            content.Children.Add(new TextBlock { Text = messageBoxText, TextWrapping = TextWrapping.Wrap, MaxWidth = 500, VerticalAlignment = VerticalAlignment.Center });
            DXDialog dialog = new(caption, DialogButtons.Ok)
            {
                Content = content,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            return dialog.ShowDialog(button);
        }
    }
}
