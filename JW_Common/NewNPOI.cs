/*
 * Converts between Excel sheets and DataTables with NPOI. Import reads one sheet, takes a header
 * row as the column names and turns every cell into text through CellText. Export writes a
 * DataTable as a text-only .xls workbook and sends it as the whole HTTP response, which ends the
 * request.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace JW_Common
{
    /// <summary>
    /// Excel 导入导出（NPOI）
    /// </summary>
    public class NewNPOI
    {
        /// <summary>
        /// 读取 Excel 工作表为 DataTable：表头行为列名，单元格为文本，跳过空行
        /// </summary>
        public static DataTable RenderDataTableFromExcel(Stream excelFileStream, int sheetIndex, int headerRowIndex)
        {
            // WorkbookFactory picks the format from the stream, so both .xls and .xlsx import; the
            // header row must exist.
            ISheet sheet = WorkbookFactory.Create(excelFileStream).GetSheetAt(sheetIndex);
            DataTable dt = new DataTable();
            IRow header = sheet.GetRow(headerRowIndex);
            // LastCellNum is one past the last cell index; an empty header cell gets DataTable's
            // default name such as Column1, while a repeated name throws.
            for (int i = 0; i < header.LastCellNum; i++)
            {
                dt.Columns.Add(CellText(header.GetCell(i)));
            }
            for (int r = headerRowIndex + 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                {
                    continue;
                }
                DataRow dr = dt.NewRow();
                bool blank = true;
                // Only as many cells as there are header columns are read, so data beyond the
                // header width is dropped.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    dr[i] = CellText(row.GetCell(i));
                    blank = blank && dr[i].ToString() == "";
                }
                // A row whose cells all read as empty text is not added.
                if (!blank)
                {
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }
        /// <summary>
        /// 将 DataTable 作为 .xls 附件输出并结束响应
        /// </summary>
        public static void ExportDataTableToExcel(DataTable dt, string fileName, string sheetName)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet(sheetName);
            IRow header = sheet.CreateRow(0);
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                header.CreateCell(i).SetCellValue(dt.Columns[i].ColumnName);
            }
            for (int r = 0; r < dt.Rows.Count; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    // Every value goes in as a string, so numbers and dates become text cells.
                    row.CreateCell(i).SetCellValue(dt.Rows[r][i].ToString());
                }
            }
            MemoryStream ms = new MemoryStream();
            book.Write(ms);
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/vnd.ms-excel";
            // The name is URL-encoded as UTF-8 so non-ASCII names survive the header; a space
            // becomes '+'.
            response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName, Encoding.UTF8));
            response.BinaryWrite(ms.ToArray());
            // End stops the request with a ThreadAbortException, so no code after this call runs.
            response.End();
        }
        private static string CellText(ICell cell)
        {
            if (cell == null)
            {
                return "";
            }
            // A formula is judged by its cached result; date-formatted numbers become yyyy-MM-dd
            // with no time, other numbers use ToString, strings are trimmed, and blanks or errors
            // become empty text.
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            if (type == CellType.Numeric)
            {
                return DateUtil.IsCellDateFormatted(cell) ? cell.DateCellValue.ToString("yyyy-MM-dd") : cell.NumericCellValue.ToString();
            }
            return type == CellType.String ? cell.StringCellValue.Trim() : type == CellType.Boolean ? cell.BooleanCellValue.ToString() : "";
        }
    }
}
