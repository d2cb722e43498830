/*
 * Prints the sheet-qualified address, ExcelUtils text value and date-display guess of each
 * non-empty cell in the workbook at args[0], tab-separated.
 */
using ExcelGridData;
using OfficeOpenXml;
using System;
using System.IO;

var package = new ExcelPackage(new FileInfo(args[0]));
foreach (var ws in package.Workbook.Worksheets)
{
    // A sheet with no cells has no Dimension, so skipping it avoids dereferencing null.
    if (ws.Dimension == null)
        continue;
    for (int row = ws.Dimension.Start.Row; row <= ws.Dimension.End.Row; row++)
    {
        for (int col = ws.Dimension.Start.Column; col <= ws.Dimension.End.Column; col++)
        {
            var cell = ws.Cells[row, col];
            if (cell.Value != null)
                Console.WriteLine($"{ws.Name}!{cell.Address}\t{ExcelUtils.GetCellValue(cell)}\t{ExcelUtils.WeThinkItsDisplayedAsDate(cell)}");
        }
    }
}
