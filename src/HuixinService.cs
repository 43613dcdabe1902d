/*
 * Runs the letter-writing scene, which shows only after isGameOver_tanqin is set in PassTwoData.
 * init restores the ink, pen, writing, marks and paper page from saved flags, placing objects at
 * positions copied from reference transforms. Using the ink block fills the ink, which unlocks the
 * pen button. The pen plays one DOTween sequence that moves hand and pen, fills three characters
 * in turn and fades in two marks. After the sequence completes, clicks on the paper step through
 * pages and save the page index. Reaching page 2 reports posture 7.
 */
using UnityEngine;
using DG.Tweening;

public class HuixinService : MonoBehaviour {

    public GameObject mainObj;
    public GameObject mokuaiObj;
    public GameObject handAndBiObj;
    public GameObject handObj;
    public GameObject biObj;
    public GameObject biObj_hadMo;
    public GameObject biObj_noMo;
    public GameObject biBtObj;
    public GameObject[] xinziObjs;

    public UISprite moshuiSprite;
    public UISprite[] ziSprites;
    public UISprite leihengSprite1;
    public UISprite leihengSprite2;

    PassTwoData data;
    
    Sequence seq;

    public Transform[] handAndBiTransforms;
    public Transform[] biTransforms;
    public Transform[] mobangTransform;
    public Transform[] handTransform;

    public PropUseButtonService propMoUseBtService;
    public PropButtonService propHxBtService;

    //MO动画
    public AnimationCurve yanmoAnimationCurve;

    int leihengCount;
    int ziStateId;
    bool isCanClickXin;

    public void init(PassTwoData _data) {
        data = _data;

        // Kills any running writing sequence so it cannot keep moving objects after the state is
        // reset below.
        if (seq != null) seq.Kill();

        if (!data.isGameOver_tanqin) {

            closeShow();
            return;
        }

        // The saved page index decides which xinziObjs entry is active at the end of init.
        ziStateId = data.huixinZiState;

        propHxBtService.init(data.propHadPickupDic[propHxBtService.propId]);

        mainObj.SetActive(true);

        //初始化下墨
        if (data.isUseMokuai) {
            // With the ink already used, the ink sprite is fully visible and the block sits at
            // reference position 1, the same spot the ink animation ends at.
            moshuiSprite.alpha = 1;
            mokuaiObj.SetActive(true);
            //设置为有墨块状态
            mokuaiObj.transform.localPosition = mobangTransform[1].localPosition;
            propMoUseBtService.init(1);
        } else {
            moshuiSprite.alpha = 0;
            mokuaiObj.SetActive(false);
            //设置为没有墨块状态
            mokuaiObj.transform.localPosition = mobangTransform[0].localPosition;
            propMoUseBtService.init(0);
        }


        if (data.isHadWriteZi) {
            setState_Bi(true);
            // Writing is done, so paper clicks are allowed unless page 2, the last one, was
            // already reached.
            isCanClickXin = ziStateId == 2 ? false : true;
            biBtObj.SetActive(false);

            // Both marks count as shown, which matches the full alpha and final scales set next.
            // The 0.8 scale on mark 1 is the same value showLeiheng grows it to.
            leihengCount = 2;

            leihengSprite1.alpha = 1f;
            leihengSprite2.alpha = 1f;

            leihengSprite1.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            leihengSprite2.transform.localScale = new Vector3(1f, 1f, 1f);

            for (int i = 0; i < ziSprites.Length; i++) {
                ziSprites[i].fillAmount = 1;
            }

            // Hand and pen rest at reference 1 and the hand at reference 2, the end points of the
            // writing sequence.
            handAndBiObj.transform.localPosition = handAndBiTransforms[1].localPosition;

            handObj.transform.localPosition = handTransform[2].localPosition;
            handObj.transform.localEulerAngles = handTransform[2].localEulerAngles;
            biBtObj.transform.localEulerAngles = new Vector3(0, 0, 0);

            
        }
        else {
            
            setState_Bi(false);
            isCanClickXin = false;
            biBtObj.SetActive(true);

            // Marks start invisible and at zero scale so showLeiheng can fade and grow them.
            leihengCount = 0;

            leihengSprite1.alpha = 0f;
            leihengSprite2.alpha = 0f;

            leihengSprite1.transform.localScale = Vector3.zero;
            leihengSprite2.transform.localScale = Vector3.zero;

            for (int i = 0; i < ziSprites.Length; i++) {
                ziSprites[i].fillAmount = 0;
            }

            handAndBiObj.transform.localPosition = handAndBiTransforms[0].localPosition;

            handObj.transform.localPosition = handTransform[0].localPosition;
            handObj.transform.localEulerAngles = handTransform[0].localEulerAngles;
            biBtObj.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        //初始化信纸图片
        for (int i = 0; i < xinziObjs.Length; i++) {
            // Only the page at index ziStateId is activated, and every other page object is
            // hidden.
            if (i == ziStateId) {
                xinziObjs[i].SetActive(true);
            } else {
                xinziObjs[i].SetActive(false);
            }
        }
        
    }

    public void buttonClick_pen() {
        // The pen does nothing until the ink block has been used.
        if (!data.isUseMokuai) {
            return;
        }

        biBtObj.SetActive(false);

        // The flag is saved before the animation plays, so leaving mid-sequence still restores the
        // finished writing on the next init.
        data.isHadWriteZi = true;
        leihengCount = 0;

        if (seq != null) seq.Kill();

        seq = DOTween.Sequence();

        // Join runs the rotation alongside the move, while each Append waits for the previous step
        // to end.
        seq.Append(handObj.transform.DOLocalMove(handTransform[1].localPosition, 0.5f).SetEase(Ease.OutCubic));
        seq.Join(handObj.transform.DOLocalRotate(handTransform[1].localEulerAngles, 0.5f));
        
        seq.Append(biObj.transform.DOLocalRotate(biTransforms[0].localEulerAngles, 0.1f));

        seq.AppendInterval(0.5f);

        seq.Append(handAndBiObj.transform.DOLocalMove(handAndBiTransforms[2].localPosition, 0.3f));
        // Dips the pen 10 units and back. At the bottom of the dip the pen switches to its inked
        // look.
        seq.Append(handAndBiObj.transform.DOLocalMoveY(handAndBiTransforms[2].localPosition.y - 10f, 0.4f)
            .OnComplete(()=> {
                setState_Bi(true);
            }));
        seq.Append(handAndBiObj.transform.DOLocalMoveY(handAndBiTransforms[2].localPosition.y, 0.4f));

        seq.AppendInterval(0.3f);

        seq.Append(handAndBiObj.transform.DOLocalMove(handAndBiTransforms[3].localPosition, 0.8f).SetEase(Ease.OutBack));
        seq.AppendInterval(0.5f);
        //第二排
        seq.Append(handAndBiObj.transform.DOLocalMove(handAndBiTransforms[4].localPosition, 1f).OnPlay(() => {
            setZiShow(0);
        }
        ));

        // The callbacks after the first two characters raise leihengCount, showing mark 1 and then
        // mark 2. The third character adds no mark.
        seq.AppendCallback(showLeiheng);

        seq.Append(handAndBiObj.transform.DOLocalMove(handAndBiTransforms[5].localPosition, 0.3f));
        seq.Append(handAndBiObj.transform.DOLocalMove(handAndBiTransforms[6].localPosition, 1f).OnPlay(() => {
            setZiShow(1);
        }));

        seq.AppendCallback(showLeiheng);

        seq.Append(handAndBiObj.transform.DOLocalMove(handAndBiTransforms[7].localPosition, 0.3f));
        seq.Append(handAndBiObj.transform.DOLocalMove(handAndBiTransforms[8].localPosition, 0.6f).OnPlay(() => {
            setZiShow(2);
        }));

        seq.AppendInterval(0.5f);
        seq.Append(handAndBiObj.transform.DOLocalMove(handAndBiTransforms[1].localPosition, 1f));
        seq.Append(handObj.transform.DOLocalMove(handTransform[2].localPosition, 1f));
        // Paper clicks stay blocked until the whole sequence has finished.
        seq.OnComplete(overWriteZi);
    }

    void setState_Bi(bool _hadMo) {
        biObj_hadMo.SetActive(_hadMo);
        biObj_noMo.SetActive(!_hadMo);
    }

    void setZiShow(int _ziId) {
        // A local float is tweened from 0 to 1 over 0.9 s and copied into the chosen character's
        // fill on each update.
        float fillAmountValue = 0;

        DOTween.To(() => fillAmountValue, x => fillAmountValue = x, 1, 0.9f).OnUpdate(()=> {
            ziSprites[_ziId].fillAmount = fillAmountValue;
        });
    }

    void showLeiheng() {
        // Counts up from the 0 set in buttonClick_pen. Counts other than 1 and 2 change nothing.
        leihengCount++;
        Debug.Log("leihengCount = "+ leihengCount);
        if (leihengCount == 1) {
            leihengSprite1.transform.DOScale(new Vector3(0.8f, 0.8f, 1f), 0.4f);

            float alphaValue = 0;

            DOTween.To(() => alphaValue, x => alphaValue = x, 1, 0.8f).OnUpdate(()=> {
                leihengSprite1.alpha = alphaValue;
            });
        }
        else if (leihengCount == 2) {
            leihengSprite2.transform.DOScale(new Vector3(1, 1, 1), 0.4f);

            float alphaValue = 0;

            DOTween.To(() => alphaValue, x => alphaValue = x, 1, 0.8f).OnUpdate(()=> {
                leihengSprite2.alpha = alphaValue;
            });
        }
    }

    void overWriteZi() {
        isCanClickXin = true;
    }
    
    public void buttonClick_xin() {
        if (!isCanClickXin) return;

        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_fanshu, true, 1f);
        // Advances one page, hiding the previous object and showing the next. For example, from 0
        // it hides page 0 and shows page 1.
        ziStateId++;
        xinziObjs[ziStateId - 1].SetActive(false);
        xinziObjs[ziStateId].SetActive(true);

        data.huixinZiState = ziStateId;

        // Page 2 is the last stop, so clicks stop and posture 7 is sent.
        if (ziStateId == 2) {
            isCanClickXin = false;

            PassTwoService.instance.setGirlPosture(7);
        }
        
    }

    public void finishEvent_successUseMo() {
        mokuaiObj.SetActive(true);
        // The used flag is saved at once, while the fade and move only affect visuals.
        data.isUseMokuai = true;

        float alphaV = 0f;

        DOTween.To(() => alphaV, x => alphaV = x, 1f, 0.8f).OnUpdate(()=> {
            moshuiSprite.alpha = alphaV;
        });


        // The block starts 6 units above reference 0 and moves 14 left and 12 down along the
        // custom curve. It then snaps to reference 1, the position init uses when the ink is
        // already used.
        mokuaiObj.transform.localPosition = mobangTransform[0].localPosition + new Vector3(0, 6f, 0);
        var endPos = mobangTransform[0].localPosition - new Vector3(14f, 12f, 0);

        mokuaiObj.transform.DOLocalMove(endPos, 1f).SetEase(yanmoAnimationCurve).OnComplete(()=> {
            mokuaiObj.transform.localPosition = mobangTransform[1].localPosition;
        });
    }

    public void closeShow() {
        mainObj.SetActive(false);
    }

}
