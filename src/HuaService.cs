/*
 * Shows a button popup and, on click, grows the button to fill the view before ending the level
 * through PassManageService.instance_base. OpenShow can first scroll the shared main panel to a
 * target x. It then scales the button up from zero and enables it only at the end. Click_BT scales
 * the button to 40 while moving it to its parent's origin, and calls gameOver after three seconds.
 * All three methods share one DOTween sequence and kill the previous one first, so an earlier
 * animation cannot finish and act on a view that has since changed.
 */
using UnityEngine;
using DG.Tweening;
public class HuaService : MonoBehaviour
{
    float moveX;
    Sequence moveSeq;
    /// <summary>
    /// The lazy getters depend on hierarchy order: child 0 is the popup root, its child 0 holds the
    /// UIButton and its child 1 is the overlay.
    /// </summary>
    GameObject _main;
    GameObject main
    {
        get
        {
            if (_main == null)
            {
                _main = transform.GetChild(0).gameObject;
            }
            return _main;
        }
    }

    UIButton _button;
    UIButton button
    {
        get
        {
            if (_button == null)
            {
                _button = transform.GetChild(0).GetChild(0).GetComponent<UIButton>();
            }
            return _button;
        }
    }

    GameObject _zhezhao;
    GameObject zhezhao
    {
        get
        {
            if (_zhezhao == null)
            {
                _zhezhao = transform.GetChild(0).GetChild(1).gameObject;
            }
            return _zhezhao;
        }
    }

    Vector3 _huaPos;
    Vector3 huaPos
    {
        get
        {
            // Vector3.zero marks the value as unset, so a computed position of exactly zero is
            // recomputed on every read. The first read happens in OpenShow before the button is
            // moved, so every later opening puts the button back at that first spot plus 0.1 on x,
            // even after Click_BT has moved it.
            if (_huaPos == Vector3.zero)
            {
                _huaPos = button.transform.position + new Vector3(0.1f, 0, 0);
            }
            return _huaPos;
        }
    }

    PassManageService _service;
    PassManageService service
    {
        get
        {
            if (_service == null)
            {
                _service = PassManageService.instance_base;
            }
            return _service;
        }
    }


    public void CloseShow()
    {
        if (moveSeq != null)
        {
            moveSeq.Kill();
        }
        main.SetActive(false);
    }
    public void OpenShow(float _distance = 0, bool isMove = true)
    {
        moveX = _distance;
        zhezhao.SetActive(true);
        button.transform.position = huaPos;
        button.transform.localScale = Vector3.zero;
        button.transform.eulerAngles = Vector3.zero;
        button.enabled = false;
        button.gameObject.SetActive(true);
        main.SetActive(true);


        if (moveSeq != null)
        {
            moveSeq.Kill();
        }

        moveSeq = DOTween.Sequence();
        float posx = service.mainPanel.transform.localPosition.x;
        // The duration grows with distance at 200 units per second; for example, a panel at -400
        // with a target of 0 gives 2 seconds.
        float ptt = Mathf.Abs(moveX - posx) / 200;
        service.mainScrollView.enabled = false;
        moveSeq = DOTween.Sequence();
        if (isMove)
        {
            moveSeq.Append(DOTween.To(() => posx, (x) => posx = x, moveX, ptt).SetEase(Ease.InOutCubic).OnUpdate(() =>
            {
                service.mainPanel.transform.localPosition = new Vector3(posx, 0, 0);
                // The clip offset moves opposite to the panel, so the clipped area stays in place
                // while the content scrolls.
                service.mainPanel.clipOffset = new Vector2(-posx, 0);
            }));
        }
        moveSeq.Append(button.transform.DOScale(1, 0.5f));
        // The button stays disabled until the scroll and the scale-in finish, so it cannot be
        // clicked mid-animation.
        moveSeq.AppendCallback(() => {
            button.enabled = true;
        });
    }

    public void Click_BT()
    {
        if (moveSeq != null)
        {
            moveSeq.Kill();
        }

        moveSeq = DOTween.Sequence();
        button.enabled = false;
        moveSeq.Append(button.transform.DOScale(40, 3).OnUpdate(() =>
        {
        }));
        moveSeq.Join(button.transform.DOLocalMove(Vector3.zero, 3));
        moveSeq.OnComplete(() => {
            service.gameOver();
        });
    }
}
