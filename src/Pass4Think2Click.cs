/*
 * One tile of the Think2 puzzle, moved between the positions in _list_moveing by its Index. Index
 * counts down to 0, which marks the tile solved, and wraps from 0 back to the last position.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Pass4Think2Click : MonoBehaviour
{
    public List<GameObject> _list_moveing;
    public int Id;
    public int Index { get; set; }
    public bool Isover { get; set; }
    UIButton button;
    [Space(20)]
    public GameControl_Think2Service gameControl;

    private void Awake()
    {
        // Awake runs before Start, so the button exists when Start registers Btn_Click on it.
        button = transform.GetChild(0).GetComponent<UIButton>();
    }

    private void Start()
    {
        EventDelegate _eventDelegate = new EventDelegate(Btn_Click);
        button.onClick.Add(_eventDelegate);
    }

    public void Init(int index)
    {
        Index = index;
        Isover = false;
        Move(Index);
       
    }
    private void Btn_Click()
    {        
        // Steps tiles 0 through Id, saves all indexes, then lets the controller check for
        // completion.
        gameControl.ClicksClick(Id);
        gameControl.SaveMiniGameData();
        gameControl.OverGame();
    }

    public void Clicktheitem()
    {
        Isover = false;
        if (Index > 0)
        {
            Index--;
            if(Index==0)
            {
                Isover = true;
            }
            Move( Index);
        }
        else if (Index == 0)
        {
            // Example with three positions: 1 steps to 0 and sets Isover, and the next click wraps
            // to 2 with Isover cleared.
            Index = _list_moveing.Count - 1;
            Move( Index);
        }
    }

    public void Move(int _index,bool _isani=true)
    {
        // With _isani false nothing moves.
        if(_isani)
        {
            transform.DOMove(_list_moveing[_index].transform.position, 0.3f);
        }


    }
}
