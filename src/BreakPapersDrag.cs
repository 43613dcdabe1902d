/*
 * Drag behaviour for one paper fragment in the puzzle run by GameControl_Pass4BreakPapers, which
 * holds the shared state: the slot under the drag marker (_curJiance), the fragment being dragged
 * and the saved data. A drag detaches the fragment to the controller and enables the slot
 * colliders. While dragging, the marker _aa follows the fragment so slot triggers can set
 * _curJiance. On release the fragment either stays loose or tweens into a matching empty slot, and
 * then positions and slot contents are saved.
 */
using DG.Tweening;
using UnityEngine;

public class BreakPapersDrag : ItemsDrag
{
    /// <summary>
    /// Fragment id. It is compared with a slot's _curId to judge a correct placement, and it is the
    /// value stored in the saved slot data.
    /// </summary>
    public int SpId;
    public BodyType _boddtype;
    private Transform _parentTransform;
    public Vector3 GetPos
    {
        get
        {
            return transform.position;
        }
    }
    /// <summary>
    /// Tweens to the slot over 0.45 s. The re-parent, the position save and OverGame run only when
    /// the tween completes, so anything saved earlier still sees the old position.
    /// </summary>
    private void MoveToCurPos(Vector3 _topos,Transform _parenTran)
    {
        _isfnagzhi=true;
        transform.DOMove(_topos, 0.45f).OnComplete(delegate { ChangeParent(_parenTran);gameControl_Pass4BreakPapers.SaveMiniGameData();gameControl_Pass4BreakPapers.OverGame();});  
    }

    public bool _isfnagzhi;
    public GameControl_Pass4BreakPapers gameControl_Pass4BreakPapers;


    private void ChangeParent(Transform _parentTran)
    {
        // The slot is checked again when the tween completes. If another fragment filled it in the
        // meantime, this fragment keeps its current parent.
        if(_parentTran.childCount<1)
        {
            transform.SetParent(_parentTran);
            _parentTransform=_parentTran;
            
        }

        // Slot contents are saved whether or not the parent changed.
        gameControl_Pass4BreakPapers.SaveJianceData();
    }

    private void SSetParent(Transform _trna)
    {
        transform.SetParent(_trna);
        gameControl_Pass4BreakPapers.SaveJianceData();
    }

    protected override void OnDragEnd()
    {
        // Once the puzzle is marked solved, drops are ignored.
        if(!gameControl_Pass4BreakPapers.data._is_pintuGameOver)
        {
            // With no slot under the marker, the fragment stays a loose child of the controller.
            if(gameControl_Pass4BreakPapers._curJiance==null)
            {
                SSetParent(gameControl_Pass4BreakPapers.transform);
            }
            else
            {
                EndDothings();
            }
            gameControl_Pass4BreakPapers.SaveMiniGameData();
            // Slot colliders are disabled again, so slots only report while something is being
            // dragged.
            gameControl_Pass4BreakPapers.CloseBox();
        }
    }

    public void EndDothings()
    {
        // A slot is accepted only if it is empty and has the same BodyType. Otherwise nothing
        // happens and the fragment stays where it was dropped, under the controller.
        if(gameControl_Pass4BreakPapers._curJiance!=null && gameControl_Pass4BreakPapers._curJiance.transform.childCount<1 && gameControl_Pass4BreakPapers._curJiance._bodetype==_boddtype)
            {
                MoveToCurPos(gameControl_Pass4BreakPapers._curJiance.GetPos,gameControl_Pass4BreakPapers._curJiance.transform);
                // With a wrong id the fragment is re-parented to the controller at once, while the
                // tween started above keeps running to the slot position.
                if(gameControl_Pass4BreakPapers._curJiance._curId!=SpId)
                {
                   SSetParent(gameControl_Pass4BreakPapers.transform);
                    
                }
            }
    }

    protected override void OnDragStart() 
    { 
        if(!gameControl_Pass4BreakPapers.data._is_pintuGameOver)
        {
            _isfnagzhi=false;
            gameControl_Pass4BreakPapers._curBPD=this;
            gameControl_Pass4BreakPapers.OpenBox();
            // Detaching before the drag frees any slot the fragment was in. _curJiance is reset so
            // a slot left over from an earlier drag is not used.
            SSetParent(gameControl_Pass4BreakPapers.transform);
            gameControl_Pass4BreakPapers._curJiance=null;
        }
    }

    protected override void OnDrag() 
    { 
        if(!gameControl_Pass4BreakPapers.data._is_pintuGameOver)
        {
            base.OnDrag();
            // Moving _aa along with the fragment is what lets the BreakPapersJiance triggers
            // detect the drag.
            gameControl_Pass4BreakPapers._aa.transform.position=transform.position;
        }
    }

    
    public void Init()
    {
        _isfnagzhi=false;
        // Leaves the fragment loose under the controller; DataInit later restores the saved slot
        // parents.
        transform.SetParent(gameControl_Pass4BreakPapers.transform);
    }

    
}
