// Stand-in for the old "Excel" namespace of ExcelDataReader 2 (ExcelReaderFactory,
// IExcelDataReader.AsDataSet): hands on to the ExcelDataReader 3.6.0 package and builds the DataSet
// itself, as that package's DataSet add-on does by default: one DataTable per sheet, columns
// Column0.., every row including the header row.
using System;
using System.Data;
using System.IO;
using System.Text;

namespace Excel
{
	public interface IExcelDataReader : IDisposable
	{
		DataSet AsDataSet();
	}

	public static class ExcelReaderFactory
	{
		static ExcelReaderFactory() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); }

		public static IExcelDataReader CreateOpenXmlReader(Stream stream)
		{
			return new Reader(ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(stream));
		}

		class Reader : IExcelDataReader
		{
			readonly ExcelDataReader.IExcelDataReader inner;

			public Reader(ExcelDataReader.IExcelDataReader inner) { this.inner = inner; }

			public void Dispose() { inner.Dispose(); }

			public DataSet AsDataSet()
			{
				DataSet set = new DataSet();
				inner.Reset();
				do
				{
					DataTable table = set.Tables.Add(inner.Name);
					for (int i = 0; i < inner.FieldCount; i++) table.Columns.Add("Column" + i, typeof(object));
					object[] row = new object[inner.FieldCount];
					while (inner.Read())
					{
						for (int i = 0; i < row.Length; i++) row[i] = inner.GetValue(i) ?? DBNull.Value;
						table.Rows.Add(row);
					}
				} while (inner.NextResult());
				return set;
			}
		}
	}
}
