/*
 * Keeps a pool of inactive GameObjects so they can be reused instead of recreated. wInstantiate
 * reuses the first pooled object, or, when the pool is empty, clones the prefab or the Resources
 * asset named by prefName, then activates it and optionally parents and places it. wDestroy
 * returns an object at once or after a delay. wDestroyNow pools the object while the pool is below
 * poolMaxCount and destroys it otherwise. poolList is shared by all methods and handed out by
 * getPoolList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WYPoolModelForGameObject : MonoBehaviour {
	public FromClone fromClone = FromClone.Prefab;
	public string prefName;
	public GameObject prefab;
	protected List<GameObject> poolList = new List<GameObject>();
	public int poolMaxCount;

	public enum FromClone {
		Prefab = 0,
		Resources = 1
	}

	/// <summary>
	/// Position and angle are applied in local or world space according to the two flags; the
	/// parent is set first, so local values are relative to the new parent.
	/// </summary>
	public virtual GameObject wInstantiate(Vector3 position , Vector3 angle , Transform parentTran = null , bool isPositionLoacl = true , bool isAngleLoacl = true){
		GameObject go;
		if (poolList.Count <= 0) {
			if(fromClone == FromClone.Resources){
				go = Instantiate(Resources.Load(prefName)) as GameObject;
			}else{
				go = Instantiate(prefab) as GameObject;
			}
		} else {
			// Always takes the oldest pooled object, the one at the front of the list.
			go = poolList [0];
			try{
				poolList.Remove (go);
			}catch(System.Exception e){
				
			}
		}
		go.SetActive (true);
		if (parentTran != null) {
			go.transform.parent = parentTran;
		}
		if (isPositionLoacl) {
			go.transform.localPosition = position;
		} else {
			go.transform.position = position;
		}

		if (isAngleLoacl) {
			go.transform.localEulerAngles = angle;
		} else {
			go.transform.eulerAngles = angle;
		}
		return go;
	}

	public virtual GameObject wInstantiate(Transform parentTran = null){
		GameObject go;
		if (poolList.Count <= 0) {
			if(fromClone == FromClone.Resources){
				go = Instantiate(Resources.Load(prefName)) as GameObject;
			}else{
				go = Instantiate(prefab) as GameObject;
			}
		} else {
			go = poolList [0];
			try{
				poolList.Remove (go);
			}catch(System.Exception e){
				// Unlike the other overload, a failure to remove the entry is logged here.
				Debug.LogError(e.ToString());
			}
		}
		go.gameObject.SetActive (true);
		if (parentTran != null) {
			go.transform.parent = parentTran;
		}
		return go;
	}

	public void wDestroy(GameObject obj , float deatTime = 0){
		// Objects already pooled are skipped, so repeated returns cannot add duplicates.
		if (poolList.Contains (obj)) {
			return;
		}
		if (deatTime > 0) {
			StartCoroutine(wDestroyYield(obj , deatTime));
		} else {
			wDestroyNow(obj);
		}
	}

	protected void wDestroyNow(GameObject obj){
		if (poolList.Contains (obj)) {
			return;
		}
		// Example: with poolMaxCount 3 and three objects pooled, the next returned object is
		// destroyed; with poolMaxCount 0 every returned object is destroyed.
		if (poolList.Count >= poolMaxCount) {
			Destroy (obj.gameObject);
		} else {
			if(obj != null){
				obj.gameObject.SetActive(false);
				poolList.Add(obj);
			}
		}
	}

	/// <summary>
	/// Delay is in seconds; after it, the object is pooled or destroyed under the same rules as an
	/// immediate return.
	/// </summary>
	protected IEnumerator wDestroyYield(GameObject obj , float deatTime){
		yield return new WaitForSeconds (deatTime);
		wDestroyNow (obj);
	}

	public List<GameObject> getPoolList(){
		return poolList;
	}
}
