/*
 * A button that passes its id and its own GameObject to shizhuoService.Click, which hides that
 * object.
 */
using UnityEngine;

public class Pass9taoshuItem : MonoBehaviour
{
    UIButton button;
    public int id;

    private void Awake()
    {
        button = GetComponent<UIButton>();
    }

    void Start()
    {
        button.onClick.Add(new EventDelegate(() =>
        {
            Pass9Service.instance.shizhuoService.Click(id,gameObject);
        }));
    }
}
