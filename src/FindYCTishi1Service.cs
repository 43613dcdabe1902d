/*
 * Hint window where one button toggles chouti. Chouti is hidden on Awake, and each open hides it
 * again and resets isOpen to false.
 */
using UnityEngine;

public class FindYCTishi1Service : ViewWindowService
{
    public GameObject chouti;

    private bool isOpen = false;

    private void Awake()
    {
        chouti.SetActive(false);
    }
    protected override void OpenInit()
    {
        base.OpenInit();

        chouti.SetActive(false);

        isOpen = false;
    }

    public void BtnCLick_OpenChouti()
    {
        if (isOpen)
        {
            chouti.SetActive(false);
            isOpen = false;
        }
        else
        {
            chouti.SetActive(true);
            isOpen = true;
        }
    }
}
