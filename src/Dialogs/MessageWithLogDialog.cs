/*
 * Builds a DevExpress dialog with an OK button that shows a message, an optional icon, a
 * scrollable read-only log and optional extra buttons. The log arrives either as text or as a list
 * of log entries, which ConvertLogEntries turns into text before the main constructor runs. A log
 * line can carry a colour marker, which is removed from the text and used to colour that line. The
 * finished layout is placed in Dialog, which the caller opens.
 */
using DevexpressGenericDialogs.Helper;
using DevexpressGenericDialogs.Model;
using DevExpress.Xpf.Core;
using EasDataTransfer.DTO.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DevexpressGenericDialogs.Dialogs
{
    public class MessageWithLogDialog
    {
        public DXDialog Dialog { get; set; }

        /// <summary>
        /// Converts the entries to one log string and hands it to the string constructor.
        /// </summary>
        public MessageWithLogDialog(string title, string message, List<EasDataTransfer.DTO.Common.LogEntry> log, System.Drawing.Icon image = null, Window owner = null, params LogDialogButton[] saveLogButtons) : this(title, message, log.ConvertLogEntries(), image, owner, saveLogButtons)
        { }
        public MessageWithLogDialog(string title, string message, string log, System.Drawing.Icon image = null, Window owner = null, params LogDialogButton[] saveLogButtons)
        {
            Dialog = new DXDialog(title, DialogButtons.Ok)
            {
                Height = 400,
                Width = 500,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ShowIcon = false
            };

            if (owner != null) Dialog.Owner = owner;

            // Two columns, one sized to the icon and one taking the rest, and two rows, one sized
            // to the message and one taking the rest for the log.
            Grid mainGrid = new Grid();
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            // A third, content-sized row is added only when there are buttons, so without buttons
            // the log reaches the bottom of the dialog.
            if (saveLogButtons != null && saveLogButtons.Any())
            {
                mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            if (image != null)
            {
                // The Win32 icon handle is turned into a WPF bitmap and shown at 32 by 32 in the
                // top-left cell; without an icon that cell stays empty and the Auto column shrinks
                // to zero width.
                var addImage = new Image
                {
                    Source = Imaging.CreateBitmapSourceFromHIcon(
                        image.Handle,
                        Int32Rect.Empty,
                        BitmapSizeOptions.FromEmptyOptions()),
                    Height = 32,
                    Width = 32,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(5, 5, 5, 5)
                };
                Grid.SetRow(addImage, 0);
                Grid.SetColumn(addImage, 0);
                mainGrid.Children.Add(addImage);
            }

            // MinHeight keeps the message row at least 60 units tall, even for a one-word message.
            var addLabel = new Label
            {
                Content = message,
                Margin = new Thickness(5, 5, 5, 5),
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Center,
                MinHeight = 60
            };
            Grid.SetRow(addLabel, 0);
            Grid.SetColumn(addLabel, 1);
            mainGrid.Children.Add(addLabel);

            RichTextBox rtb = new RichTextBox();
            rtb.Margin = new Thickness(5, 5, 5, 5);
            rtb.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            rtb.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            rtb.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            rtb.VerticalContentAlignment = VerticalAlignment.Stretch;
            rtb.IsReadOnly = true;

            // Keyed by the Paragraph type, this implicit style cuts the default paragraph margin
            // to 2 so that log lines sit close together.
            Style noSpaceStyle = new Style(typeof(Paragraph));
            noSpaceStyle.Setters.Add(new Setter(Block.MarginProperty, new Thickness(2)));
            rtb.Resources.Add(typeof(Paragraph), noSpaceStyle);

            // StringReader throws ArgumentNullException when the log is null.
            using (var reader = new StringReader(log))
            {
                string line;
                // Each line is appended at the current end of the document, followed by a newline;
                // lines without a marker keep the default colour.
                while ((line = reader.ReadLine()) != null)
                {
                    // Markers are checked in the order red, green, gray, orange, and the first one
                    // found wins. Only that marker is stripped, so a line holding both
                    // <TextColourRed> and <TextColourGreen> turns red and still shows the green
                    // marker text.
                    if (line.Contains("<TextColourRed>"))
                        new TextRange(rtb.Document.ContentEnd, rtb.Document.ContentEnd)
                        {
                            Text = line.Replace("<TextColourRed>", "") + Environment.NewLine
                        }.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.Red);
                    else if(line.Contains("<TextColourGreen>"))
                        new TextRange(rtb.Document.ContentEnd, rtb.Document.ContentEnd)
                        {
                            Text = line.Replace("<TextColourGreen>", "") + Environment.NewLine
                        }.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.Green);
                    else if(line.Contains("<TextColourGray>"))
                        new TextRange(rtb.Document.ContentEnd, rtb.Document.ContentEnd)
                        {
                            Text = line.Replace("<TextColourGray>", "") + Environment.NewLine
                        }.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.Gray);
                    else if(line.Contains("<TextColourOrange>"))
                        new TextRange(rtb.Document.ContentEnd, rtb.Document.ContentEnd)
                        {
                            Text = line.Replace("<TextColourOrange>", "") + Environment.NewLine
                        }.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.Orange);
                    else
                        new TextRange(rtb.Document.ContentEnd, rtb.Document.ContentEnd).Text = line + Environment.NewLine;
                }
            }

            // The log sits in the star-sized row and spans both columns, below the icon and the
            // message.
            Grid.SetRow(rtb, 1);
            Grid.SetColumn(rtb, 0);
            Grid.SetColumnSpan(rtb, 2);
            mainGrid.Children.Add(rtb);

            if (saveLogButtons != null && saveLogButtons.Any())
            {
                // The buttons stand side by side in one panel in the third row, docked to the left
                // or the right edge by their alignment, so buttons with the same alignment line up
                // next to each other.
                var buttonPanel = new DockPanel { LastChildFill = false };
                Grid.SetRow(buttonPanel, 2);
                Grid.SetColumn(buttonPanel, 0);
                Grid.SetColumnSpan(buttonPanel, 2);
                mainGrid.Children.Add(buttonPanel);
                // Each foreach iteration has its own button variable, so each Click handler calls
                // the OnClick of its own button.
                foreach (var button in saveLogButtons)
                {
                    // Buttons that are not visible are collapsed and take no space; the bottom
                    // margin of 10 keeps the buttons off the dialog edge.
                    var addButton = new Button
                    {
                        Content = button.ButtonText,
                        HorizontalAlignment = button.RightAllign ? HorizontalAlignment.Right : HorizontalAlignment.Left,
                        Visibility = button.Visible ? Visibility.Visible : Visibility.Collapsed,
                        Margin = new Thickness(5, 0, 5, 10)
                    };
                    // Without a given width or height, the button sizes to its content.
                    if (button.Width.HasValue) addButton.Width = button.Width.Value;
                    if (button.Height.HasValue) addButton.Height = button.Height.Value;
                    // A null OnClick makes the click do nothing.
                    addButton.Click += (sender, args) => button.OnClick?.Invoke();
                    DockPanel.SetDock(addButton, button.RightAllign ? Dock.Right : Dock.Left);
                    buttonPanel.Children.Add(addButton);
                }
            }

            // The grid becomes the dialog's whole content only after every child has been added.
            Dialog.Content = mainGrid;
        }
    }
}
