/*
 * A serializable spreadsheet row of id, name and icon, and a ScriptableObject that stores the rows
 * as an array.
 */
using UnityEngine;

[System.Serializable]
public class ExcelData
{
    public int Id;
    public string Name;
    public string Icon;
}

public class ExcelDataAsset : ScriptableObject
{
    public ExcelData[] excelDatas;
}
