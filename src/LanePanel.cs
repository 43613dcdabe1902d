/*
 * Lane close-up with a cover over a key prop. On open, the key button shows whether the key was
 * picked up, and if it was, the cover is shown already moved down by 250. Clicking the cover
 * slides it to local y -250 over 0.5 s and plays the cabinet sound.
 */
using DG.Tweening;
using UnityEngine;

public class LanePanel : ViewWindowService
{
    public GameObject coverObj;

    public PropButtonService propButtonService_key;


    protected override void OpenInit()
    {
        base.OpenInit();
        bool hasGet=Pass4Service.instance.data.propHadPickupDic[propButtonService_key.propId];
        propButtonService_key.init(hasGet);
        if(hasGet)
        {
            coverObj.transform.localPosition=new Vector3(0,-250,0);
        }
        else
        {
            coverObj.transform.localPosition=Vector3.zero;
        }
    }


    public void ClickCover()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet,true,1);
        // This move is not saved: on reopening, the cover is back in place unless the key has been
        // picked up.
        coverObj.transform.DOLocalMoveY(-250,0.5f);
    }
}
