/*
 * Runs a step-by-step guide over the main panel. ShowGuide opens a dialog. ButtonClickOK queues
 * the names in btnName, tweens the panel to panelMove_Pos and then highlights one target at a
 * time. Each highlight moves a mask and an outline over the NavControl found for the next name and
 * hooks its click to move on. Scrolling of the main panel is off while the guide runs. It is
 * turned back on when the queue empties or the user skips.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class GuideNav : MonoBehaviour
{

    public GameObject mainObj;
    public GameObject dialogObj;
    public GameObject dialogContentObj;
    public GameObject indicateObj;
    public UIMaskWidget maskWidget;
    public UISprite indicate_outlineSprite;

    Queue<string> navQueue = new Queue<string>();
    GameObject[] btnObjs;
    public string[] btnName;
    public float panelMove_Pos;   // 面板向右 移动到

    public void ShowGuide()
    {
        mainObj.SetActive(true);
        indicateObj.SetActive(false);
        dialogObj.SetActive(true);
        dialogContentObj.transform.localScale = Vector3.zero;
        // The dialog content grows from zero to full size over 0.5 seconds, after a 0.5 second
        // delay.
        dialogContentObj.transform.DOScale(Vector3.one, 0.5f).SetDelay(.5f);
    }

    public void Init()
    {

        btnObjs = new GameObject[btnName.Length];
        for (int i = 0; i < btnName.Length; i++)
        {
            // Queue order follows btnName and sets the order of the steps.
            navQueue.Enqueue(btnName[i]);
            btnObjs[i] = GameObject.Find(btnName[i]);
            Debug.Log(btnName[i]);
        }
    }

    /** 点击导航信息 -启动导航 */
    public void ButtonClickOK()
    {
        dialogObj.SetActive(false);
        Init();
        MovePanel(panelMove_Pos);
        PassManageService.instance_base.mainPanel.gameObject.GetComponent<UIScrollView>().enabled = false;
    }

    /** 点击导航信息 -不启动导航 */
    public void ButtonClickSkip()
    {
        mainObj.SetActive(false);
        PassManageService.instance_base.mainPanel.gameObject.GetComponent<UIScrollView>().enabled = true;
    }

    void showNextNav()
    {
        if (navQueue.Count == 0)
        {
            mainObj.SetActive(false);
            PassManageService.instance_base.mainPanel.gameObject.GetComponent<UIScrollView>().enabled = true;
            return;
        }
        string navName = navQueue.Dequeue();
        Debug.Log(navName);
        NavControl nav = NavControl.getNavControl(navName);
        // If no NavControl is found for the name, no click handler is added, so the guide stays on
        // the current step.
        if (nav != null && nav.targetWidget != null)
        {
            maskWidget.transform.position = nav.targetWidget.transform.position;
            maskWidget.width = nav.targetWidget.width;
            maskWidget.height = nav.targetWidget.height;
            //移动外框
            indicate_outlineSprite.transform.parent.position = nav.transform.position;
            ChangeSizeOfIndicateWidget();
            //添加按钮点击后，隐藏框
            nav.AddOnClickEvent((GameObject btnGo) =>
            {
                showNextNav();
            });
        }
    }

    //向左右移动面板
    void MovePanel(float _pos)
    {
        UIPanel panel = PassManageService.instance_base.mainPanel;


        float delta = panel.transform.localPosition.x;
        // Tweens a local copy of the x position over one second. Setting clipOffset to the
        // negative of the position keeps the clip area still while the content moves, as NGUI
        // scroll views do.
        DOTween.To(() => delta, x => delta = x, _pos, 1f).OnUpdate(
            () =>
            {
                panel.clipOffset = new Vector2(-delta, 0);
                panel.transform.localPosition = new Vector3(delta, 0, 0);
            }).OnComplete(() =>
                {
                    indicateObj.SetActive(true);
                    showNextNav();
                });
    }

    private void ChangeSizeOfIndicateWidget()
    {
        // The outline copies the mask size, so this must run after the mask is resized.
        indicate_outlineSprite.width = maskWidget.width;
        indicate_outlineSprite.height = maskWidget.height;
    }
}
