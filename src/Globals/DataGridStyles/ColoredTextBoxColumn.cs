using System.Drawing;
using System.Windows.Forms;

namespace QuaneRen.Globals.DataGridStyles
{
    /// <summary>
    /// A text column whose cells take their background from the NeedBackground event. With
    /// ShowSelect the grid's current row is painted in the selection colours.
    /// </summary>
    public class ColoredTextBoxColumn : DataGridTextBoxColumn
    {
        public delegate void NeedBackgroundEventHandler(object sender, NeedBackgroundEventArgs e);

        public class NeedBackgroundEventArgs : System.EventArgs
        {
            private readonly int rowNum;
            private Brush brush;

            public NeedBackgroundEventArgs(int rowNum, Brush brush)
            {
                this.rowNum = rowNum;
                this.brush = brush;
            }

            /// <summary>The row's index in the grid's current view.</summary>
            public int RowNum
            {
                get { return rowNum; }
            }

            public Brush Brush
            {
                get { return brush; }
                set { brush = value; }
            }
        }

        public event NeedBackgroundEventHandler NeedBackground;

        private bool showSelect;

        public bool ShowSelect
        {
            get { return showSelect; }
            set { showSelect = value; }
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum,
            Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            if (NeedBackground != null)
            {
                NeedBackgroundEventArgs args = new NeedBackgroundEventArgs(rowNum, backBrush);
                NeedBackground(this, args);
                backBrush = args.Brush;
            }
            DataGrid grid = DataGridTableStyle == null ? null : DataGridTableStyle.DataGrid;
            if (showSelect && grid != null && grid.CurrentRowIndex == rowNum)
            {
                backBrush = SystemBrushes.Highlight;
                foreBrush = SystemBrushes.HighlightText;
            }
            base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly,
            string displayText, bool cellIsVisible)
        {
            // Mono's DataGrid repaints only the row headers when the current row changes.
            if (showSelect && DataGridTableStyle != null && DataGridTableStyle.DataGrid != null)
                DataGridTableStyle.DataGrid.Invalidate();
            base.Edit(source, rowNum, bounds, readOnly, displayText, cellIsVisible);
        }
    }

    /// <summary>
    /// The editable value column of the parameter grids: read-only cells are painted grey.
    /// </summary>
    public class ColoredTextBoxColumnEx : ColoredTextBoxColumn
    {
        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum,
            Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            base.Paint(g, bounds, source, rowNum, ReadOnly ? SystemBrushes.Control : backBrush, foreBrush, alignToRight);
        }
    }
}
