/*
 * Reads the first sheet of an .xlsx workbook and turns its rows into ExcelData entries. ReadExcel
 * returns that sheet's rows and reports its column and row counts through ref parameters.
 * CreatInventoryArrayWithExcel treats row 0 as a header and maps columns 0 to 2 to Id, Name and
 * Icon.
 */
using Excel;
using System.IO;
using System.Data;
using UnityEngine;

public class ExcelTool
{
    public static ExcelData[] CreatInventoryArrayWithExcel(string filePath)
    {
        int columNum = 0, rowNum = 0;
        DataRowCollection collect = ReadExcel(filePath, ref columNum, ref rowNum);
        // Row 0 is skipped as the header, so a sheet of 10 rows gives 9 entries. Columns 0 to 2
        // must exist, and a non-numeric first cell makes int.Parse throw.
        ExcelData[] excelDatas = new ExcelData[rowNum - 1];
        for (int i = 1; i < rowNum; i++)
        {
            ExcelData item = new ExcelData();
            item.Id = int.Parse(collect[i][0].ToString());
            item.Name = collect[i][1].ToString();
            item.Icon = collect[i][2].ToString();
            excelDatas[i-1] = item;
        }        
        return excelDatas;
    }

    /// <summary>
    /// 读取表并获取指定区域内容
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="columNum"></param>
    /// <param name="rowNum"></param>
    /// <returns></returns>
    public static DataRowCollection ReadExcel(string filePath, ref int columNum, ref int rowNum)
    {
        using (FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
        using (IExcelDataReader excelReader = ExcelReaderFactory.CreateOpenXmlReader(stream))
        {
            Debug.Log( excelReader == null);
            DataSet result = excelReader.AsDataSet();
            Debug.Log(result == null);
            columNum = result.Tables[0].Columns.Count;
            rowNum = result.Tables[0].Rows.Count;
            return result.Tables[0].Rows;
        }
    }
}
