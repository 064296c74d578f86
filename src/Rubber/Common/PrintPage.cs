/*
 * Describes a printable table as plain data. A PrintRow carries a row height, a text brush, four
 * border styles and an ordered list of PrintColumn cells. Each PrintColumn carries its own width,
 * font, brush, four border styles, text and alignment, and LineStye and TextAlignment list the
 * values those properties take. No drawing happens here: every property is a plain get/set with no
 * checks, holding settings for whatever code renders them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// One cell of a row. Its defaults are width 100, a 12-point 宋体 font, a black brush, empty
    /// text, no borders and left alignment.
    /// </summary>
    public class PrintColumn
    {
        /// <summary>
        /// 列宽度
        /// </summary>
        private int width = 100;

        /// <summary>
        /// The setter accepts any int, zero and negative values included, without a check.
        /// </summary>
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        /// <summary>
        /// 列字体
        /// </summary>
        private Font font = new Font("宋体", 12);
        /// <summary>
        /// A new Font is created for every PrintColumn, so columns do not share the default
        /// instance.
        /// </summary>
        public Font Font
        {
            get { return font; }
            set { font = value; }
        }

        /// <summary>
        /// 列字体颜色
        /// </summary>
        private Brush brush = Brushes.Black;
        public Brush Brush
        {
            get { return brush; }
            set { brush = value; }
        }

        /// <summary>
        /// The four border fields are never initialised, so they start as LineStye.None, the enum's
        /// first member with value 0.
        /// </summary>
        private LineStye topLine;
        public LineStye TopLine
        {
            get { return topLine; }
            set { topLine = value; }
        }

        private LineStye bottomLine;
        public LineStye BottomLine
        {
            get { return bottomLine; }
            set { bottomLine = value; }
        }

        private LineStye leftLine;
        public LineStye LeftLine
        {
            get { return leftLine; }
            set { leftLine = value; }
        }

        private LineStye rightLine;
        public LineStye RightLine
        {
            get { return rightLine; }
            set { rightLine = value; }
        }

        /// <summary>
        /// 列名
        /// </summary>
        private string valueText = "";
        /// <summary>
        /// Holds the text of the cell. It starts as an empty string rather than null, though the
        /// setter also accepts null.
        /// </summary>
        public string Value
        {
            get { return valueText; }
            set { valueText = value; }
        }

        /// <summary>
        /// Stays Left until set, because Left is TextAlignment's first member.
        /// </summary>
        private TextAlignment textAlignment;
        /// <summary>
        /// 列字体对齐方式
        /// </summary>
        public TextAlignment TextAlignment
        {
            get { return textAlignment; }
            set { textAlignment = value; }
        }
    }

        /// <summary>
        /// 输出设备可选择的线条样式
        /// </summary>
        public enum LineStye
        {
            /// <summary>
            /// 无
            /// </summary>
            None,
            
            /// <summary>
            /// 实线
            /// </summary>
            Solid,

            /// <summary>
            /// 粗线
            /// </summary>
            Bold,

            /// <summary>
            /// 虚线
            /// </summary>
            Dot
        }

        /// <summary>
        /// 列对齐方式
        /// </summary>
        public enum TextAlignment
        {
            /// <summary>
            /// 左对齐
            /// </summary>
            Left, 
            
            /// <summary>
            /// 居中
            /// </summary>
            Center, 

            /// <summary>
            /// 右对齐
            /// </summary>
            Right
        }

        /// <summary>
        /// 表格中的一行
        /// </summary>
        public class PrintRow
        {
            /// <summary>
            /// 表格行高
            /// </summary>
            private int height = 40;

            /// <summary>
            /// Row height is 40 by default and, like the column width, is stored without a check.
            /// </summary>
            public int Height
            {
                get { return height; }
                set { height = value; }
            }

            /// <summary>
            /// 表格行文字颜色
            /// </summary>
            private Brush brush = Brushes.Black;

            public Brush Brush
            {
                get { return brush; }
                set { brush = value; }
            }

            /// <summary>
            /// As in PrintColumn, the row border styles default to LineStye.None.
            /// </summary>
            private LineStye topLine;
            public LineStye TopLine
            {
                get { return topLine; }
                set { topLine = value; }
            }

            private LineStye bottomLine;

            public LineStye BottomLine
            {
                get { return bottomLine; }
                set { bottomLine = value; }
            }

            private LineStye leftLine;
            public LineStye LeftLine
            {
                get { return leftLine; }
                set { leftLine = value; }
            }

            private LineStye rightLine;
            public LineStye RightLine
            {
                get { return rightLine; }
                set { rightLine = value; }
            }

            /// <summary>
            /// Keeps cells in the order they were added. The setter can swap in another list, and
            /// later Add calls append to whichever list is current at that time.
            /// </summary>
            private List<PrintColumn> columns;
            public List<PrintColumn> Columns
            {
                get { return columns; }
                set { columns = value; }
            }

            /// <summary>
            /// Starts each row with an empty list, so Add works without first assigning Columns.
            /// </summary>
            public PrintRow()
            {
                columns = new List<PrintColumn>();
            }

            /// <summary>
            /// Appends without checking for null or duplicates, so the same PrintColumn instance
            /// can appear more than once.
            /// </summary>
            public void Add(PrintColumn printColumn)
            {
                columns.Add(printColumn);
            }
        }
}
