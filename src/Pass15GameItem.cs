/*
 * Forwards clicks on this object's UIButton to the shared game service with this item's id; Awake
 * caches the button before Start subscribes.
 */
using UnityEngine;

public class Pass15GameItem : MonoBehaviour
{
    UIButton button;
    public int id;

    void Start()
    {
        button.onClick.Add(new EventDelegate(() => {
            
            Pass15Service.instance.gameService.Click(id);
        }));
    }

    void Awake()
    {
        button = GetComponent<UIButton>();
    }


}
