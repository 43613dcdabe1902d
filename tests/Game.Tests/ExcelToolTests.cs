/*
 * Writes a one-sheet .xlsx to a temp file, cell by cell, and checks that
 * ExcelTool.CreatInventoryArrayWithExcel skips the header row, maps each later row to an
 * ExcelData, and fails on a blank id. WriteXlsx builds only the package parts needed to point to
 * the sheet: content types, relationships, the workbook and the sheet.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;

// ExcelTool reads a real .xlsx (written here as minimal SpreadsheetML) into ExcelData rows.
public class ExcelToolTests
{
	// rows of cells; a null cell is left out of the sheet (a blank cell)
	static string WriteXlsx(params object[][] rows)
	{
		// A new Guid in the name keeps each call's file separate.
		string path = Path.Combine(Path.GetTempPath(), "calls_" + Guid.NewGuid().ToString("N") + ".xlsx");
		var sheet = new StringBuilder();
		for (int r = 0; r < rows.Length; r++)
		{
			sheet.Append("<row r=\"" + (r + 1) + "\">");
			for (int c = 0; c < rows[r].Length; c++)
			{
				// The cell reference is a column letter plus a 1-based row, so column 1 of row 1
				// is "B2". Only single letters are built, so A to Z.
				string at = "<c r=\"" + (char)('A' + c) + (r + 1) + "\"";
				// Strings go in as inline strings, so no shared-strings part is needed. Other
				// values are written as <v> numbers.
				if (rows[r][c] is string s) sheet.Append(at + " t=\"inlineStr\"><is><t>" + s + "</t></is></c>");
				else if (rows[r][c] != null) sheet.Append(at + "><v>" + rows[r][c] + "</v></c>");
			}
			sheet.Append("</row>");
		}
		const string pkg = "http://schemas.openxmlformats.org/package/2006/", doc = "http://schemas.openxmlformats.org/officeDocument/2006/relationships",
			ml = "http://schemas.openxmlformats.org/spreadsheetml/2006/main", ct = "application/vnd.openxmlformats-";
		using ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create);
		// Each entry's writer is disposed before the next entry is created, because a ZipArchive
		// in Create mode allows one open entry at a time.
		void Put(string name, string xml) { using var w = new StreamWriter(zip.CreateEntry(name).Open()); w.Write(xml); }
		Put("[Content_Types].xml", "<Types xmlns=\"" + pkg + "content-types\"><Default Extension=\"rels\" ContentType=\"" + ct + "package.relationships+xml\"/>"
			+ "<Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"" + ct + "officedocument.spreadsheetml.sheet.main+xml\"/>"
			+ "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"" + ct + "officedocument.spreadsheetml.worksheet+xml\"/></Types>");
		// The package relationship leads to the workbook, and the workbook's own rels map rId1 to
		// sheet1.
		Put("_rels/.rels", "<Relationships xmlns=\"" + pkg + "relationships\"><Relationship Id=\"rId1\" Type=\"" + doc + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
		Put("xl/workbook.xml", "<workbook xmlns=\"" + ml + "\" xmlns:r=\"" + doc + "\"><sheets><sheet name=\"inventory\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
		Put("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"" + pkg + "relationships\"><Relationship Id=\"rId1\" Type=\"" + doc + "/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
		Put("xl/worksheets/sheet1.xml", "<worksheet xmlns=\"" + ml + "\"><sheetData>" + sheet + "</sheetData></worksheet>");
		return path;
	}

	[Fact]
	public void CreatInventoryArrayWithExcel_SkipsHeader_OneItemPerRow()
	{
		// The header row is not data, so three rows give two items. The Chinese name checks that
		// non-ASCII text survives the round trip.
		string path = WriteXlsx(new object[] { "id", "name", "icon" }, new object[] { 101, "茶壶", "icon_tea" }, new object[] { 205, "Letter", "icon_letter" });
		ExcelData[] items = ExcelTool.CreatInventoryArrayWithExcel(path);
		Assert.Equal(2, items.Length);
		Assert.Equal((101, "茶壶", "icon_tea"), (items[0].Id, items[0].Name, items[0].Icon));
		Assert.Equal((205, "Letter", "icon_letter"), (items[1].Id, items[1].Name, items[1].Icon));
	}

	[Fact]
	public void CreatInventoryArrayWithExcel_BlankIdCellThrows()
	{
		// The null id leaves no A2 cell in the sheet, so the reader meets a missing id and throws
		// FormatException.
		string path = WriteXlsx(new object[] { "id", "name", "icon" }, new object[] { null, "Nameless", "icon_x" });
		Assert.Throws<FormatException>(() => ExcelTool.CreatInventoryArrayWithExcel(path));
	}
}
