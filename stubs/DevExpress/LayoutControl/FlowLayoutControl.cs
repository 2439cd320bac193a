// Stand-in for DevExpress WPF 20.2 (DevExpress.Xpf.LayoutControl): the flow layout the form dialog
// lays its elements out in.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.LayoutControl
{
    /// <summary>
    /// Lays its items top to bottom in a column, starting a new column where the next one would pass
    /// the bottom edge and at an item whose IsFlowBreak is set (on the item's template root), as
    /// DevExpress's does by default (Orientation Vertical, BreakFlowToFit).
    /// </summary>
    public class FlowLayoutControl : ItemsControl
    {
        public static readonly DependencyProperty IsFlowBreakProperty = DependencyProperty.RegisterAttached(
            "IsFlowBreak", typeof(bool), typeof(FlowLayoutControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public FlowLayoutControl()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(FlowPanel)));
        }

        public static bool GetIsFlowBreak(DependencyObject element) => (bool)element.GetValue(IsFlowBreakProperty);

        public static void SetIsFlowBreak(DependencyObject element, bool value) => element.SetValue(IsFlowBreakProperty, value);
    }

    internal class FlowPanel : Panel
    {
        protected override Size MeasureOverride(Size availableSize) => Flow(availableSize, false);

        protected override Size ArrangeOverride(Size finalSize)
        {
            Flow(finalSize, true);
            return finalSize;
        }

        /// <summary>
        /// Places the children column by column and returns the size they take.
        /// </summary>
        private Size Flow(Size space, bool arrange)
        {
            double x = 0, y = 0, columnWidth = 0, height = 0;
            foreach (UIElement child in InternalChildren)
            {
                if (!arrange)
                {
                    child.Measure(new Size(double.PositiveInfinity, space.Height));
                }
                Size size = child.DesiredSize;
                if (y > 0 && (IsFlowBreak(child) || y + size.Height > space.Height))
                {
                    x += columnWidth;
                    y = columnWidth = 0;
                }
                if (arrange)
                {
                    child.Arrange(new Rect(new Point(x, y), size));
                }
                y += size.Height;
                columnWidth = Math.Max(columnWidth, size.Width);
                height = Math.Max(height, y);
            }
            return new Size(x + columnWidth, height);
        }

        private static bool IsFlowBreak(UIElement child)
        {
            // An item's container holds its template's root, which carries the flag.
            return FlowLayoutControl.GetIsFlowBreak(child)
                   || (VisualTreeHelper.GetChildrenCount(child) > 0 && FlowLayoutControl.GetIsFlowBreak(VisualTreeHelper.GetChild(child, 0)));
        }
    }
}
