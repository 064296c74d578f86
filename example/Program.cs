/*
 * Builds a three-column print row, writes each column's value, width and alignment to the console,
 * then shows the TRC configuration dialog modally and prints the result it closed with.
 */
using System;
using System.Windows.Forms;
using Common;

namespace Example
{
    class Program
    {
        [STAThread]
        static void Main()
        {
            PrintRow row = new PrintRow();
            row.Add(new PrintColumn { Value = "转速", Width = 120, TextAlignment = TextAlignment.Left, BottomLine = LineStye.Solid });
            row.Add(new PrintColumn { Value = "温升时间", Width = 80, TextAlignment = TextAlignment.Center, BottomLine = LineStye.Dot });
            // No Width is set here, so the console shows whatever width PrintColumn gives a column
            // by default.
            row.Add(new PrintColumn { Value = "输出增益", TextAlignment = TextAlignment.Right, BottomLine = LineStye.Bold });
            foreach (PrintColumn column in row.Columns)
            {
                Console.WriteLine("{0}\t{1}\t{2}", column.Value, column.Width, column.TextAlignment);
            }

            DialogResult result = new TRCConfig().ShowDialog();
            Console.WriteLine(result);
        }
    }
}
