/*
 * Controller for the torn-paper puzzle, where fragments (BreakPapersDrag) are dragged into slots
 * (BreakPapersJiance). Progress lives in Pass4Data as a saved position for each fragment and, for
 * each slot, the id of the fragment it holds or -1. GameInit resets the shared drag state and
 * leaves all fragments loose. DataInit then tweens them to their saved positions, restores slot
 * parents and replays the end state if the puzzle is already solved. JumpGame places the _list_cur
 * fragments into the slots by index, then saves and ends the game.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameControl_Pass4BreakPapers : GameControl_
{
    [Header("碎片s")]
    public List<BreakPapersDrag> _list_suipian;
    public GameObject _startPos;
    public List<BreakPapersJiance> _list_jiance;
    [Space(30)]
    public BreakPapersJiance _curJiance;
    private BreakPapersJiance _duibijiance;
    public BreakPapersDrag _curBPD;

    public GameObject _JianceParent;
    public GameObject _SuipianParent;

    public GameObject _aa;

    public Pass4Data data;

    [Space(30)]
    public List<BreakPapersDrag> _list_cur;
   
    protected override void GameInit()
	{
        data=Pass4Service.instance.data;
        _curJiance=null;
        _duibijiance=null;
        _curBPD=null;
        // Slot colliders start disabled and are only enabled during a drag.
        CloseBox();
        for (int i = 0; i < _list_suipian.Count; i++)
        {
            _list_suipian[i].Init();
        }

        for (int i = 0; i < _list_suipian.Count; i++)
        {
            _list_suipian[i].GetComponent<Collider>().enabled=true;
        }

    }

    protected override void DataInit()
	{
        // On first entry, every fragment's saved position is set to the start point before the
        // restore, so all fragments gather there.
        if(data._is_FistEnterPinTuGame)
        {
            data._is_FistEnterPinTuGame=false;
            for (int i = 0; i < _list_suipian.Count; i++)
            {
               data._suipianPos[i]=_startPos.transform.position;
            }

            RecordMiniGameData();
        }
        else
        {
            RecordMiniGameData();
        }
        // Restoring parents uses the saved SpId as an index into _list_suipian, so SpId values
        // must match list positions.
        RecordJianceData();
        if(data._is_pintuGameOver)
        {
            GameOver();
        }
    }

    protected override void GameOver()
	{
        Pass4Service.instance.GetWriteDeskPanel()._Jump.OverPlayshow();

        for (int i = 0; i < _list_suipian.Count; i++)
        {
            _list_suipian[i].GetComponent<Collider>().enabled=false;
        }

        ItemsAni.SmallAni_Scale(_JianceParent.transform,0.3f);

        // Every direct child of _SuipianParent tweens to the start point offset by (-220, -220)
        // over 0.6 s.
        for (int i = 0; i < _SuipianParent.transform.childCount; i++)
        {
            _SuipianParent.transform.GetChild(i).DOMove(_startPos.transform.position-new Vector3(220,220),0.6f);
        }
    }

    protected override bool IsGameOver()
    {
        int tempCount=0;
        for (int i = 0; i < _list_jiance.Count; i++)
        {
            // Any empty slot ends the check early as not solved.
            if(_list_jiance[i].transform.childCount==0)
            {
                return false;
            }
            // Only the first child of a slot is checked.
            if(_list_jiance[i].transform.GetChild(0).GetComponent<BreakPapersDrag>().SpId==_list_jiance[i]._curId)
            {
                tempCount++;
            }
        }
        // Example: with 6 slots all filled but one holding the wrong fragment, tempCount is 5 and
        // the result is false. A true result also sets the saved solved flag.
        if(tempCount==_list_jiance.Count)
        {
            data._is_pintuGameOver=true;
            return true;
        }
        return false;
    }

    public void CenterItemInit()
    {
        _curJiance=null;
        _curBPD=null;
    }

    public override void SaveMiniGameData()
    {
        for (int i = 0; i < _list_suipian.Count; i++)
        {
            // Saves world positions, which matches the world-space DOMove used to restore them.
            data._suipianPos[i]=_list_suipian[i].GetPos;
        }
    }

    protected override void RecordMiniGameData()
    {
        for (int i = 0; i < _list_suipian.Count; i++)
        {
            // Tweens over 0.6 s instead of snapping.
            _list_suipian[i].transform.DOMove(Pass4Service.instance.data._suipianPos[i],0.6f);
        }
    }

    public void CloseBox()
    {
        
        for (int i = 0; i < _list_jiance.Count; i++)
        {
            _list_jiance[i].GetComponent<BoxCollider>().enabled=false;
        }
    }

    public void OpenBox()
    {
         for (int i = 0; i < _list_jiance.Count; i++)
        {
            _list_jiance[i].GetComponent<BoxCollider>().enabled=true;
        }
    }

    public void SaveJianceData()
    {
        for (int i = 0; i < _list_jiance.Count; i++)
        {
            if(_list_jiance[i].transform.childCount==0)
            {
                // -1 marks an empty slot, and RecordJianceData skips it.
                data._suipianParetn[i]=-1;
            }
            else
            {
                data._suipianParetn[i]=_list_jiance[i].transform.GetChild(0).GetComponent<BreakPapersDrag>().SpId;
            }
        }
    }

    public void RecordJianceData()
    {
        for (int i = 0; i < _list_jiance.Count; i++)
        {
            if(data._suipianParetn[i]!=-1)
            {
                // Only restores the parent; positions come from the separate position data.
                _list_suipian[data._suipianParetn[i]].transform.SetParent(_list_jiance[i].transform);
            }
        }
    }

    public override void JumpGame()
    {
        Sequence sequence = DOTween.Sequence();

        sequence.AppendCallback(delegate{
            for (int i = 0; i <_list_jiance.Count; i++)
        {
            if(_list_jiance[i].transform.childCount!=0)
            {
                // Any fragment already in the slot is moved to the controller first, so the
                // _list_cur fragment becomes the slot's first child.
                _list_jiance[i].transform.GetChild(0).SetParent(transform);
            }

            _list_cur[i].transform.SetParent(_list_jiance[i].transform);
            _list_cur[i].transform.DOMove(_list_jiance[i].transform.position,0.6f);
        }
        });
        // Waits for the 0.6 s moves to finish before saving, so the saved positions are the slot
        // positions.
        sequence.AppendInterval(0.6f);
        sequence.AppendCallback(delegate{
            
            SaveMiniGameData();
            SaveJianceData();
            OverGame();
        });
            
        
        // Runs immediately, not inside the sequence.
        Pass4Service.instance.GetWriteDeskPanel()._Jump.OverPlayshow();
    }

    private void DuibiFuzhi()
    {

    }
}
