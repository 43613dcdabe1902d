/*
 * Forwards a click on this object's button to the service's bagua handler, passing this item's id.
 */
using UnityEngine;

public class Pass9BaguaItem : MonoBehaviour
{
    private UIButton button;

    public int id;


    private void Awake()
    {
        button = GetComponent<UIButton>();
    }

    private void Start()
    {
        button.onClick.Add(new EventDelegate(() => { Pass9Service.instance.baguaService.Z_Click(id); }));
    }
}
