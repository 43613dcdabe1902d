/*
 * Scene component holding inspector-assigned head and game-icon textures and UI prefabs, reachable
 * through the static instance that Awake sets; the instance is null before this component awakes.
 */
using UnityEngine;

public class WParametersService_Hall : MonoBehaviour
{
	public static WParametersService_Hall instance;
	public UnityEngine.Texture[] headTexture;
	public UnityEngine.Texture[] gameIconTexture;
	public GameObject bottomPref_Slots;
    public GameObject chooseBetValueMenuObjPref;
    public GameObject autoSpinMenuObjPref;
	public GameObject difenAwardObjPref;
	public GameObject zhongfenAwardObjPref;
	public GameObject gaofenAwardObjPref;
	public GameObject wutiaoAwardObjPref;
    public GameObject helpObjPref;
    public GameObject btMenuObjPref;
    public void Awake()
	{
		instance= this;
	}
}
