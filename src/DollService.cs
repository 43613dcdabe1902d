/*
 * Runs a doll posing puzzle. Five body-part models each hold one integer, and the five are kept
 * together as a comma-separated string that is mirrored into PassTwoData after every change.
 * Confirming compares that string with two target strings and records posture id 3 or 4 in a
 * finished list. Once both ids are recorded, the parts' ray buttons are closed. Every confirm
 * passes the resulting posture id to PassTwoService and the game-over flag to the big desk view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class DollService : MonoBehaviour {

    List<int> finishPostureList = new List<int>();

    public GameObject mainObj;

    public Doll_Head_Model dollModel_Head;
    public Doll_Hand_Model dollModel_RightHand;
    public Doll_Hand_Model dollModel_LeftHand;
    public Doll_Leg_Model dollModel_RightLeg;
    public Doll_Leg_Model dollModel_LeftLeg;

    public GameObject dollQuedingBtObj;

    public string endValue_QinganStr;
    public string endValue_xiaoStr;

    public BigDeskService_passTwo bigDeskService;

    PassTwoData data;
    string curValueStr;
    int[] curValues;
    int finishId;
    bool isGameOver;

    public JumpGameDely jump;

    /// <summary>
    /// Call this before changeValue or buttonClick_sure, because it sets data and curValues.
    /// </summary>
    public void init(PassTwoData _data) {

        data = _data;

        initGame();
        initBT();

    }

    void initBT() {
        jump.Bron();
        jump.LivingBreak();

        // The jump prompt only plays while the puzzle is unfinished.
        if (!isGameOver) jump.PlayShow(null);
    }

    public void Click_jump() {
        //接通
        jump.OverPlayshow();

        // Skips the posing by loading the first target not yet in the saved finished list and
        // confirming it, so two calls record both postures.
        if (!data.finishPostureList.Contains(3)) {

            curValueStr = endValue_QinganStr;
            buttonClick_sure();
            
            return;
        }

        if (!data.finishPostureList.Contains(4)) {

            curValueStr = endValue_xiaoStr;
            buttonClick_sure();
            
            return;
        }


    }

    void initGame() {
        openShow();

        if (data.isNewGame_doll) {

            curValueStr = "0,0,0,0,0";
            finishPostureList.Clear();
            isGameOver = false;
            data.isNewGame_doll = false;
            // A new game writes the all-zero pose and an empty list straight back into the data.
            recodeValue();
        }
        else {
            curValueStr = data.dollValueStr;
            // The list is shared by reference with the data, so later Adds also change the saved
            // list.
            finishPostureList = data.finishPostureList;
            // The puzzle counts as finished when both posture ids are present.
            isGameOver = finishPostureList.Count == 2;
        }

        dollQuedingBtObj.SetActive(!isGameOver);


        // Expects five values in the order head, right hand, left hand, right leg, left leg. Fewer
        // values would index past the array.
        curValues = WYDataConversion.stringToIntArr(curValueStr, ',');

        dollModel_Head.init(curValues[0], isGameOver, this);
        dollModel_RightHand.init(curValues[1], isGameOver, this);
        dollModel_LeftHand.init(curValues[2], isGameOver, this);
        dollModel_RightLeg.init(curValues[3], isGameOver, this);
        dollModel_LeftLeg.init(curValues[4], isGameOver, this);

    }

    void recodeValue() {
        data.dollValueStr = curValueStr;
        data.finishPostureList = finishPostureList;
    }

    public void changeValue(int _index,int _value) {
        curValues[_index] = _value;
        // Rebuilds the whole string from the values. For example, setting index 2 to 3 on
        // 0,0,0,0,0 gives "0,0,3,0,0".
        curValueStr = "" + curValues[0];

        for (int i = 1; i < curValues.Length; i++) {
            curValueStr = curValueStr + "," + curValues[i];
        }

        recodeValue();
    }

    public void buttonClick_sure() {
        if (!isGameOver) {

            // finishId starts at 1 and stays 1 unless checkResult matches a target that is not yet
            // recorded.
            finishId = 1;

            checkResult();
            if (finishPostureList.Count == 2) {
                isGameOver = true;
                dollModel_Head.closeRayButton();
                dollModel_RightHand.closeRayButton();
                dollModel_LeftHand.closeRayButton();
                dollModel_RightLeg.closeRayButton();
                dollModel_LeftLeg.closeRayButton();

            }

            recodeValue();

            PassTwoService.instance.setGirlPosture(finishId);

            bigDeskService.sureDollState(isGameOver);
        }
    }

    /// <summary>
    /// A target that is already in the list leaves finishId at 1, so repeating a pose adds no
    /// duplicate.
    /// </summary>
    void checkResult() {
        if (curValueStr.Equals(endValue_QinganStr)) {
            if (finishPostureList == null || !finishPostureList.Contains(3)) {
                finishId = 3;
                finishPostureList.Add(finishId);
            }
            else {
                if (!finishPostureList.Contains(3)) {
                    finishId = 3;
                    finishPostureList.Add(finishId);
                }
            }
            return;
        }

        if (curValueStr.Equals(endValue_xiaoStr)) {
            if (finishPostureList == null) {
                finishId = 4;
                finishPostureList.Add(finishId);
            }
            else {
                if (!finishPostureList.Contains(4)) {
                    finishId = 4;
                    finishPostureList.Add(finishId);
                }
            }
            return;
        }
    }

    public void openShow() {
        mainObj.SetActive(true);
    }

    public void closeShow() {
        mainObj.SetActive(false);
    }

}
