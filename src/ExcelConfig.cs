/*
 * Shared folder paths: source spreadsheets under the project data path, and generated assets under
 * Resources so Resources.Load can find them.
 */
using UnityEngine;

public class ExcelConfig : MonoBehaviour
{
    public static readonly string excelPath = Application.dataPath + "/Game/Source/";
    public static readonly string assetPath = "Assets/Resources/ExcelAsset/";
}
