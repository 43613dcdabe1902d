/*
 * Exposes scene-assigned component pools through a static instance set in Awake, so other code can
 * take pooled objects from them.
 */
using UnityEngine;

public class ObjPoolService : MonoBehaviour {

	public static ObjPoolService instance;
	public WYPoolModelForComponent touchEffectModelPool;
	//物品悬浮文字
	public WYPoolModelForComponent tishiArticlesPool;
	public WYPoolModelForComponent tishiThinkPool;
	public WYPoolModelForComponent qinqipaoModelPool;

	public void Awake()
	{
		ObjPoolService.instance = this;
	}

}
