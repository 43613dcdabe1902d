/*
 * Runs a three-card game between the girl and an older player, and keeps its progress in the
 * shared PassTwoData so a reopened window resumes it. Cards are played alternately, girl first,
 * into six showPaiObjs slots; nextShowPaiId is the next free slot and equals the played-card count
 * between turns. A card model reports clicks through setNowChoseKp, and a second click on the
 * selected card plays it. After the card's move, changeToOlderChupai works out and animates the
 * older's answer, and overChupai_Older then either lets the girl play again or, after six cards,
 * shows the mokuai to pick up.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
public class BiggirlKpGameService : ViewWindowService {
    public string girlShouPaiPreStr = "biggirlSp_";
    public string bipaiPreStr_girl = "biggirlHpB_";
    public string bipaiPreStr_older = "biggirlLpB_";
    public AnimalPaiModel[] animalPaiModels;
    public GameObject[] showPaiObjs;
    public UISprite[] showPaiSprites;
    public GameObject[] olderShouPaiObjs;
    public GameObject[] olderHandObjs;
    public GameObject showMiddlePaiObj;
    public GameObject girlLeftHandObj;
    public GameObject girlRightHandObj;
    public GameObject paibeiObj_older;
    public GameObject mokuaiObj;
    public PropButtonService propMokBtService;
    public TishiAnimation_Think tishiThink_older;
    public EyeAniamtionService[] eyeAnimations;
    public Vector3[] rotationPai3;
    public Vector3[] rotationPai2;
    public Vector3 rotationPai1;
    public Vector3[] posPai3;
    public Vector3[] posPai2;
    public Vector3 posPai1;
    public Vector3[] posGirlHand3;
    public Vector3[] posGirlHand2;
    public Vector3[] posGirlHand1;
    public Vector3[] mokuaiPos;
    public Vector3 bipaiPos_girl;
    public Vector3 bipaiPos_old;
    public Vector3[] endShowPaiPos;
    private PassTwoData data;   
    private List<int> chuPaiList = new List<int>() { };
    private List<int> girlPaiList = new List<int>() { };
    private List<AnimalPaiModel> girlPaiModelList = new List<AnimalPaiModel>() { };
    private int curChoseId;
    private int clickCount;
    private int nextShowPaiId;
    private bool isCanChupai;
    private bool isPaiMoving;
    private Sequence seq_bipai;
    private Sequence seq_mokuai;

    protected override void OpenInit() {
        base.OpenInit();
        data = PassTwoService.instance.data;
        propMokBtService.init(data.propHadPickupDic[propMokBtService.propId]);
        // The mokuai is placed small at its first position here; its visibility follows
        // isGameOver_kapai.
        setMokuaiShow(data.isGameOver_kapai ? 1 : 0);
        tishiThink_older.closeTishi(false);

        for (int i = 0; i < animalPaiModels.Length; i++) {
            animalPaiModels[i].closeShow();
        }
        // A new game deals the hand once and clears the flag, so later openings take the else
        // branch and resume.
        if (data.isNewGame_kapai) {
            data.isNewGame_kapai = false;
            girlPaiList.Clear();
            chuPaiList.Clear();
            // Only the first animalPaiModels.Length entries of rd are read, so the sequence must
            // be at least that long.
            int[] rd = RandomSequence.GetRandomSequence(4,3,true);;
            for (int i = 0; i < animalPaiModels.Length; i++) {
                girlPaiList.Add(rd[i]);
            }
            // data stores these same List objects rather than copies, so later Add and RemoveAt
            // calls on the fields also update the saved game.
            data.girlPaiList = girlPaiList;
            data.chupaiList = chuPaiList;
        } else {
            girlPaiList = data.girlPaiList;
            chuPaiList = data.chupaiList;
        }
        
        // Because play alternates from the girl, the played count is also the next slot to fill,
        // for example 0 for a fresh game or 2 after one full round.
        nextShowPaiId = chuPaiList.Count;
        girlPaiModelList.Clear();
        // The hand uses the first girlPaiList.Count models. A resumed game with two cards uses
        // models 0 and 1, and the rest stay closed from the loop above.
        for (int i = 0; i < girlPaiList.Count; i++) {
            girlPaiModelList.Add(animalPaiModels[i]);
        }
        setGirlHandPos();
        setGirlPaiPos();
        setOlderPaiShow();
        for (int i = 0; i < showPaiObjs.Length; i++) {
            if (i < chuPaiList.Count) {
                showPaiObjs[i].SetActive(true);
                // Even slots hold the girl's cards and odd slots the older's. For example, slot 3
                // shows bipaiPreStr_older plus the fourth id played.
                showPaiSprites[i].spriteName = (i % 2 == 0 ? bipaiPreStr_girl : bipaiPreStr_older) + chuPaiList[i];
                showPaiObjs[i].transform.localPosition = endShowPaiPos[i];
                showPaiObjs[i].transform.localScale = Vector3.one;
            } else {
                showPaiObjs[i].transform.localScale = new Vector3(0.7f,0.7f,0.7f);
                showPaiObjs[i].SetActive(false);
            }
        }
        if (seq_bipai!= null) {
            seq_bipai.Kill(false);
        }
        setShowOlderHand(2);
        // Six played cards means the game is finished, so the older's back card is hidden.
        // Otherwise it is reset to the older's table spot at scale 0.7.
        if (chuPaiList.Count < 6) {
            paibeiObj_older.SetActive(true);
            paibeiObj_older.transform.localPosition = bipaiPos_old;
            paibeiObj_older.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
        } else {
            paibeiObj_older.SetActive(false);
            if (seq_mokuai != null) {
                seq_mokuai.Kill(true);
            }
        }
        // Selection and turn flags are reset on every open, so a card left selected in an earlier
        // visit is not remembered.
        curChoseId = -1;
        clickCount = 0;
        isCanChupai = true;
        isPaiMoving = false;
    }

    public void buttonClick_clickDesk() {
        // A desk click without a selection is ignored. After one click on a card, it forwards to
        // that card as a further click.
        if (curChoseId == -1) {
            return;
        }
        if (clickCount == 1) {
            girlPaiModelList[curChoseId].buttonClick_kapai();
        }
    }
    /// <summary>
    /// Called with a card's index and its click count, and ignored while a played card is moving.
    /// Clicking a different card resets the old one and selects the new one. A click on the
    /// selected card with count 2 or more plays it, but only when isCanChupai is true, which stays
    /// false until the older has answered.
    /// </summary>
    public void setNowChoseKp(int _index, int _clickCount) {
        if (isPaiMoving) {
            return;
        }
        clickCount = _clickCount;
        if (curChoseId == -1) {
            curChoseId = _index;
        } else if (curChoseId != _index) {
            girlPaiModelList[curChoseId].resetKapai();
            curChoseId = _index;
        } else {
            if (!isCanChupai) {
                return;
            }
            if (_clickCount >= 2) {
                isCanChupai = false;
                // The id and start position are read before the hand lists shrink, because
                // getChupaiPos depends on the current hand size.
                int showPaiId = girlPaiList[_index];
                Vector3 nowShowPaiPos = getChupaiPos(curChoseId);
                curChoseId = -1;
                girlPaiModelList[_index].closeShow();
                showPaiObjs[nextShowPaiId].SetActive(true);
                showPaiObjs[nextShowPaiId].transform.localPosition = nowShowPaiPos;
                showPaiSprites[nextShowPaiId].spriteName = bipaiPreStr_girl + showPaiId;
                chuPaiList.Add(showPaiId);
                // The id list and the model list lose the same index, so they stay aligned.
                // setGirlPaiPos later renumbers the remaining models from 0.
                girlPaiList.RemoveAt(_index);
                data.chupaiList = chuPaiList;
                nextShowPaiId++;
                    Debug.Log("_________________________nextShowPaiId = " + nextShowPaiId);
                // After the girl's third card the counter is 5 (girl 1, older 2, girl 3, older 4,
                // girl 5). The game is therefore flagged over as soon as her last card leaves,
                // before the older's final answer.
                if (nextShowPaiId >= 5) {
                    data.isGameOver_kapai = true;
                }
                girlPaiModelList.RemoveAt(_index);
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_useProp, true, 1);
                // Shrinking and moving to bipaiPos_girl both take 0.3 s. isPaiMoving blocks clicks
                // until the move completes, and only then does the older's turn start.
                showPaiObjs[nextShowPaiId - 1].transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 0.3f);
                isPaiMoving = true;
                showPaiObjs[nextShowPaiId - 1].transform.DOLocalMove(bipaiPos_girl, 0.3f).OnComplete(() => {
                    isPaiMoving = false;
                    setGirlHandPos();
                    setGirlPaiPos();
                    changeToOlderChupai();
                });
                 }
        }
    }
    /// <summary>
    /// The older's id is derived from the girl's latest card, modulo 4. After her first card it is
    /// one lower, after her second one higher, and after her third one lower again. For example, if
    /// she plays 0 first, the answer is (0 - 1 + 4) % 4 = 3. The +4 keeps the result non-negative.
    /// </summary>
    private void changeToOlderChupai() {
        int chupaiId = 0;
        if (nextShowPaiId == 1) {
            chupaiId = (chuPaiList[nextShowPaiId - 1] - 1 + 4) % 4;
        }
        if (nextShowPaiId == 3) {
            chupaiId = (chuPaiList[chuPaiList.Count - 1]  + 1 + 4) % 4;
        }
        if (nextShowPaiId == 5) {
            chupaiId = (chuPaiList[nextShowPaiId - 1] - 1 + 4) % 4;
        }
        chuPaiList.Add(chupaiId);
        data.chupaiList = chuPaiList;
        // The new card starts with zero X scale at the older's spot. It grows back along X after
        // the back card shrinks, which shows as a flip.
        showPaiObjs[nextShowPaiId].transform.localScale = new Vector3(0, 0.7f, 0);
        showPaiObjs[nextShowPaiId].transform.localPosition = bipaiPos_old;
        showPaiObjs[nextShowPaiId].SetActive(true);
        showPaiSprites[nextShowPaiId].spriteName = bipaiPreStr_older + chupaiId;
        if (seq_bipai != null) {
            seq_bipai.Kill(false);
        }
        seq_bipai = DOTween.Sequence();
        seq_bipai.Append(paibeiObj_older.transform.DOScaleX(0, 0.3f));
        seq_bipai.Append(showPaiObjs[nextShowPaiId].transform.DOScaleX(0.7f, 0.3f).SetDelay(0.29f));
        seq_bipai.AppendCallback(playMoveEye);
        seq_bipai.AppendInterval(0.5f);
        // Both the older's card and the girl's previous card move to their final table slots and
        // grow to full scale at the same time.
        seq_bipai.Append(showPaiObjs[nextShowPaiId].transform.DOLocalMove(endShowPaiPos[nextShowPaiId], 0.4f));
        seq_bipai.Join(showPaiObjs[nextShowPaiId].transform.DOScale(Vector3.one, 0.4f));
        seq_bipai.Join(showPaiObjs[nextShowPaiId - 1].transform.DOLocalMove(endShowPaiPos[nextShowPaiId - 1],0.4f));
        seq_bipai.Join(showPaiObjs[nextShowPaiId - 1].transform.DOScale(Vector3.one,0.4f));

        // Before the last round, the older's hands step through poses 1, 0, 1 with the middle
        // card, then 2. The remaining hand cards are updated, and the back card returns to 0.7
        // scale for the next flip.
        if (nextShowPaiId < 5) {
            seq_bipai.AppendInterval(0.5f);
            seq_bipai.AppendCallback(() => {
                setShowOlderHand(1);
            });
            seq_bipai.AppendInterval(0.2f);
            seq_bipai.AppendCallback(() => {
                setShowOlderHand(0);
            });
            seq_bipai.AppendInterval(0.2f);
            seq_bipai.AppendCallback(() => {
                setShowOlderHand(1,true);
                setOlderPaiShow();
            });
            seq_bipai.AppendInterval(0.2f);
            seq_bipai.AppendCallback(() => {
                setShowOlderHand(2);
                paibeiObj_older.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
            });
        }
        seq_bipai.AppendInterval(0.3f);
        seq_bipai.OnComplete(overChupai_Older);
    }
    private void playMoveEye () {
        eyeAnimations[0].play();
        eyeAnimations[1].play();
    }
    private void overChupai_Older() {
        // The counter now also includes the older's card. It reaches 6 only after the last answer,
        // when a hint is shown. After 1 s the mokuai appears small at mokuaiPos[0], and 0.2 s
        // later it appears larger at mokuaiPos[1]. Otherwise the girl may play again.
        nextShowPaiId++;
        if (nextShowPaiId == 6) {
            tishiThink_older.init("你输了,去写信吧!",TishiAnimation_Think.ShowType.Dubai);
            if (seq_mokuai != null) {
                seq_mokuai.Kill(false);
            }
            seq_mokuai = DOTween.Sequence();
            seq_mokuai.AppendInterval(1);
            seq_mokuai.AppendCallback(() => {
                setShowOlderHand(1);
                setMokuaiShow(0);
            });
            seq_mokuai.AppendInterval(0.2f);
            seq_mokuai.AppendCallback(() => {
                setShowOlderHand(2);
                setMokuaiShow(1);
            });
        } else {
            isCanChupai = true;
        }
    }
    public void overEvent_pickUpMokuai() {
        PassTwoService.instance.setGameOverMengjing();
        SetPress();
    }
    private void setMokuaiShow(int _curId) {
        Debug.Log("设置墨块显示 _curId = " + _curId + "   data.isGameOver_kapai = " + data.isGameOver_kapai);
         // Visibility follows isGameOver_kapai, not _curId. _curId only picks a position and
         // scale: 0 gives mokuaiPos[0] at 0.5, and any other value gives mokuaiPos[1] at 0.8.
         mokuaiObj.SetActive(data.isGameOver_kapai);
         if (_curId == 0) {
             mokuaiObj.transform.localPosition = mokuaiPos[0];
             mokuaiObj.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
         } else {
             mokuaiObj.transform.localPosition = mokuaiPos[1];
             mokuaiObj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
         }
    }
    private void setGirlHandPos() {
        // Hands have poses for three and two cards. Any other count, including 1 and 0, uses the
        // posGirlHand1 pair.
        if (girlPaiList.Count == 3) {
            girlLeftHandObj.transform.localPosition = posGirlHand3[0];
            girlRightHandObj.transform.localPosition = posGirlHand3[1];
        } else if (girlPaiList.Count == 2) {
            girlLeftHandObj.transform.localPosition = posGirlHand2[0];
            girlRightHandObj.transform.localPosition = posGirlHand2[1];
        } else {
            girlLeftHandObj.transform.localPosition = posGirlHand1[0];
            girlRightHandObj.transform.localPosition = posGirlHand1[1];
        }
    }


    public void setGirlPaiPos() {
        // Each remaining model is placed and re-initialised with its list position i, a sprite
        // name built from its id, and the rotation for that hand size. An empty hand is left
        // untouched.
        if (girlPaiList.Count == 0) {
            return;
        } else  if (girlPaiList.Count == 3) {
            for (int i = 0; i < 3; i++) {
                girlPaiModelList[i].transform.localPosition = posPai3[i];
                girlPaiModelList[i].init(i,girlShouPaiPreStr + girlPaiList[i],rotationPai3[i]);
            }
        } else if (girlPaiList.Count == 2) {
            for (int i = 0; i < 2; i++) {
                girlPaiModelList[i].transform.localPosition = posPai2[i];
                girlPaiModelList[i].init(i,girlShouPaiPreStr + girlPaiList[i],rotationPai2[i]);
            }
        } else if (girlPaiList.Count == 1) {
                girlPaiModelList[0].transform.localPosition = posPai1;
                girlPaiModelList[0].init(0,girlShouPaiPreStr + girlPaiList[0],rotationPai1);
        }
    }
    private void setShowOlderHand(int _curId, bool _isShowMidPai = false) {
        // Only the hand object at _curId is active, so an id outside the array hides every hand.
        for (int i = 0; i < olderHandObjs.Length; i++) {
            if (i != _curId) {
                olderHandObjs[i].SetActive(false);
            } else {
                olderHandObjs[i].SetActive(true);
            }
        }
        showMiddlePaiObj.SetActive(_isShowMidPai);
    }
    private void setOlderPaiShow() {
        // The older's hand cards disappear as play goes on: two visible before any play, one after
        // two cards, none from four cards on. Counts 1 and 3 leave the display as it was.
        if (chuPaiList.Count == 0) {
            olderShouPaiObjs[0].SetActive(false);
            olderShouPaiObjs[1].SetActive(true);
            olderShouPaiObjs[2].SetActive(true);
        } else if (chuPaiList.Count == 2) {
            olderShouPaiObjs[0].SetActive(false);
            olderShouPaiObjs[1].SetActive(false);
            olderShouPaiObjs[2].SetActive(true);
        } else if (chuPaiList.Count >= 4) {
            olderShouPaiObjs[0].SetActive(false);
            olderShouPaiObjs[1].SetActive(false);
            olderShouPaiObjs[2].SetActive(false);
        }
    }
    private Vector3 getChupaiPos(int _curChoseId) {
        // A played card starts from its hand slot offset by (-36, 50, 0). For example, with two
        // cards left and index 1 it starts at posPai2[1] + (-36, 50, 0).
        Vector3 pos = new Vector3(0,0,0);
            if (girlPaiList.Count == 3) {
                pos = posPai3[_curChoseId] + new Vector3(-36,50,0);
            } else if (girlPaiList.Count == 2) {
                pos = posPai2[_curChoseId] + new Vector3(-36,50,0);
            } else {
                pos = posPai1 + new Vector3(-36,50,0);
            }
        return pos;
    }
}
