/*
 * One selectable mandarin in the ordering puzzle. A click handler registered in Start passes it to
 * MilordThinkPanel, which appends its number to the entered order and switches its chosen-state
 * object.
 */
using UnityEngine;

public class MandarinModel : MonoBehaviour
{
    public GameObject chooseStateObj;
    
    /// <summary>
    /// Appended to the entered order. The panel compares that order with the correct one character
    /// by character, by position.
    /// </summary>
    public string number="";
    
    private UIButton button;
	private void Start()
	{
		button=GetComponent<UIButton>();
		EventDelegate clickMandarin=new EventDelegate(ClickMandarin);
		button.onClick.Add(clickMandarin);
	}

	public void ClickMandarin()
    {
        Pass4Service.instance.GetMilordThinkPanel().SetCurChooseMandarin(this);
    }


    public void ShowChooseState(bool _choose)
    {
        chooseStateObj.SetActive(_choose);
    }
}
