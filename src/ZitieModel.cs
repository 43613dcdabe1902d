/*
 * A draggable piece that snaps into a target slot. ZitieziType holds a piece's saved position,
 * depth and placed flag. A press whose hit name contains nameStr notifies ZitieService and records
 * the start touch and position. A drag moves the piece by the touch delta, clamped to the limit
 * box. A release within maxDis of endLPos snaps and locks the piece, then reports its position
 * back to the service. setFirstShowPos scatters the piece at random and registers the new state.
 */
using UnityEngine;

[System.Serializable]
public class ZitieziType
{
	public Vector3 pos;
	public bool isEndMove;
	public int depth;
}
public class ZitieModel : RayButtonService
{
	public int index;
	public PolygonCollider2D polygonCollider2D;
	public UISprite sprite;
	public string nameStr;
	public GameObject moveObj;
	public float maxDis=20;
	public Vector3 endLPos;
	public Vector2 leftLimLPos;
	public Vector2 rightLimLPos;

	private ZitieService zitieService;

	private Vector3 curLPos;
	private Vector3 dragBeginV;
	private Vector3 moveObjBeginLPos;
	private bool isMoveEnd;

	//初始化方法
	public void init(ZitieziType _zitieType,ZitieService _zitieService){
		zitieService = _zitieService;
		isMoveEnd = _zitieType.isEndMove;
		setLocalPos (_zitieType.pos);
		setSpriteDepth (_zitieType.depth);
		if (_zitieType.isEndMove) {
			closeRayButton ();
		} else {
			openRayButton ();
		}
	}

	//设置初次显示位置方法
	public void setFirstShowPos(int _depth,Vector3 _limLeftV,Vector3 _limRightV,ZitieService _zitieService){
		// setFirstShowPos may run before init, so the service is taken from here when none is set
		// yet.
		if (zitieService == null) {
			zitieService = _zitieService;
		}

		Vector3 startPos = new Vector3 (0,0,0);
		startPos.x = Random.Range (_limLeftV.x,_limRightV.x);
		startPos.y = Random.Range (_limLeftV.y,_limRightV.y);
		Vector3 showPos = startPos;
		// If the piece is within maxDis of its slot, each axis is pushed maxDis away from endLPos:
		// with maxDis 20, endLPos.x 100 and a random x of 90, x becomes 70.
		if (cheEndPos ()) {
			if(showPos.x <= endLPos.x){
				showPos.x = startPos.x - maxDis;
			}else{
				showPos.x = startPos.x + maxDis;
			}

			if(startPos.y <= endLPos.y){
				showPos.y = startPos.y - maxDis;
			}else{
				showPos.y = startPos.y + maxDis;
			}
		}
		setLocalPos (showPos);
		setSpriteDepth (_depth);

		openRayButton ();
		isMoveEnd = false;
		// A new record with isEndMove false is sent to the service, so the scattered piece counts
		// as unplaced.
		ZitieziType tempZitie = new ZitieziType ();
		tempZitie.depth = _depth;
		tempZitie.pos = showPos;
		tempZitie.isEndMove = isMoveEnd;
		zitieService.setAddNewModel (index,tempZitie);
	}

	//设置归位显示
	public void setEndShow(int depth){
		setLocalPos (endLPos);
		setSpriteDepth (depth);
	}

	//重写关闭点击方法
	public override void closeRayButton ()
	{
		base.closeRayButton ();
		// The collider is toggled together with the button, so a placed piece no longer receives
		// raycast hits.
		polygonCollider2D.enabled = false;
	}

	//重写开启点击方法
	public override void openRayButton ()
	{
		base.openRayButton ();
		polygonCollider2D.enabled = true;
	}

	//设置depth方法
	public void setSpriteDepth(int _depth){
		sprite.depth = _depth;
	}

	//重写按下处理事件
	protected override void pressBeginEvent ()
	{
		base.pressBeginEvent ();

		if (buttonHit.transform != null) {

			// Only hits whose name contains nameStr act, so this piece ignores presses on other
			// pieces.
			if(buttonHit.transform.name.Contains(nameStr)){
				//初次激活孔检测物体
				zitieService.beginClickResidualPage (index);
				//设置值
				dragBeginV = touchPosition;
				moveObjBeginLPos = moveObj.transform.localPosition;
			}
		}
	}

	//重写按压事件
	protected override void pressDownEvent ()
	{
		base.pressDownEvent ();

		if (buttonHit.transform != null) {
			if(buttonHit.transform.name.Contains(nameStr)){
				//设置当前值
				curLPos = moveObjBeginLPos + (touchPosition - dragBeginV);
				setShowLPos (curLPos);
			}
		}
	}

	//重写松开事件
	protected override void releaseEvent ()
	{
		base.releaseEvent ();
		if (buttonHit.transform != null) {

			if(buttonHit.transform.name.Contains(nameStr)){
				//检测是否移动到归位地址单元
				if(cheEndPos ()){
					isMoveEnd = true;
					closeRayButton ();
					setLocalPos (endLPos);
				}

				//清楚孔检测物体
				zitieService.exitClickResidualPage (index,moveObj.transform.localPosition, isMoveEnd);
			}
		}
	}

	//检测是否归为结束位置
	private bool cheEndPos(){
		// This is a 3D distance in local space, so a z difference also counts toward maxDis.
		float temp = Vector3.Distance (moveObj.transform.localPosition, endLPos);
		if (temp <= maxDis) {
			return true;
		}
		return false;
	}

	//设置本体显示位置
	private void setShowLPos(Vector3 _curLPos){
		// leftLimLPos is the minimum corner and rightLimLPos the maximum; any clamped axis also
		// forces z to 0.
		if (_curLPos.x < leftLimLPos.x) {
			_curLPos = new Vector3 (leftLimLPos.x,_curLPos.y,0);
		} else if (_curLPos.x > rightLimLPos.x) {
			_curLPos = new Vector3 (rightLimLPos.x,_curLPos.y,0);
		}

		if (_curLPos.y < leftLimLPos.y) {
			_curLPos = new Vector3 (_curLPos.x, leftLimLPos.y, 0);
		} else if (_curLPos.y > rightLimLPos.y) {
			_curLPos = new Vector3 (_curLPos.x, rightLimLPos.y, 0);
		}
		setLocalPos (_curLPos);
	}

	//设置位移方法
	private void setLocalPos(Vector3 _curLPos){
		moveObj.transform.localPosition = _curLPos;
	}
}
