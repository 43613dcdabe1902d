/*
 * Shows a credits panel that scrolls itself to the end and offers one button that ends the game
 * through PassManageService. Play(int) shows the grid child picked by num, and Play() shows child
 * 0. Both hide the top and inventory UI, rebind the button, hide every child grid and turn off
 * dragging through LockDrag. Update then moves the scroll bar until it reaches 1, turns dragging
 * back on and from then on keeps the bar at 0.1 or above. Close stops the scrolling and coroutines
 * and hides the panel.
 */
using System;
using System.Collections;
using UnityEngine;

public class EndingWindow : MonoBehaviour
{
    public GameObject mainObj;
    public UIScrollBar scrollBar;
    public UIGrid iGrid;
    public UIButton GuanGaoBtn;
    private int PianhuaNum;
    public UIDragScrollView[] zhezhao;
    public UIButton QNBtn;
    private bool isScrollMove;
    private float ValueNum;

    private UILabel QNLable
    {
        get
        {
            return QNBtn.transform.GetChild(0).GetComponent<UILabel>();
        }
    }

    private void Start()
    {
        // Nothing in this class assigns ValueNum, so the bar starts at 0.
        scrollBar.value = ValueNum;
    }

    private void Update()
    {
        if (isScrollMove)
        {
            //滚动到底后允许拖动
            if (scrollBar.value >= 1f)
            {
                scrollBar.value = 1f;
                isScrollMove = false;
                for (int i = 0; i < zhezhao.Length; i++)
                {
                    zhezhao[i].enabled = true;
                }
                // From here on, ScolerBarChange stops the bar from going below 0.1.
                scrollBar.onChange.Add(new EventDelegate(ScolerBarChange));
                return;
            }
            // The bar moves 0.01 per second, so going from 0 to 1 takes about 100 seconds.
            scrollBar.value += Time.deltaTime * 0.01f;
        }
    }

    private void init()
    {
    }

    /// <summary>
    /// 播放结局片尾
    /// </summary>
    public void Play(int num, Action playitem = null)
    {
        mainObj.SetActive(true);
        QNLable.text = "返回大厅";

        // An existing listener is reused but cleared first, so repeated Play calls leave a single
        // click handler.
        UIEventListener listener = QNBtn.transform.GetComponent<UIEventListener>();
        if (!listener)
        {
            listener = QNBtn.gameObject.AddComponent<UIEventListener>();
        }
        else
        {
            listener.Clear();
        }
        listener.onClick = OnClickIt;

        SceneService.instance.getTopService().closShow();
        InventoyUIManager.instance.CloseShow();
        // With a null action, DealyPlay only waits 0.8 seconds; Close cancels it.
        StartCoroutine(DealyPlay(null));

        PianhuaNum = num;
        Transform gridTrans = iGrid.transform;
        // Every child grid is laid out and hidden, so only the child chosen below stays visible.
        for (int i = 0; i < gridTrans.childCount; i++)
        {
            Transform child = gridTrans.GetChild(i);
            child.GetComponent<UIGrid>().Reposition();
            child.gameObject.SetActive(false);
        }
        // Only 1 to 3 pick a child. For example, num 2 shows child 2, while 0 or 4 leave every
        // child hidden.
        if (PianhuaNum > 0 && PianhuaNum < 4)
        {
            gridTrans.GetChild(PianhuaNum).gameObject.SetActive(true);
            iGrid.Reposition();
        }

        // Update starts the automatic scroll from the next frame.
        isScrollMove = true;
        LockDrag();
    }

    private void OnClickIt(GameObject go)
    {
        // Both endings return through the same gameOver call.
        PassManageService.instance_base.gameOver();
    }

    public void ScolerBarChange()
    {
        // This only takes effect once the automatic scroll has finished and added the handler.
        if (scrollBar.value <= 0.1f)
        {
            scrollBar.value = 0.1f;
        }
    }

    /// <summary>
    /// 播放一周目片尾，进入二周目
    /// </summary>
    public void Play()
    {
        YMMgr.instance.UMEvent("WClickTwoWeekBtnCount");
        mainObj.SetActive(true);
        QNLable.text = "进入二周目";

        UIEventListener listener = QNBtn.transform.GetComponent<UIEventListener>();
        if (!listener)
        {
            listener = QNBtn.gameObject.AddComponent<UIEventListener>();
        }
        else
        {
            listener.Clear();
        }
        listener.onClick = OnClickItem;

        SceneService.instance.getTopService().closShow();
        InventoyUIManager.instance.CloseShow();
        StartCoroutine(DealyPlay(null));

        Transform gridTrans = iGrid.transform;
        for (int i = 0; i < gridTrans.childCount; i++)
        {
            Transform child = gridTrans.GetChild(i);
            child.GetComponent<UIGrid>().Reposition();
            child.gameObject.SetActive(false);
        }
        gridTrans.GetChild(0).gameObject.SetActive(true);
        iGrid.Reposition();

        isScrollMove = true;
        LockDrag();
    }

    //自动滚动期间禁止拖动
    private void LockDrag()
    {
        Transform gridTrans = iGrid.transform;
        // zhezhao is rebuilt from the grid's current children, replacing any array assigned
        // earlier. Each child needs a UIDragScrollView, or the loop below hits null.
        zhezhao = new UIDragScrollView[gridTrans.childCount];
        for (int i = 0; i < gridTrans.childCount; i++)
        {
            zhezhao[i] = gridTrans.GetChild(i).GetComponent<UIDragScrollView>();
        }
        for (int i = 0; i < zhezhao.Length; i++)
        {
            zhezhao[i].enabled = false;
        }
    }

    private void OnClickItem(GameObject go)
    {
        PassManageService.instance_base.gameOver();
    }

    public void Close()
    {
        scrollBar.value = 0f;
        // Clearing isScrollMove stops Update from moving the bar.
        isScrollMove = false;
        init();
        StopAllCoroutines();
        mainObj.SetActive(false);
    }

    private IEnumerator DealyPlay(Action action = null)
    {
        yield return new WaitForSeconds(0.8f);
        if (action != null)
        {
            action();
        }
    }

    public void DSBtn()
    {
        YMMgr.instance.UMEvent("WClickPlayerReward");
        Application.OpenURL("https://www.studio.example/manage/donation");
    }

    public void CopyBtn()
    {
        YMMgr.instance.UMEvent("WClickCopyGroupNumber");
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_one_button, true, 1f);

        // The Android Java bridge only works in Android builds. The success notice is shown only
        // when the current activity is found.
        AndroidJavaObject api = new AndroidJavaObject("tornelor.shuling.mylibrary.ClipboardHelper");
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        if (activity != null)
        {
            api.Call("copyTextToClipboard", activity, "123456789");
            GuidanceNotesService.instance.play("群号复制到剪切板成功！", true);
        }
    }
}
