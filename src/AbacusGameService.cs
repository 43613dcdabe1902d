/*
 * Runs an abacus mini-game in which each rod's bead state is saved in PassThreeData.suanpanStr as
 * semicolon-separated "up,down" index pairs, and a rod's value is configValue_up[up] plus
 * configValue_down[down]. OpenInit rebuilds the rod values and rod models from that string. Rod
 * models report changes through setNewValue, which rewrites the string and compares every value
 * with endValues. On a full match the shared _zc show plays, then overMiniGame closes the rod
 * buttons, reports completion and closes the window 0.8 s later.
 */
using UnityEngine;
using DG.Tweening;

public class AbacusGameService : ViewWindowService
{

	[Header("private")]
	public GameObject showObj;
	public UISprite heidiSprite;
	public SuanZhouModel[] suanZhouModels;
	public int[] configValue_down;
	public int[] configValue_up;
	public int[] endValues;

	private string   valueStr;
	private string[] zhouValueStrs;
	public int[] curValue;

	PassThreeData  data;

	private Sequence seq_over;

	[Space(10)]
	public ItemsAni _btn_jumpgame;

	protected override void OpenInit(){
		base.OpenInit ();
		data = PassThreeService.instance.data;
		valueStr = data.suanpanStr;
		// An empty saved string means no rod has moved yet; for example, three rods give
		// "0,0;0,0;0,0", one pair per rod.
		if (valueStr == "") {
			valueStr = "0,0";
			for (int i = 1; i < suanZhouModels.Length; i++) {
				valueStr +=";0,0";
			}
		}
		curValue = new int[suanZhouModels.Length];
		zhouValueStrs = valueStr.Split (';');
		for (int i = 0; i < zhouValueStrs.Length; i++) {
			string[] splitStrs = zhouValueStrs [i].Split (',');
			int upId = WYDataConversion.stringToInt (splitStrs [0]);
			int downId = WYDataConversion.stringToInt (splitStrs [1]);
			// The saved pairs index the two config tables, so upId must be inside configValue_up
			// and downId must be inside configValue_down.
			curValue [i] = configValue_up [upId] + configValue_down [downId];
			suanZhouModels [i].init (upId, downId, this);
		}

		showObj.transform.localScale = new Vector3(1,1,1);

		setHeidiAlpha (0.5f);

        JumpBool();
	}

	//设置新的显示信息
	public void setNewValue(int _zhouId,int value,int _upId,int _downId,bool _isUp){

		//设置值
		curValue[_zhouId] = value;
		// Only this rod's pair is replaced, and the whole string is then rebuilt, so the saved
		// data always holds one pair per rod.
		zhouValueStrs [_zhouId] = _upId+","+_downId;

		//设置储存数据
		//拼接字符串
		valueStr = zhouValueStrs[0];
		for (int i = 1; i < zhouValueStrs.Length; i++) {
			valueStr += (";"+zhouValueStrs[i]);
		}
		//数据储存
		data.suanpanStr = valueStr;

		//检测算盘数据是否正确
		if (checkResult ()) {
			PassThreeService.instance._zc.PlayShow (delegate { 
				overMiniGame();
			});
		} else {
			// While the puzzle is unsolved, the rod's button is reopened for the side that was
			// clicked.
			suanZhouModels [_zhouId].openButton_single (_isUp);
		}
	}

	//小游戏结束 方法
	private void overMiniGame(){
		GameSoundManager.instance.playOneShot (GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess);
		for (int i = 0; i < suanZhouModels.Length; i++) {
			suanZhouModels [i].closeButton ();
		}
		PassThreeService.instance.finishiYiguiJiemi (3);
		if (seq_over != null) {
			seq_over.Kill ();
		}
		// Any earlier close sequence is killed first, so only one delayed CloseShow is ever
		// pending.
		seq_over = DOTween.Sequence ();
		seq_over.AppendInterval (0.8f);
		seq_over.AppendCallback (delegate {
			CloseShow ();
		});
	}

	//设置heidi颜色数值方法
	private void setHeidiAlpha(float _value){
		heidiSprite.alpha = _value;
	}

	//检测算盘结果
	private bool checkResult(){
		// Only the first endValues.Length rods are compared, so curValue must be at least that
		// long.
		for (int i = 0; i < endValues.Length; i++) {
			if (curValue[i] != endValues[i]) {
				return false;
			}
		}

		_btn_jumpgame.OverPlayshow();

		return true;
	}

	private void JumpBool()
	{
		_btn_jumpgame.Bron();
		_btn_jumpgame.LivingBreak();
		if (!data._JumpBtn_SP)
		{
			_btn_jumpgame.PlayShow(delegate
			{
				data._JumpBtn_SP = true;
			});
		}
		_btn_jumpgame.BreakGet(data._JumpBtn_SP,delegate
		{
			_btn_jumpgame.PlayShow();
		});
	}

	public void Btn_JumpGame()
	{
		_btn_jumpgame.OverPlayshow();
		for (int i = 0; i < endValues.Length; i++)
		{
			// Splits each target by five: a target of 7 gives upId 1 and downId 2. setNewValue
			// then reads the ids back from the rod model.
			suanZhouModels[i].init((int)Mathf.Floor(endValues[i] / 5f), endValues[i] % 5, this);
			setNewValue(i, endValues[i], suanZhouModels[i].GetupId, suanZhouModels[i].GetDownId, suanZhouModels[i].GetIsClickUp);
		}
	}
}
