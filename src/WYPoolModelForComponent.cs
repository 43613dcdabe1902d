/*
 * Keeps a pool of inactive components of one type so they can be reused instead of recreated.
 * wInstantiate takes the first pooled entry, or, when the pool is empty, clones either the prefab
 * or the Resources asset named by prefName and looks up the component by componentName. wDestroy
 * hands an object back, either at once or after a delay through a coroutine. wDestroyNow
 * deactivates and pools the object, or destroys it once the pool already holds poolMaxCount
 * entries. All of these methods share poolList, which getPoolList exposes directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WYPoolModelForComponent : MonoBehaviour {
	public FromClone fromClone = FromClone.Prefab;
	public GameObject prefab;
	/// <summary>
	/// With the default of 0, Count &gt;= 0 always holds in wDestroyNow, so every returned object
	/// is destroyed and nothing is pooled.
	/// </summary>
	public int poolMaxCount;
	public string componentName;
	public string prefName;//销毁的时候有限使用该参数
	[HideInInspector]
	protected List<MonoBehaviour> poolList = new List<MonoBehaviour>();

	public enum FromClone {
		Prefab = 0,
		Resources = 1
	}

	public virtual MonoBehaviour wInstantiate(Vector3 position , Vector3 angle , Transform parentTran = null , bool isPositionLoacl = true , bool isAngleLoacl = true){
		MonoBehaviour mo;
		// Count is never negative, so this branch runs only when the pool is empty.
		if (poolList.Count <= 0) {
			GameObject go;
			if(fromClone == FromClone.Resources){
				go = Instantiate(Resources.Load(prefName)) as GameObject;
			}else{
				go = Instantiate(prefab) as GameObject;
			}
			// The component is found by its type name, so the cloned object must carry a
			// MonoBehaviour named in componentName.
			mo = go.GetComponent(componentName) as MonoBehaviour;
		} else {
			mo = poolList [0];
			try{
				poolList.Remove (mo);
			}catch(System.Exception e){
				
			}
		}
		// Pooled objects were deactivated when returned, so they are reactivated before being
		// placed.
		mo.gameObject.SetActive (true);
		if (parentTran != null) {
			mo.transform.parent = parentTran;
		}
		// The flags choose whether position and angle are set relative to the parent or in world
		// space.
		if (isPositionLoacl) {
			mo.transform.localPosition = position;
		} else {
			mo.transform.position = position;
		}

		if (isAngleLoacl) {
			mo.transform.localEulerAngles = angle;
		} else {
			mo.transform.eulerAngles = angle;
		}
		return mo;
	}

	public virtual MonoBehaviour wInstantiate(Transform parentTran = null){
		MonoBehaviour mo;
		if (poolList.Count <= 0) {
			GameObject go;
			if(fromClone == FromClone.Resources){
				go = Instantiate(Resources.Load(prefName)) as GameObject;
			}else{
				go = Instantiate(prefab) as GameObject;
			}
			mo = go.GetComponent(componentName) as MonoBehaviour;
		} else {
			mo = poolList [0];
			try{
				poolList.Remove (mo);
			}catch(System.Exception e){
				
			}
		}
		mo.gameObject.SetActive (true);
		if (parentTran != null) {
			mo.transform.parent = parentTran;
		}
		return mo;
	}

	public void wDestroy(MonoBehaviour obj , float deatTime = 0){
		// An object already in the pool is ignored, so returning it twice adds no duplicate and
		// starts no second coroutine.
		if (poolList.Contains (obj)) {
			return;
		}
		if (deatTime > 0) {
			StartCoroutine(wDestroyYield(obj , deatTime));
		} else {
			wDestroyNow(obj);
		}
	}

	protected void wDestroyNow(MonoBehaviour obj){
		try
		{
			if(poolList.Contains(obj)){
				obj.gameObject.SetActive(false);
				return;
			}
			// Example: with poolMaxCount 5 and five objects pooled, a sixth returned object is
			// destroyed instead of pooled.
			if (poolList.Count >= poolMaxCount) {
				Destroy (obj.gameObject);
			} else {
				if(obj != null){
					obj.gameObject.SetActive(false);
					poolList.Add(obj);
				}
			}
		}
		catch(System.Exception e)
		{
			
		}
	}

	/// <summary>
	/// Waits deatTime seconds on this component's coroutine, then takes the same path as an
	/// immediate return.
	/// </summary>
	protected IEnumerator wDestroyYield(MonoBehaviour obj , float deatTime){
		yield return new WaitForSeconds (deatTime);
		wDestroyNow (obj);
	}

	public List<MonoBehaviour> getPoolList(){
		return poolList;
	}
}
