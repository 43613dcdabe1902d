/*
 * Runs the locked box popup for the bed. OpenInit copies the key and open state from the level's
 * shared data and sets up its key models and key-use buttons from it. Each useKey call marks one
 * key slot, opens the box once every slot is filled, writes the state back, and refreshes the
 * room's key objects.
 */
using UnityEngine;

public class PearlHaipinBoxService : ViewWindowService
{
    [Header("Private")]
    public HeziKeyModel[] heiziKeyModels;
    public GameObject heziOpenStateObj;
    public GameObject openHeziButtonObj;
    public UITexture huaTexture;
    public PropButtonService propZcBtService;
    public PropUseButtonService[] propUseBtService;
    private PassTwoData data;
    private bool[] isShowKeys;
    private bool isOpen;

    protected override void OpenInit()
    {
        base.OpenInit();
        data = PassTwoService.instance.data;
        // Arrays are reference types, so this is the same array as data.isShowHzKeys, and useKey
        // writes straight into the saved data.
        isShowKeys = data.isShowHzKeys;
        isOpen = data.isOpenHezi;

        propZcBtService.init(data.propHadPickupDic[propZcBtService.propId]);
        heziOpenStateObj.SetActive(isOpen);
        openHeziButtonObj.SetActive(!isOpen);
        huaTexture.alpha = isOpen ? 1f : 0f;
        for (int i = 0; i < heiziKeyModels.Length; i++)
        {
            heiziKeyModels[i].init(isShowKeys[i], this);
        }
        for (int i = 0; i < propUseBtService.Length; i++)
        {
            if (isShowKeys[i])
            {
                propUseBtService[i].init(1);
            }
            else
            {
                propUseBtService[i].init(0);
            }
        }
    }
    public void useKey(int _keyId)
    {
        isShowKeys[_keyId] = true;
        // The box opens automatically on the use that fills the last slot; buttonClick_openHezi
        // only plays the locked sound while slots remain.
        if (checkCompleteUseKey())
        {
            openHezi();
        }
        recodeValue();
    }
    public void buttonClick_openHezi()
    {
        if (!checkCompleteUseKey())
        {
            GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_isLocked, true, 1f);
            return;
        }
    }
    private void openHezi()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openCabinet, true, 1f);
        isOpen = true;
        huaTexture.alpha = 1;
        heziOpenStateObj.SetActive(isOpen);
        openHeziButtonObj.SetActive(false);
    }
    private void recodeValue()
    {
        data.isShowHzKeys = isShowKeys;
        data.isOpenHezi = isOpen;
        PassTwoService.instance.setState_HeziKey();
    }
    private bool checkCompleteUseKey()
    {
        // An empty key array counts as complete.
        for (int i = 0; i < isShowKeys.Length; i++)
        {
            if (!isShowKeys[i])
            {
                return false;
            }
        }
        return true;
    }
}
