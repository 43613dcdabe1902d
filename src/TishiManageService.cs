/*
 * Scene singleton that creates each of three prompt windows from its prefab on first request and
 * reuses it afterwards. Each getter instantiates the prefab, parents it under this transform and
 * caches its service component. If that object is destroyed, Unity's null check makes the next
 * call create a new one.
 */
using UnityEngine;
using UnityEngine.UI;

public class TishiManageService : MonoBehaviour
{
    public static TishiManageService instance;

    private GameObject tishiTCObj;
    public GameObject tishiTCPref;
    private TishiTCService tishiTCService;


    private GameObject tishiFCObj;
    public GameObject tishiFCPref;
    private TishiFCService tishiFCService;

    private GameObject tishiNewGameObj;
    public GameObject tishiNewGamePref;
    private NewGameTCService newGameTCService;

    private void Awake()
    {
        // The last instance to run Awake becomes the shared one.
        instance = this;
    }

    public TishiTCService getTishiTCService()
    {
        if (tishiTCObj == null)
        {
            tishiTCObj = GameObject.Instantiate(tishiTCPref);
            // Rotation is set before parenting. Assigning transform.parent keeps the world
            // rotation, so the window's world rotation equals this transform's local rotation.
            tishiTCObj.transform.localRotation = transform.localRotation;
            tishiTCObj.transform.parent = transform;
            tishiTCService = tishiTCObj.GetComponent<TishiTCService>();
        }
        return tishiTCService;
    }

    public TishiFCService getTishiFCService()
    {
        if (tishiFCObj == null)
        {
            tishiFCObj = GameObject.Instantiate(tishiFCPref);
            tishiFCObj.transform.localRotation = transform.localRotation;
            tishiFCObj.transform.parent = transform;
            tishiFCService = tishiFCObj.GetComponent<TishiFCService>();
        }
        return tishiFCService;
    }

    public NewGameTCService getNewGameTCService()
    {
        if (tishiNewGameObj == null)
        {
            tishiNewGameObj = GameObject.Instantiate(tishiNewGamePref);
            tishiNewGameObj.transform.localRotation = transform.localRotation;
            tishiNewGameObj.transform.parent = transform;
            newGameTCService = tishiNewGameObj.GetComponent<NewGameTCService>();
        }
        return newGameTCService;
    }
}
