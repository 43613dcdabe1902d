/*
 * Implements a recycling list that shows dataCount entries with at most listView_FitCount+5 item
 * objects. Data 0 and data dataCount-1 each keep their own item, firstItem and lastItem. The
 * entries between them share a ring of variable_items. initItem builds, binds and places every
 * item. WYRepeatUseMove then calls the drag methods as the panel moves; these shift dataNumber,
 * the first data index in the ring, and itemNumber, the ring slot that holds it. resetItem then
 * rebinds only the slots whose data changed.
 */
using UnityEngine;
using System.Collections.Generic;

public class WYRepeatUseList : WYDefaultList
{
	public WYItem firstItem;
	public WYItem lastItem;
	/// <summary>
	/// The ring size, equal to needItemsCount-2, because the two end items are not in the ring.
	/// </summary>
	public int variableItemsCount;
	public bool isMove;
	public float listView_OldPosition;
	/// <summary>
	/// Starts at 1 after a reset, because data 0 belongs to firstItem.
	/// </summary>
	public int dataNumber;
	public int itemNumber;
	public List<WYItem> variable_items=new List<WYItem>();
	Vector3 v;
	protected override void initItem ()
	{
		isMove=false;
		// The scroll position resets when listReset is everyTime, or when it is inView and isReset
		// is set.
		if(listReset == ListReset.everyTime ||(listReset==ListReset.inView && isReset)){
			parents_panel.transform.localPosition=listView_BeginPosition;
			parents_panel.clipOffset=new Vector2(0,0);
			parents_scrollView.ResetPosition();
		}
		variable_items.Clear();
		int needItemsCount=0;
		WYItem childItem;
		for(int i=0;i<(items.Count);i++){
			items[i].gameObject.SetActive(false);
		}
		needItemsCount = 0;
		// For example, with FitCount 6 and dataCount 100 the list uses 11 items and the ring holds
		// 9. With dataCount 4 it uses 4 items and the ring holds 2.
		if(dataCount>listView_FitCount+5){
			needItemsCount=listView_FitCount+5;
		}else{
			needItemsCount=dataCount;
		}
		// With no data, every item stays hidden and isMove stays false, so WYRepeatUseMove does
		// nothing.
		if(needItemsCount==0){
			return;
		}
		for(int i=0;i<needItemsCount;i++){
			if(i<items.Count){
				items[i].gameObject.SetActive(true);
			}else{
				GameObject itemComponent=Instantiate(itemPref);
				itemComponent.transform.parent=parents_panel.transform;
				itemComponent.transform.localEulerAngles=new Vector3(0,0,0);
				itemComponent.transform.localScale=new Vector3(1,1,1);
				childItem=itemComponent.GetComponent("WYItem") as WYItem;
				items.Add(childItem);
			}
		}
		variableItemsCount = needItemsCount-2;
		firstItem=items[0];
		firstItem.changeContent(0,datas[0],this);
		firstItem.gameObject.transform.localPosition=datas[0].position;
		lastItem=items[needItemsCount-1];
		lastItem.changeContent(dataCount-1,datas[dataCount-1],this);
		lastItem.gameObject.transform.localPosition=datas[dataCount-1].position;
		for(int i=1;i<(needItemsCount-1);i++){
			variable_items.Add(items[i]);
			items[i].changeContent(i,datas[i],this);
			items[i].gameObject.transform.localPosition=datas[i].position;
		}
		// dataNumber and itemNumber are reset only on this path. Otherwise the ring keeps the
		// window it had before.
		if(listReset == ListReset.everyTime ||(listReset==ListReset.inView && isReset)){
			isReset=true;
			parents_scrollView.ResetPosition();
			listView_OldPosition=movement==WYDefaultList.Movement.Vertical?parents_panel.transform.localPosition.y:parents_panel.transform.localPosition.x;
			dataNumber = 1;
			itemNumber = 0;
		}
		isMove=true;
	}
	
	public virtual void dragDownItem(){
		if(movement==WYDefaultList.Movement.Horizontal){
			return;
		}
		if(variableItemsCount==0){
			return;
		}
		for(int i=0;i<variableItemsCount;i++){
			v=variable_items[i].transform.localPosition;
			v.y-=parents_panel.clipOffset.y;
			// Each ring item that sits more than half the view plus one item beyond the lower edge
			// shifts the window back by one. The window never moves below data 1.
			if(v.y<-(listView_Scale/2+itemHeight)){
				if(dataNumber-1>0){
					dataNumber--;
					// Adding variableItemsCount keeps the modulo non-negative. For example, with a
					// ring of 9, slot 0 steps back to slot 8.
					itemNumber = (itemNumber-1+variableItemsCount)%(variableItemsCount);
				}
			}
		}
		resetItem(dataNumber,itemNumber);
	}
	public virtual void dragUpItem(){
		if(movement==WYDefaultList.Movement.Horizontal){
			return;
		}
		if(variableItemsCount==0){
			return;
		}
		for(int i=0;i<variableItemsCount;i++){
			v=variable_items[i].transform.localPosition;
			v.y-=parents_panel.clipOffset.y;
			if(v.y>(listView_Scale/2+itemHeight)){
				// Caps the ring so that its last index stays below dataCount-1, which lastItem
				// shows. With dataCount 100 and a ring of 9, dataNumber stops at 90, covering data
				// 90 to 98.
				if(dataNumber+variableItemsCount<dataCount-1){
					itemNumber = (itemNumber+1+variableItemsCount)%(variableItemsCount);
					dataNumber++;
				}
			}
		}
		resetItem(dataNumber,itemNumber);
	}
	public virtual void dragLeftItem(){
		if(movement==WYDefaultList.Movement.Vertical){
			return;
		}
		if(variableItemsCount==0){
			return;
		}
		for(int i=0;i<variableItemsCount;i++){
			v=variable_items[i].transform.localPosition;
			v.x-=parents_panel.clipOffset.x;
			// Horizontal lists also use itemHeight as the item extent along the scroll axis.
			if(v.x<-(listView_Scale/2+itemHeight)){
				if(dataNumber+variableItemsCount<dataCount-1){
					itemNumber = (itemNumber+1+variableItemsCount)%(variableItemsCount);
					dataNumber++;
				}
			}
		}
		resetItem(dataNumber,itemNumber);
	}
	public virtual void dragRightItem(){
		if(movement==WYDefaultList.Movement.Vertical){
			return;
		}
		if(variableItemsCount==0){
			return;
		}
		for(int i=0;i<variableItemsCount;i++){
			v=variable_items[i].transform.localPosition;
			v.x-=parents_panel.clipOffset.x;
			if(v.x>(listView_Scale/2+itemHeight)){
				if(dataNumber-1>0){
					dataNumber--;
					itemNumber = (itemNumber-1+variableItemsCount)%(variableItemsCount);
				}
			}
		}
		resetItem(dataNumber,itemNumber);
	}
	/// <summary>
	/// Walks the ring from slot itn and binds data dn, dn+1, and so on, placing each item at its
	/// data position. For example, dn=5 and itn=3 with a ring of 9 gives slot 3 data 5, slot 4 data
	/// 6, and slot 2 data 13. Data at or past dataCount-1 is skipped, and slots already showing
	/// their data are left alone.
	/// </summary>
	public virtual void resetItem(int dn,int itn){
		if(variableItemsCount==0){
			return;
		}
		itn%=variableItemsCount;
		for(int i=0;i<variableItemsCount;i++){
			if(dn<dataCount-1){
				if(variable_items[itn].dataIndex!=dn){
					variable_items[itn].transform.localPosition=datas[dn].position;
					variable_items[itn].changeContent(dn,datas[dn],this);
				}
			}
			dn++;
			itn = (itn+1)%variableItemsCount;
		}
	}
	public void resetItem(){
		resetItem(dataNumber,itemNumber);
	}
}
