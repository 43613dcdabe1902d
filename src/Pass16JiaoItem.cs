/*
 * Sends its button's clicks to the jiao window, passing id.
 */
using UnityEngine;

public class Pass16JiaoItem : MonoBehaviour
{
    public UIButton button;
    public int id;
    void Start()
    {
        button.onClick.Add(new EventDelegate(()=> {
            Pass16Service.instance.jiaoService.Click(id);
        }));
    }
}
