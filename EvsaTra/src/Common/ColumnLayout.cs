/*
 * Arranges the child views in a grid of equal-width columns, filled left to right and then row by
 * row, with every cell given the height of the first child. OnMeasure computes the row count and
 * stores that height in childHeight, and LayoutChildren reuses the stored value, so a measure pass
 * must come before layout. Spacing is added on the outer edges as well as between cells. Changing
 * any of the three bindable properties invalidates the layout.
 */
using System;
using Xamarin.Forms;

namespace EvsaTra.Common
{
    public class ColumnLayout : Layout<View>
    {
        /// <summary>
        /// The validator rejects zero or negative values, which keeps the divisions by Columns in
        /// OnMeasure and LayoutChildren defined.
        /// </summary>
        public static readonly BindableProperty ColumnsProperty =
            BindableProperty.Create("Columns", typeof(int), typeof(ColumnLayout), 2, BindingMode.TwoWay,
                validateValue: (bindable, value) => (int) value > 0,
                propertyChanged: (bindable, oldvalue, newvalue) =>
                {
                    var layout = (ColumnLayout) bindable;
                    layout.InvalidateLayout();
                });


        public static readonly BindableProperty ColumnSpacingProperty =
            BindableProperty.Create("ColumnSpacing", typeof(double), typeof(ColumnLayout), 5d, BindingMode.TwoWay,
                propertyChanged: (bindable, oldvalue, newvalue) =>
                {
                    var layout = (ColumnLayout) bindable;
                    layout.InvalidateLayout();
                });

        public static readonly BindableProperty RowSpacingProperty =
            BindableProperty.Create("RowSpacing", typeof(double), typeof(ColumnLayout), 5d, BindingMode.TwoWay,
                propertyChanged: (bindable, oldvalue, newvalue) =>
                {
                    var layout = (ColumnLayout) bindable;
                    layout.InvalidateLayout();
                });

        /// <summary>
        /// Written only by OnMeasure and read by LayoutChildren; it stays 0 until a measure pass
        /// runs with at least one child.
        /// </summary>
        private double childHeight;

        public int Columns
        {
            get => (int) GetValue(ColumnsProperty);
            set
            {
                if (Columns == value)
                {
                    return;
                }

                SetValue(ColumnsProperty, value);
                OnPropertyChanged();
            }
        }

        public double ColumnSpacing
        {
            get => (double) GetValue(ColumnSpacingProperty);
            set
            {
                if (ColumnSpacing == value)
                {
                    return;
                }

                SetValue(ColumnSpacingProperty, value);
                OnPropertyChanged();
            }
        }

        public double RowSpacing
        {
            get => (double) GetValue(RowSpacingProperty);
            set
            {
                if (RowSpacing == value)
                {
                    return;
                }

                SetValue(RowSpacingProperty, value);
                OnPropertyChanged();
            }
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            if (Children.Count > 0)
            {
                // Rounds up so a partly filled last row still counts, for example 5 children in 2
                // columns gives 3 rows.
                var rows = (int) Math.Ceiling(Children.Count * 1.0 / Columns);
                // Only the first child is measured, and with no size limits.
                childHeight = Children[0].Measure(double.PositiveInfinity, double.PositiveInfinity).Request
                    .Height;
                // There are rows+1 gaps, so 3 rows with spacing 5 and child height 40 give 4*5 +
                // 3*40 = 140.
                var height = (rows + 1) * RowSpacing + childHeight * rows;
                return new SizeRequest(new Size(widthConstraint, height));
            }

            return new SizeRequest(new Size());
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            var columns = Columns;

            if (Children.Count > 0)
            {
                // There are columns+1 gaps, so a width of 320 with 2 columns and spacing 5 gives
                // (320 - 15) / 2 = 152.5.
                var columnWidth = (width - (columns + 1) * ColumnSpacing) / columns;
                var size = new Size(columnWidth, childHeight);
                for (var i = 0; i < Children.Count; i++)
                {
                    var child = Children[i];
                    // Index 3 with 2 columns lands in column 1, row 1.
                    var column = i % columns;
                    var row = i / columns;
                    // For column 1 in that example, x + 5 + 5 + 152.5 puts the cell just after the
                    // first column and its gap.
                    var layoutX = x + ColumnSpacing + ColumnSpacing * column + size.Width * column;
                    var layoutY = y + RowSpacing + row * RowSpacing + row * childHeight;
                    LayoutChildIntoBoundingRegion(child, new Rectangle(new Point(layoutX, layoutY), size));
                }
            }
        }
    }
}
