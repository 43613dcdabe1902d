using UnityEngine;

/// <summary>
/// Where everything is saved: the progress in MainData.es3, the volumes in Setting.es3 and each
/// level's record in Pass<level>.es3, all with the same settings.
/// </summary>
public class DataService : MonoBehaviour
{
    public static DataService instance;

    /// <summary>
    /// Levels are numbered 1 to passCount.
    /// </summary>
    public int passCount = 21;

    private ES3Settings settings = new ES3Settings();

    private void Awake()
    {
        instance = this;
    }

    public ES3Settings GetES3Settings()
    {
        return settings;
    }

    public string GetFillPath()
    {
        return "MainData.es3";
    }

    public string GetFillPath(bool _isSetting)
    {
        return _isSetting ? "Setting.es3" : GetFillPath();
    }

    public string GetFillPath(int _level)
    {
        return "Pass" + _level + ".es3";
    }

    /// <summary>
    /// A new game: every level's record goes; progress is reset by MainData and the volumes stay.
    /// </summary>
    public void clearRecord()
    {
        for (int i = 1; i <= passCount; i++)
        {
            clearRecord_CurPass(i);
        }
    }

    public void clearRecord_CurPass(int _level)
    {
        ES3.DeleteFile(GetFillPath(_level), settings);
    }
}
