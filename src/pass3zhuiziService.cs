/*
 * Handles two one-time pickups. Init hides both prop buttons, and each click handler reveals and
 * triggers its own button once, recording the pickup in the shared PassThreeData flags.
 */
using UnityEngine;

public class pass3zhuiziService : MonoBehaviour
{
    public PropButtonService[] propButtons;
    PassThreeData data;
    public void Init()
    {
        propButtons[0].gameObject.SetActive(false);
        propButtons[1].gameObject.SetActive(false);
    }

    public void Btn_ClickApple()
    {
        // The flag lives in the shared data, so a repeated click or a later reopening does nothing
        // after the first pickup.
        if(PassThreeService.instance.data._is_PickAppleandCabing[0] == false)
        {
            propButtons[0].gameObject.SetActive(true);
            propButtons[0].buttonClick_click();
            PassThreeService.instance.data._is_PickAppleandCabing[0] = true;
        }
    }

    public void Btn_ClickCaBing()
    {
        if (PassThreeService.instance.data._is_PickAppleandCabing[1] == false)
        {
            propButtons[1].gameObject.SetActive(true);
            propButtons[1].buttonClick_click();
            PassThreeService.instance.data._is_PickAppleandCabing[1] = true;
        }
    }
}
