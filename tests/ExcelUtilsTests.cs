/*
 * Checks ExcelUtils against cells built on one worksheet: text conversion of strings, numbers,
 * booleans, dates and null, and which number formats count as date display.
 */
using ExcelGridData;
using OfficeOpenXml;
using System;
using Xunit;

public class ExcelUtilsTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test gets a fresh sheet.
    /// </summary>
    ExcelWorksheet ws = new ExcelPackage().Workbook.Worksheets.Add("Data");

    /// <summary>
    /// Every call rewrites the same A1 cell's value and format, so each assertion must read it
    /// before the next call.
    /// </summary>
    ExcelRange Cell(object value, string format = "General")
    {
        var cell = ws.Cells[1, 1];
        cell.Value = value;
        cell.Style.Numberformat.Format = format;
        return cell;
    }

    [Fact]
    public void GetCellValue()
    {
        Assert.Equal("abc", ExcelUtils.GetCellValue(Cell("abc")));
        Assert.Equal("3.25", ExcelUtils.GetCellValue(Cell(3.25)));
        Assert.Equal("-5", ExcelUtils.GetCellValue(Cell(-5.0, "0;[Red]-0")));
        Assert.Equal("7", ExcelUtils.GetCellValue(Cell(7)));
        Assert.Equal("True", ExcelUtils.GetCellValue(Cell(true)));
        var date = new DateTime(2024, 3, 5);
        Assert.Equal(date.ToString(), ExcelUtils.GetCellValue(Cell(date.ToOADate(), "yyyy-mm-dd")));
        Assert.Equal(date.ToString(), ExcelUtils.GetCellValue(Cell(date)));
        Assert.Null(ExcelUtils.GetCellValue(Cell(null)));
        var almostNoon = new DateTime(2024, 3, 5, 11, 59, 59, 996).ToOADate();
        // A time of 11:59:59.996 is expected to come back rounded up to noon.
        Assert.Equal(new DateTime(2024, 3, 5, 12, 0, 0).ToString(), ExcelUtils.GetCellValue(Cell(almostNoon, "mm-dd-yy hh:mm:ss")));
    }

    [Fact]
    public void WeThinkItsDisplayedAsDate()
    {
        Assert.True(ExcelUtils.WeThinkItsDisplayedAsDate(Cell(1.0, "yyyy-mm-dd")));
        Assert.False(ExcelUtils.WeThinkItsDisplayedAsDate(Cell(1.0, "General")));
        Assert.False(ExcelUtils.WeThinkItsDisplayedAsDate(Cell(1.0, "0.00")));
        // The quoted literal holds date letters, yet the format must not count as a date.
        Assert.False(ExcelUtils.WeThinkItsDisplayedAsDate(Cell(1.0, "0 \"days\"")));
        Assert.True(ExcelUtils.WeThinkItsDisplayedAsDate(Cell(1.0, "[mm]:ss")));
    }
}
