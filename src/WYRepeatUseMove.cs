/*
 * Checks the list panel every physics step. Once the panel has moved 1 unit or more since the
 * stored position, it calls wList's drag method for that direction and stores the new position. It
 * does nothing until initItem sets isMove.
 */
using UnityEngine;

public class WYRepeatUseMove : MonoBehaviour
{
	public WYRepeatUseList wList;
	protected  void FixedUpdate ()
	{
		if(!wList.isMove){
			return;
		}
		if(wList.movement==WYDefaultList.Movement.Vertical){
			if(Mathf.Abs(wList.listView_OldPosition-wList.parents_panel.transform.localPosition.y)<1){
				return;
			}
			if(wList.listView_OldPosition<wList.parents_panel.transform.localPosition.y){
				wList.dragUpItem();
			}else{
				wList.dragDownItem();
			}
			wList.listView_OldPosition=wList.parents_panel.transform.localPosition.y;
		}else{
			if(Mathf.Abs(wList.listView_OldPosition-wList.parents_panel.transform.localPosition.x)<1){
				return ;
			}
			if(wList.listView_OldPosition>wList.parents_panel.transform.localPosition.x){
				wList.dragLeftItem();
			}else{
				wList.dragRightItem();
			}
			wList.listView_OldPosition=wList.parents_panel.transform.localPosition.x;
		}
	}
}
