/*
 * Forwards a click on this object's button to the service's guanmu2 handler, passing this item's
 * id.
 */
using UnityEngine;

public class Pass9chongItem : MonoBehaviour
{
    private UIButton button;

    public int id;


    private void Awake()
    {
        button = GetComponent<UIButton>();
    }

    private void Start()
    {
        button.onClick.Add(new EventDelegate(() => { Pass9Service.instance.guanmu2Service.Click(id); }));
    }
}
