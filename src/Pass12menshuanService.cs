/*
 * Holds pieces of the door-latch puzzle. One is a two-child display that toggles between a filled
 * and an empty child. Another is a press button that swaps its press and release objects and plays
 * a sound. A window starts its game on every open and refreshes the level and chat when it closes.
 * The box-2 combination game loads roller locks from save, checks them against a target and writes
 * their positions back.
 */
using System.Collections.Generic;
using UnityEngine;

public class pass12_mushuan_service : MonoBehaviour
{
    GameObject _have;
    GameObject _null;

    public bool _isnull { get; set; }


    public void ChageState(bool _istop)
    {
        // Passing true shows the empty child, and false shows the filled one.
        _isnull = _istop;
        FlashState();
    }

    void FlashState()
    {
        if (_isnull)
        {
            _null.SetActive(true);
            _have.SetActive(false);
        }
        else
        {
            _null.SetActive(false);
            _have.SetActive(true);
        }
    }

    /// <summary>
    /// Child 0 is taken as `_have` and child 1 as `_null`. Init must run before ChageState, since
    /// it is what assigns both.
    /// </summary>
    public void Init()
    {
        _have = transform.GetChild(0).gameObject;
        _null = transform.GetChild(1).gameObject;
        _isnull = false;
        FlashState();
    }
}
public class pass12menshuan_Btn : MonoBehaviour
{
    public GameObject _press;
    public GameObject _relese;
    public UIEventTrigger trigger;
    void Start()
    {
        // Calling Taiqi first makes the button start in its released look before the press and
        // release handlers are added.
        Taiqi();
        trigger.onPress.Add(new EventDelegate(Anxia));
        trigger.onRelease.Add(new EventDelegate(Taiqi));
    }
    public void Anxia()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_muzhizhuandong,
                        false);
        // Pressing hides `_press` and shows `_relese`, and Taiqi restores the opposite pair.
        _press.SetActive(false);
        _relese.SetActive(true);
    }
    public void Taiqi()
    {
        _press.SetActive(true);
        _relese.SetActive(false);
    }  
}



public class Pass12MenshuanService : ViewWindowService, IInit
{
    [Space(20)]
    Pass12_Data_New data_New;

    [Space(10)]
    public GameControl_Pass12menshuan _game;
    protected override void OpenInit()
    {
        data_New = Pass12Service_New.instance.data;
        First_GameInit();
        TwoInit();
        _game.StartGame();
    }     
    public override void CloseShow(bool isReturnRoLastView = true)
    {
        // After the base close, the level's ShifaInit and the chat Init run to bring the scene
        // back in line with the saved data.
        base.CloseShow(isReturnRoLastView);
        Pass12Service_New.instance.ShifaInit();
        Pass12Service_New.instance._chatservice.Init();
    }
    public void  First_GameInit(){}
    public void TwoInit(){}
}




public class GameControl_Pass12_Shujia : GameControl_
{
    /// <summary>
    /// `_startString` seeds the saved values on first entry, and `_curstring` is the target each
    /// roller lock must match.
    /// </summary>
    public List<int> _startString;
    public List<int> _curstring;
    [Space(20)]
    public List<RollerLockService>_list_moulde;

    public Pass12_Data_New data;
    protected override void GameInit()
    {
        data = Pass12Service_New.instance.data;
        OpenShow();
        ItemsAni.SmallAni_Scale(transform,0.3f);
    }

    protected override void DataInit()
    {
        // First entry copies the start values into `_box2_data` and clears the flag. Both branches
        // then load the locks from `_box2_data`. For example, start values [1,2,3] initialise the
        // three locks to 1, 2 and 3.
        if (data._is_first_enterbox2)
        {
            data._is_first_enterbox2 = false;
            for (int i = 0; i < _startString.Count; i++)
            {
                data._box2_data[i] = _startString[i];
            }
            RecordMiniGameData();
        }
        else
        {
            RecordMiniGameData();
        }
    }

    protected override void GameOver()
    {
        // The game hides itself, records the solved flag and opens box 2. That flag is what makes
        // Pass12ShujiaService.TwoInit close the game later.
        gameObject.SetActive(false);
        data._is_box2_gameover = true;
        Pass12Service_New.instance._Pass12ShujiaService.OpenBox2();
    }
     
    public void GameOver_Interface(int _index)
    {
        // Roller positions are saved before OverGame runs.
        SaveMiniGameData();
        OverGame();
    }
    protected override bool IsGameOver()
    {
        // For example, with target [3,1,4] and lock ids [3,1,2], the check fails at i = 2. An
        // empty target returns true. There must be at least as many locks as target entries.
        for (int i = 0; i < _curstring.Count; i++)
        {
            if (_list_moulde[i].curId != _curstring[i])
            {
                return false;
            }
        }
        return true;
    }

    public override void SaveMiniGameData()
    {
        for (int i = 0; i < _curstring.Count; i++)
        {
            // This loop runs to `_curstring.Count`, while RecordMiniGameData runs to
            // `_list_moulde.Count`. Both read and write `_box2_data` by the same index.
            data._box2_data[i] = _list_moulde[i].curId;
        }
    }

    protected override void RecordMiniGameData()
    {
        for (int i = 0; i < _list_moulde.Count; i++)
        {
            _list_moulde[i].init(data._box2_data[i]);
        }
    }
}
