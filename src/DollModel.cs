/*
 * Base class for doll parts that step through pose ids. init shows the given id and turns ray
 * input off once the game is over, or on otherwise. workoutNextId picks the next id in loop or
 * ping-pong order, and setShow plays a sound and reports index and curID to dollService.
 */
using UnityEngine;

public class DollModel : RayButtonService {

	//变化方式
	public enum ChangeStyle{
		//乒乓
		Pingpong,
		//循环
		Loop,
	}

	//变化方式
	public ChangeStyle changeStyle;
	//PolygonCollider2D 外接碰撞器
	public PolygonCollider2D[] polygonCollider2D;
	//GameManager 启动服务 按钮下标
	public int index;
	//当前的模型id
	public int curID;
	//最大模型id
	public int maxID;
	//前缀字段 判断当前射线是否是这个物体
	public string nameStr;

	private bool isAdd;

	protected DollService dollService;
		
	public virtual void init(int _curId,bool _isGameOver,DollService _curDollService){
		curID=_curId;
		dollService=_curDollService;
            setShow();
        
		if (_isGameOver) {
			closeRayButton();
			return;
		}
		openRayButton();
	}

	//计算下一个id的数据值
	public virtual void workoutNextId(){
	
		// A maxID of 0 means there is one pose, so the id never changes.
		if(maxID==0){
			return;
		}
		//循环模式
		if (changeStyle == ChangeStyle.Loop) {
			curID++;
			// Loop order wraps after maxID: with maxID 3 the ids run 0, 1, 2, 3, 0.
			curID %= maxID + 1;
			return;
		}

		// Ping-pong order turns round at each end: with maxID 2, starting from 0 gives 1, 2, 1, 0,
		// 1. isAdd starts false, so from a middle id the first step goes down.
		if(curID==maxID){
			isAdd=false;
		}else if(curID==0){
			isAdd=true;
		}
		if(isAdd){
			curID++;
		}else{
			curID--;
		}
	}

	protected virtual void setShow(){
		GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_wood2);
		dollService.changeValue(index,curID);
	}

	
}
