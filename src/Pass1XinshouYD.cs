/*
 * Pages through the textures held by BgObj's children, showing one at a time. OpenShow resets
 * through Init and shows every panel but BtnObj; OkBtn then shows the buttons and the current
 * page, LeftBtn and RightBtn step between pages with a sound, and QuietBtn or NoBtn hide MainObj.
 * XsydSprit is built only in Init, so Init must run before any button handler.
 */
using UnityEngine;

public class Pass1XinshouYD : MonoBehaviour
{
    //步骤界面
    public GameObject MainObj;
    //图片界面
    public GameObject BgObj;
    //左右按钮界面
    public GameObject BtnObj;
    //完成屏蔽界面
    public GameObject YinDaoPlane;

    UITexture[] XsydSprit;
    int spritenum;

    public void Init()
    {
        MainObj.SetActive(false);
        BgObj.SetActive(false);
        BtnObj.SetActive(false);
        YinDaoPlane.SetActive(false);
        // Every page starts hidden and the index returns to the first page.
        XsydSprit = new UITexture[BgObj.transform.childCount];
        for(int i = 0;i < BgObj.transform.childCount; i++)
        {
            XsydSprit[i] = BgObj.transform.GetChild(i).transform.GetComponent<UITexture>();
            XsydSprit[i].gameObject.SetActive(false);
        }
        spritenum = 0;
    }

    public void OpenShow()
    {

        Init();
        MainObj.SetActive(true);
        BgObj.SetActive(true);
        BtnObj.SetActive(false);
        YinDaoPlane.SetActive(true);
    }

    public void LeftBtn()
    {
        int i = spritenum;
        // On the first page a click just re-shows it, with no sound and no index change.
        if (i == 0)
        {
			XsydSprit[spritenum].gameObject.SetActive(true);
            return;
        }
		GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_fanshu, false);

		spritenum--;
        XsydSprit[i].gameObject.SetActive(false);
        XsydSprit[spritenum].gameObject.SetActive(true);

    }

    public void RightBtn()
    {
        int i = spritenum;
        // With three children, index 2 is the last page, so a click there just re-shows it.
        if (i == BgObj.transform.childCount - 1)
        {
			XsydSprit[spritenum].gameObject.SetActive(true);
			return;
        }
		GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_fanshu, false);

		spritenum++;
        XsydSprit[i].gameObject.SetActive(false);
        XsydSprit[spritenum].gameObject.SetActive(true);
    }

    public void QuietBtn()
    {
        MainObj.SetActive(false);
    }

    public void OkBtn()
    {
		YMMgr.instance.UMEvent("WViewTheNewPlayerGuide");
		BtnObj.SetActive(true);
        YinDaoPlane.SetActive(false);
        // Shows the page the index points at; with no paging yet, that is the first one.
        if (XsydSprit[spritenum]!=null)
        {
            XsydSprit[spritenum].gameObject.SetActive(true);
        }
    }

    public void NoBtn()
    {
        YMMgr.instance.UMEvent("WJumpTheNewPlayerGuide");
        MainObj.SetActive(false);
    }

}
