/*
 * Click handler for one container object. Once the change step is done and no container has been
 * chosen, a click records this object's sibling index as the choice and reveals its children. It
 * then lifts the first child 100 units over 1.5 s, waits 1 s, and plays the transition into ending
 * window 1 with gameOver as the callback.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TL4_RongqiClick : MonoBehaviour
{
    private UIButton button;

    void Awake()
    {
        button = GetComponent<UIButton>();
    }

    void Start()
    {
        button.onClick.Add(new EventDelegate(Btn_Click));
    }

    public void Btn_Click()
    {
        // Only the first click after the change step counts; _is_choose_OneRongqi then stays true,
        // so later clicks on any container do nothing.
        if (PassTL4_Service_New.instance.data._is_ChangeOver)
        {
            if (!PassTL4_Service_New.instance.data._is_choose_OneRongqi)
            {
                PassTL4_Service_New.instance.data._is_choose_OneRongqi = true;
                // The sibling index is what gets stored, so the containers' order under their
                // parent decides which one was picked.
                PassTL4_Service_New.instance.data._clickindex = transform.GetSiblingIndex();
                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).gameObject.SetActive(true);
                }
                transform.GetChild(0).DOLocalMoveY(transform.GetChild(0).localPosition.y+100,1.5f).OnComplete(() => { 
                    StartCoroutine(yanshi(1f));
                });
            }
        }

    }
    IEnumerator yanshi(float _times)
    {
        yield return new WaitForSeconds(_times);
        PassTL4_Service_New.instance._zc.PlayShow(() => {
            PassTL4_Service_New.instance._window.Play(1, PassTL4_Service_New.instance.gameOver);
        }, null, true);
    }
    private void OnDisable()
    {
        // Disabling cancels a pending delay so the transition does not start; the lift tween
        // itself keeps running.
        StopAllCoroutines();
    }
}
