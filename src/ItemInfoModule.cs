/*
 * Serializable item entry holding a display name, a sprite name, a description and the ids it
 * matches.
 */
using System.Collections.Generic;

[System.Serializable]
public class ItemInfoModule
{
    public List<int> _Id;

    public string _name;

    public string _sname;

    public string _sinfo;

    public bool CheckTheIndexIshave(int _index)
    {
        return _Id.Contains(_index);
    }
}
