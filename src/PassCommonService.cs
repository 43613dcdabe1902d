using UnityEngine;

/// <summary>
/// 直接提示界面. openShow(true, text) shows a level's story text, closed by a tap or after showTime;
/// openShow(false) plays the success flash, then the result panel whose button moves on to the
/// next level.
/// </summary>
public class PassCommonService : MonoBehaviour
{
    public GameObject mainObj;
    public GameObject juqingObj;
    public UILabel juqingLabel;
    public TypewriterEffect typewriterEffect;
    public UIButton juqingBT;
    public GameObject resultObj;
    public UIButton nextBT;
    public OverEventService overEvent_result;
    public float showTime = 6;

    private void Awake()
    {
        juqingBT.onClick.Add(new EventDelegate(buttonClick_close));
        nextBT.onClick.Add(new EventDelegate(buttonClick_next));
        overEvent_result.overEvent.AddListener(showResult);
        mainObj.SetActive(false);
    }

    public void openShow(bool _isJuqing, string _str = "")
    {
        CancelInvoke();
        if (!_isJuqing)
        {
            // The flash starts overEvent_result when it peaks, which opens the result panel.
            SceneService.instance.getSuccessEffectService().openShow(overEvent_result, true);
            return;
        }
        resultObj.SetActive(false);
        juqingObj.SetActive(true);
        juqingLabel.text = _str;
        mainObj.SetActive(true);
        typewriterEffect.enabled = true;
        typewriterEffect.Play();
        Invoke("closeShow", showTime);
    }

    private void showResult()
    {
        juqingObj.SetActive(false);
        resultObj.SetActive(true);
        mainObj.SetActive(true);
    }

    public void buttonClick_close()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_button, false);
        closeShow();
    }

    public void buttonClick_next()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_button, false);
        closeShow();
        DeskService.instance.setNextView(ChangeViewType.PassOver);
    }

    public void closeShow()
    {
        CancelInvoke();
        mainObj.SetActive(false);
    }
}
