/*
 * A clickable symbol that steps through sprites "tongjing_01" to "tongjing_08", skipping names in
 * _removeList, and reports each step to _game. FuwneInit must run before Start, because it fetches
 * the button and sprite that Start and later clicks use.
 */
using System.Collections.Generic;
using UnityEngine;

public class Fuwne : MonoBehaviour {

    public List<string> _removeList;
    public GameControl_Pass6tongjing _game;
    public int GetCurIndex{
        get{
            return _curindx;
        }
    }
    private int _curindx;
    UIButton button;
    UISprite sprite;

    private void Awake()
    {
        
    }
    void Start()
    {
        
        EventDelegate ent = new EventDelegate(()=>{Btn_Click();});
        button.onClick.Add(ent);
    }

    void Btn_Click(){

        // A click counts only after both item flags are set and while the puzzle is unfinished.
        if (_game.data._is_useitem600 && _game.data._is_useitem603 && _game.data._is_tongjingjiemiOver == false)
        {
            if (_curindx == 7)
            {
                // Wraps after 7: 7 becomes -1, then 0, which shows "tongjing_01".
                _curindx = -1;
                
            }
            _curindx++;
            
            changespirte(_curindx);
            _game.OverGame();
            _game.SaveMiniGameData();
        }
    }


    void changespirte(int _index){
        // A removed name triggers another Btn_Click, so the index keeps advancing, calling
        // OverGame and saving on each hop.
        if (_removeList.Contains("tongjing_0" + (_index + 1).ToString()))
        {
            Btn_Click();
            
        }
        else
        {
            sprite.spriteName = "tongjing_0" + (_index + 1).ToString();
        }
    }

    public void FuwneInit(int index){
        button = GetComponent<UIButton>();
        sprite = transform.GetChild(0).GetComponent<UISprite>();
        _curindx = index;
        sprite.spriteName = "tongjing_0" + (index + 1).ToString();
    }
}
