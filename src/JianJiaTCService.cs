/*
 * Window that shows migongEnter only while isDrinkYao is set and isFinishSwordGame is not. It is
 * hidden on Awake and again before each check on open.
 */
using UnityEngine;

public class JianJiaTCService : ViewWindowService
{
    public GameObject migongEnter;

    private void Awake()
    {
        migongEnter.SetActive(false);
    }

    protected override void OpenInit()
    {
        base.OpenInit();

        migongEnter.SetActive(false);

        if (!Pass19Service.instance.data.dataInfo.isFinishSwordGame && Pass19Service.instance.data.dataInfo.isDrinkYao)
        {
            migongEnter.SetActive(true);
        }
    }
}
