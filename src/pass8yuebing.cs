/*
 * Controls a pairing puzzle window whose progress lives in data.YBOver, one flag per pair, with
 * items holding pair i's two tiles at 2*i and 2*i+1. Pass8YBitem tiles set select and call
 * Click_true on a match. Click_true hides both tiles and marks the pair done; once every pair is
 * done it sets isYB and plays a show that refreshes the view to reveal prop800. Click_Jump marks
 * the puzzle solved directly through the jump control.
 */
using UnityEngine;
public class pass8yuebing : ViewWindowService
{
    PassEightData data;
    PassEightService service;
    public JumpGameDely jump;
    public GameObject jiemi;
    public GameObject prop800;
    public Pass8YBitem select;
	public GameObject[] items;
	public override void ChangeView_close ()
	{
		base.ChangeView_close ();
	}
    protected override void OpenInit()
    {
        base.OpenInit();
        service = PassEightService.instance;
        data = service.data;
        init();
        initBT();
    }
    void initBT()
    {
        // The jump control is reset on every open. Its show plays with a callback that sets
        // isJumpYB the first time, plays without it afterwards, and doesn't play once the puzzle
        // is solved.
        jump.LivingBreak();
        jump.Bron();
        if (!data.isJumpYB)
        {
            jump.PlayShow(delegate
            {
                data.isJumpYB = true;
            });
        }
        else
        {
            if (!data.isYB)
            {
                jump.PlayShow();
            }
            else
            {
                jump.LivingBreak();
                jump.Bron();
            }
        }
    }
    public void Click_Jump()
    {
        jump.OverPlayshow();
        data.isYB = true;
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
        // init runs after the show and switches to the solved layout.
        service.zCService.PlayShow(init);
    }
    private void init()
    {
        if (data.isYB)
        {
            jiemi.SetActive(false);
            prop800.SetActive(true);
        }
        else
        {
            initYB();
            jiemi.SetActive(true);
            prop800.SetActive(false);
        }
    }
    private void initYB()
    {
        select = null;
        // Solved pairs stay hidden; unsolved ones are shown at normal scale, which clears any
        // leftover enlargement.
        for (int i=0;i<data.YBOver.Length;i++)
        {
            if (data.YBOver[i])
            {
                items[2 * i].SetActive(false);
                items[2 * i + 1].SetActive(false);
            }
            else
            {
                items[2 * i].SetActive(true);
                items[2 * i].transform.localScale = Vector3.one;
                items[2 * i + 1].SetActive(true);
                items[2 * i + 1].transform.localScale = Vector3.one;
            }
        }
    }
    public void Click_true(GameObject g)
    {
        // The pair index is the selected tile's id divided by ten; for example, id 23 marks
        // YBOver[2].
        data.YBOver[select.id / 10] = true;
        select.gameObject.SetActive(false);
        select = null;
        g.SetActive(false);
        CheckOver();
    }
    void CheckOver()
    {
        // The loop stops at the first unsolved pair, so the completion branch runs only when the
        // last index is reached with every flag true.
        for(int i=0;i<data.YBOver.Length;i++)
        {
            if (!data.YBOver[i])
                break;
			if (i == data.YBOver.Length - 1)
			{
				data.isYB = true;
				GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
				service.zCService.PlayShow(init);
			}
        }
    }
}
