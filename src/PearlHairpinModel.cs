/*
 * Rolls a column of targetModels by swipe. init lays the models out in fixed slots around
 * showPosId. On release, the press and release heights decide whether modelList rotates one step
 * up or down, and the button stays hidden while the models slide into their new slots.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PearlHairpinModel : MonoBehaviour {
	public int index;
	//滚动的物体
	public GameObject[] targetModels;
	//滚动资源列表
	public List<GameObject> modelList;
	//数据上的id
	private int modelId;
	//位置列表
	private Vector3[] modelPos;
	//ui高度变化单位
	public float modelHight = 272f;
	//可滑动物体
	public UIButton button;
	//当前物体 0
	public int showPosId = 1;

	private PearlHairpinGameService pearlHairpinGameService;

	private GameObject curModel;

	private Vector3 pressPos;
	private Vector3 releasePos;

	private Sequence seq;
	
	public void init(int _modelId, PearlHairpinGameService _pearlHairlpinService)
	{
		pearlHairpinGameService=_pearlHairlpinService;
		modelList.Clear();
		modelId=_modelId;
		modelPos=new Vector3[targetModels.Length];
		for(int i=0;i<targetModels.Length;i++)
		{
			//记录每个资源的位置位置
			modelPos[i]=new Vector3(0,(showPosId-i)*modelHight,0);
			//计算要显示的播放资源
			int showIndex=(i+_modelId-showPosId+targetModels.Length)%targetModels.Length;
			// Slot i is (showPosId-i)*modelHight high, so three models with showPosId 1 and height
			// 272 get slots 272, 0 and -272. With _modelId 0 they hold models 2, 0 and 1, which
			// puts model 0 in the zero slot.
			targetModels[showIndex].transform.localPosition=modelPos[i];
			modelList.Add(targetModels[showIndex]);
		}
		openButton();
	}
	public void openButton(){
		button.gameObject.SetActive(true);
	}
	
	public void closeButton(){
		button.gameObject.SetActive(false);
	}

	/// <summary>
	/// 按下
	/// </summary>
	public void buttonClick_press()
	{
		//判断设备 获取触摸或点击的
		if( Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer)
		{
			pressPos=Input.GetTouch(0).position;
		}
		else if(Application.platform ==RuntimePlatform.WindowsPlayer)
		{
			pressPos=Input.mousePosition;
		}
	}
	/// <summary>
	/// 按键抬起
	/// </summary>
	public void buttonClick_release()
	{
		//上下滚动效果
		closeButton();

		//音效 铸钎
		GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_rollZhuchai);
		
		if( Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer)
		{
			releasePos=Input.GetTouch(0).position;
		}
		else if(Application.platform ==RuntimePlatform.WindowsPlayer)
		{
			releasePos=Input.mousePosition;
		}
		//往上 切换下一个
		if (releasePos.y > pressPos.y)
		{
			modelId++;
			// Adding Count before the modulo keeps the id in 0..Count-1 both ways: with three
			// models, 2 goes to 0 on an upward swipe and 0 goes to 2 on a downward one.
			modelId = (modelId + modelList.Count) % modelList.Count;
			curModel = modelList[0];
			// On an upward swipe the first model moves to the end, so every other model takes the
			// slot above and the top one wraps to the bottom.
			modelList.RemoveAt(0);
			modelList.Add(curModel);
		}
		else //往下 切换上一个
		{
			modelId--;
			modelId = (modelId + modelList.Count) % modelList.Count;
			curModel = modelList[modelList.Count-1];
			modelList.RemoveAt(modelList.Count-1);
			modelList.Insert(0,curModel);
		}
		
		for(int i =0; i< modelList.Count; i++)
		{
			//模型位置 往上往下播放效果
			modelList[i].transform.DOLocalMove(modelPos[i],0.15f).SetEase (Ease.InCubic);
		}
		// The button comes back after 0.2 s, just after the 0.15 s slides end. Killing the old
		// sequence keeps an earlier swipe from reopening it sooner.
		if(seq!=null)
		{
			seq.Kill(false);
		}
		seq= DOTween.Sequence();
		seq.AppendInterval(0.2f);
		seq.AppendCallback(openButton);
	}
}
