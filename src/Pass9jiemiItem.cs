/*
 * A clickable cell for Pass9jiemi. Its UIButton and its second child tu are looked up on first use
 * and cached. init shows or hides tu, and a click forwards this item's id to jiemiService.Click.
 */
using UnityEngine;

public class Pass9jiemiItem : MonoBehaviour
{

    public int id;
    GameObject _tu;
    public GameObject tu
    {
        get
        { 
            if(_tu==null)
        {
                _tu = transform.GetChild(1).gameObject;
            }
            return _tu;
        }
    }
    UIButton _button;
    public UIButton button
    {
        get
        {
            if (_button == null)
            {
                _button = transform.GetComponent<UIButton>();
            }
            return _button;
        }
    }

    public void init(bool active)
    {
        tu.SetActive(active);
    }

    void Start()
    {
        button.onClick.Add(new EventDelegate(() => {
            Pass9Service.instance.jiemiService.Click(id);
        }));
    }
}
