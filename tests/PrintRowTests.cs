/*
 * Checks that adding two columns to a PrintRow leaves Columns holding exactly those two, first
 * then second.
 */
using Common;
using Xunit;

namespace Common.Tests
{
    public class PrintRowTests
    {
        [Fact]
        public void AddKeepsColumnsInOrder()
        {
            PrintColumn first = new PrintColumn { Value = "转速", TextAlignment = TextAlignment.Right };
            PrintColumn second = new PrintColumn { Value = "温升时间", Width = 80 };
            PrintRow row = new PrintRow();
            row.Add(first);
            row.Add(second);

            Assert.Equal(new[] { first, second }, row.Columns);
        }
    }
}
