/// <summary>
/// Plain holder for an item's sprite name, description text and display name, all set by the
/// constructor.
/// </summary>
public class ItemInfo
{
    public string SpriteNamm { get; set; }

    public string Info { get; set; }

    public string Name { get; set; }

    public ItemInfo(string _sname, string _sinfo, string _name)
    {
        this.SpriteNamm = _sname;
        this.Info = _sinfo;
        this.Name = _name;
    }
}
