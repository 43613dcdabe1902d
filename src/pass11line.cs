/*
 * Selectable line in the CX game. A click resets every line to scale 1, enlarges this one to 1.5
 * and makes it the controller's _line. Show activates the line and marks it used in
 * data._is_uselines, which the CX window reads to restore visibility.
 */
using UnityEngine;
using DG.Tweening;

public class pass11line : MonoBehaviour
{
    public int Id;
    UIButton button;
    public GameControl_Pass11CX gameControl_Pass11CX;
    private void Awake() {
        button = GetComponent<UIButton>();
    }
    private void Start() {
        EventDelegate button_push=new EventDelegate(Btn_Click);
        button.onClick.Add(button_push);
    }
    public void Show() {
        gameObject.SetActive(true);
        gameControl_Pass11CX.data._is_uselines[Id] = true;
    }
    public void Init() {
        gameObject.SetActive(false);
        transform.localScale = Vector3.one;
    }
    void Btn_Click() {
        gameControl_Pass11CX.CloseAllLine();
        // CloseAllLine has just set this line to 1 as well, so the check sees 1 and sets 1.5,
        // making the clicked line the selection.
        transform.localScale = transform.localScale.x == 1.5f ? Vector3.one : new Vector3(1.5f,1.5f,1.5f);
        gameControl_Pass11CX._line = transform.localScale.x == 1.5f ? this : null;
    }
}
