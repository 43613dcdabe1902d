/// <summary>
/// One dialogue line: the panel x to scroll to, the line, and the bubble that says it.
/// </summary>
[System.Serializable]
public class DuihuaData
{
    public float endPos;
    public string str;
    public TishiAnimation_Think think;
}
