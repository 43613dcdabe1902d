/// <summary>
/// How ForwardBackgroudService makes a foreground follow the panel: by UV offset or by position.
/// </summary>
public enum ForegroundType
{
    UVOffset,
    PostionOffset,
}
