/*
 * A dialog form element that shows read-only text in one TextBlock created by the constructor.
 * Every read of FrameworkElement copies Text, the wrapping flag, the set parts of Font and
 * ElementHeight onto that same TextBlock and returns it, so property changes take effect at the
 * next read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevexpressGenericDialogs.Interface;

namespace DevexpressGenericDialogs.Model;

public class TextFormElement : IDialogFormElement
{
    public string ElementDescription { get; set; }

    public int? ElementHeight { get; set; }

    public string ElementHint { get; set; }

    public Guid ElementId { get; private set; }

    public string ElementName { get; set; }

    public int? ElementWidth { get; set; }

    private FrameworkElement _frameworkElement;

    public GenericDialogFont Font { get; set; }

    public FrameworkElement FrameworkElement
    {
        get
        {
            TextBlock.Text = Text;
            TextBlock.TextWrapping = TextWraping ? TextWrapping.Wrap : TextWrapping.NoWrap;
            // Only the font parts that are set are copied. Unset parts keep whatever the TextBlock
            // already had, including values from an earlier read.
            if (Font != null)
            {
                if (Font.FontFamily != null)
                {
                    TextBlock.FontFamily = Font.FontFamily;
                }
                if (Font.FontSize != null)
                {
                    TextBlock.FontSize = Font.FontSize.Value;
                }
                if (Font.FontStretch != null)
                {
                    TextBlock.FontStretch = Font.FontStretch.Value;
                }
                if (Font.FontStyle != null)
                {
                    TextBlock.FontStyle = Font.FontStyle.Value;
                }
                if (Font.FontWeight != null)
                {
                    TextBlock.FontWeight = Font.FontWeight.Value;
                }
            }
            if (ElementHeight != null)
            {
                TextBlock.Height = ElementHeight.Value;
            }
            // The same instance is returned on every read, so it can sit in only one visual parent
            // at a time.
            _frameworkElement = TextBlock;
            return _frameworkElement;
        }
    }

    public bool IsFlowBreak { get; set; }

    public string Text { get; set; }

    public TextBlock TextBlock { get; private set; }

    public bool TextWraping { get; set; }

    public TextFormElement()
    {
        TextBlock = new TextBlock();
    }

    public void Focus()
    {
        TextBlock?.Focus();
    }
}
