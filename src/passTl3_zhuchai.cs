/*
 * Steps an object through the x positions in _list_pos, with a 0.3 s tween for each step.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class passTl3_zhuchai : MonoBehaviour
{
    public List<float> _list_pos ;
    public int _curindex;

    public void MoveNext()
    {
        // Only indices 0 to 4 are moved to. At index 5 the index wraps to 0 and the call repeats,
        // so the piece returns to _list_pos[0] with _curindex set to 1.
        if (_curindex<5)
        {
            transform.DOLocalMoveX(_list_pos[_curindex],0.3f);
            _curindex++;
        }
        else
        {
            _curindex = 0;
            MoveNext();
        }
    }

    public void Init()
    {
        _curindex = 0;
        MoveNext();
    }
}
