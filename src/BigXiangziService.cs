/*
 * Runs a box lock. Each yezi button press appends that button's GameObject name to curStr and
 * shrinks the button away. Once curStr reaches the length of endValueStrs[0], it is compared with
 * endValueStrs[0] and endValueStrs[1]. A match sets isGameOver_xiangzi, disables the buttons and
 * opens the box. A miss clears the input and restores every button. The open state lives in
 * data.isOpen_xiangzi and is passed to PassThreeService through setState_xiangzi.
 */
using UnityEngine;
using DG.Tweening;

public class BigXiangziService : ViewWindowService
{
	public UISprite heidiSprite;
	public GameObject openObj;
	public GameObject closeObj;

	[SerializeField]
	private UIButton[] yeziBtns;
	public PropButtonService propHzzBtService;
	public PropButtonService propQzBtService;

	[SerializeField]
	private string[] endValueStrs;

	private string curStr;
	private PassThreeData  data;

	public ItemsAni _btn_JumpGame;

	protected override void OpenInit(){
		base.OpenInit ();

		data = PassThreeService.instance.data;
		//检测当前状态是否结束游戏
		propHzzBtService.init (data.propHadPickupDic[propHzzBtService.propId]);
		propQzBtService.init (data.propHadPickupDic[propQzBtService.propId]);


		curStr = "";
		setState_yeziBtn ();
		showXiangzi ();
		// An unsolved lock shows fresh buttons; a solved one hides them.
		if (!data.isGameOver_xiangzi) {
			AddSkipAction ();
			resetYeziState ();
		} else {
			hideYezi ();
		}

        JumpGameBool();
	}


    private void JumpGameBool()
    {
        _btn_JumpGame.Bron();
        _btn_JumpGame.LivingBreak();
        // The first show of the jump button is recorded in _JumpBtn_DXZ, so it is kept with the
        // saved data.
        if (!data._JumpBtn_DXZ)
        {
			_btn_JumpGame.PlayShow(delegate
			{
				data._JumpBtn_DXZ = true;
			});
        }
        _btn_JumpGame.BreakGet(data._JumpBtn_DXZ, delegate
        {
            _btn_JumpGame.PlayShow();
        });

		_btn_JumpGame.BreakGet (data.isGameOver_xiangzi, delegate {
			_btn_JumpGame.OverPlayshow();
		});
    }

	private void resetYeziState(){
		curStr = "";
		for (int i = 0; i < yeziBtns.Length; i++) {
			yeziBtns [i].enabled = true;
			// Buttons scale back up over 0.4 s after a miss or on opening.
			yeziBtns [i].transform.DOScale (Vector3.one, 0.4f);
		}
	}

	private void hideYezi(){
		for (int i = 0; i < yeziBtns.Length; i++) {
			yeziBtns [i].enabled = false;
			yeziBtns [i].transform.localScale = Vector3.zero;
		}
	}

	private void SkipMiniGame()
	{
		curStr = endValueStrs[0];
		workoutResult ();
	}

	//数字点击按钮
	public void buttonClick_yezi(GameObject obj){
		// Button names must be digit strings equal to their index in yeziBtns: a button named "3"
		// appends "3" and disables yeziBtns[3].
		curStr += obj.name;
		int idx = WYDataConversion.stringToInt (obj.name);
		yeziBtns [idx].enabled = false;
		yeziBtns [idx].transform.DOScale (Vector3.zero, 0.2f);

		//检测字符串长度
		if (curStr.Length < endValueStrs [0].Length) {
			return;
		} else if(curStr.Length > endValueStrs [0].Length){
			// Input longer than the code drops its oldest character, keeping only the latest
			// presses.
			curStr = curStr.Substring (1);
		}

		workoutResult ();
	}

	//推算跳转条件
	private void workoutResult(){
		//检测是否正确
		if(checkResult()){
			//储存状态
			ReduceSkipAction ();
			data.isGameOver_xiangzi = true;
			setState_yeziBtn ();
			setStateXiangzi (true);
		}else{
			resetYeziState ();
		}
	}

	private void setState_yeziBtn(){
		for (int i = 0; i < yeziBtns.Length; i++) {
			yeziBtns [i].enabled = !data.isGameOver_xiangzi;
		}
	}

	//打开盒子按钮
	public void buttonClick_open(){
		// A locked box only plays the locked sound and message.
		if (!data.isGameOver_xiangzi) {
			GameSoundManager.instance.playOneShot (GameSoundManager.instance.audioDic.audioClip_yx_isLocked);
			GuidanceNotesService.instance.play ("被锁上了",true);	
			return;
		} 
		setStateXiangzi (true);
	}

	//关闭盒子按钮
	public void buttonClick_close(){
		setStateXiangzi (false);
	}

	//设置箱子的状态
	private void setStateXiangzi(bool _isOpen){
		// Saves the state first, so the shown sprite and PassThreeService both read the new value.
		data.isOpen_xiangzi = _isOpen;
		showXiangzi ();
		PassThreeService.instance.setState_xiangzi ();
	}

	private void showXiangzi(){
		if (data.isOpen_xiangzi) {
			openObj.SetActive (true);
			closeObj.SetActive (false);
		} else {
			openObj.SetActive (false);
			closeObj.SetActive (true);
		}
	}
	private bool checkResult(){
		// Both accepted codes must have the length of endValueStrs[0], because a check only runs
		// at that length.
		if (curStr.Equals (endValueStrs [0]) || curStr.Equals (endValueStrs [1])) {
			GameSoundManager.instance.playOneShot (GameSoundManager.instance.audioDic.audioClip_one_openxiangzi, false, 1f);
			_btn_JumpGame.OverPlayshow();
			return true;
		}
		return false;
	}

	private void AddSkipAction(){
	}

	private void ReduceSkipAction(){
	}

	public void Btn_JumpGame()
    {
		// Enters the first code directly, skipping the button presses, so workoutResult marks the
		// lock solved and opens the box.
		curStr = endValueStrs [0];
		workoutResult ();
		_btn_JumpGame.OverPlayshow();
	}

}
