/*
 * Implements a shelf-placement puzzle in which antiques are picked by click and set onto empty
 * shelf slots large enough to hold them. AntiqueShelfService.curChooseAntique holds the single
 * chosen antique, and both click handlers share it. Clicking an antique toggles its selection.
 * Clicking a slot moves the chosen antique there when it fits and then asks the service to check
 * for completion. Once every antique sits on its correct slot, the service saves the finished flag
 * in Pass4Service data, grows the lane object in and then starts its light tween. Init uses that
 * saved flag to restore either the starting layout or the solved layout.
 */
using UnityEngine;
using DG.Tweening;

public class Antique : MonoBehaviour
{
    /// <summary>
    /// Compared with a slot's collider size in AntiqueShelfItem.ClickItem; both values must be
    /// strictly smaller than the slot's to fit.
    /// </summary>
    public float high;
    public float width;
    public GameObject outlineObj;
    public AntiqueShelfItem initItem;
    public AntiqueShelfItem correctItem;
    /// <summary>
    /// The slot this antique occupies now. ResetPosition sets it before any move, so
    /// SetLocationItem always has a slot to free.
    /// </summary>
    public AntiqueShelfItem locationItem;

    private bool isChose;
    public void ClickAntique()
    {
        
        // Once the puzzle is solved, clicks are ignored so the finished layout cannot change.
        if (Pass4Service.instance.data.isPutAntiqueFinsh)
        {
            return;
        }
        // A second click on the same antique deselects it. Otherwise any other chosen antique is
        // cancelled first, so only one outline shows at a time.
        if (!isChose)
        {
            if (Pass4Service.instance.antiqueShelfService.curChooseAntique != null)
            {
                Pass4Service.instance.antiqueShelfService.curChooseAntique.CancleChoose();
            }
            SetChoose();
        }
        else
        {
            CancleChoose();
        }
    }

    /// <summary>
    /// Frees the old slot before switching. The caller, ClickItem, marks the new slot as occupied.
    /// </summary>
    public void SetLocationItem(AntiqueShelfItem item)
    {
        locationItem.isEmpty = true;
        locationItem = item;
    }
    public void SetChoose()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_click, false, 1f);
        isChose = true;
        outlineObj.SetActive(true);
        Pass4Service.instance.antiqueShelfService.curChooseAntique = this;
    }

    public void CancleChoose()
    {

        isChose = false;
        outlineObj.SetActive(false);
        Pass4Service.instance.antiqueShelfService.curChooseAntique = null;
    }

    /// <summary>
    /// Puts the antique on its initial or correct slot and marks that slot occupied. Slots must
    /// already be cleared, as AntiqueShelfService.Init does first.
    /// </summary>
    public void ResetPosition(bool isFinish)
    {
        CancleChoose();
        if (!isFinish)
        {
            locationItem = initItem;
            transform.localPosition = initItem.transform.localPosition;
        }
        else
        {
            locationItem = correctItem;
            transform.localPosition = correctItem.transform.localPosition;
        }
        locationItem.isEmpty = false;
    }
}
public class AntiqueShelfItem : MonoBehaviour
{
    public float high;
    public float width;
    public bool isEmpty = true;

    void Start()
    {
        // The slot's capacity comes from its BoxCollider: size.y is the height and size.x is the
        // width.
        high = GetComponent<BoxCollider>().size.y;
        width = GetComponent<BoxCollider>().size.x;
    }

    public void ClickItem()
    {
        Antique antique = Pass4Service.instance.antiqueShelfService.curChooseAntique;
        // Nothing happens without a chosen antique. Any slot click ends the selection, and an
        // occupied slot only cancels it.
        if (Pass4Service.instance.antiqueShelfService.curChooseAntique)
        {
            if (isEmpty)
            {
                // The comparison is strict: a slot 1.0 high rejects an antique 1.0 high.
                if (high > antique.high && width > antique.width)
                {
                    isEmpty = false;
                    antique.SetLocationItem(this);
                    antique.transform.localPosition = transform.localPosition;
                    // Completion is checked after every successful move.
                    Pass4Service.instance.antiqueShelfService.CheckFinish();
                }
                else
                {
                    GuidanceNotesService.instance.play("格子太小了",true);
                }
            }
            antique.CancleChoose();
        }
    }

}

public class AntiqueShelfService : MonoBehaviour
{
    public GameObject laneObj;
    public TweenAlpha laneLightTweenA;
    public AntiqueShelfItem[] antiqueShelfItems;

    public Antique[] antiques;

    [HideInInspector]
    public Antique curChooseAntique = null;

    public void Init()
    {
        // Slots are emptied before the antiques are placed, because ResetPosition marks each
        // antique's target slot as occupied.
        for (int i = 0; i < antiqueShelfItems.Length; i++)
        {
            antiqueShelfItems[i].isEmpty = true;
        }

        if (!Pass4Service.instance.data.isPutAntiqueFinsh)
        {
            laneObj.SetActive(false);
            for (int i = 0; i < antiques.Length; i++)
            {
                antiques[i].ResetPosition(false);
            }
        }
        else
        {
            laneObj.SetActive(true);
            // In the solved state the lane stays visible but its light tween is hidden.
            laneLightTweenA.gameObject.SetActive(false);
            for (int i = 0; i < antiques.Length; i++)
            {
                antiques[i].ResetPosition(true);
            }
        }
    }

    public void CheckFinish()
    {
        for (int i = 0; i < antiques.Length; i++)
        {
            // Compares slot references. The first antique found off its correct slot ends the
            // check without changes.
            if (antiques[i].locationItem != antiques[i].correctItem)
            {
                return;
            }
        }
        Pass4Service.instance.data.isPutAntiqueFinsh = true;
        ShowLane();
    }

    public void ClickLane()
    {
        // Hides the light before the lane panel opens.
        laneLightTweenA.gameObject.SetActive(false);
        Pass4Service.instance.GetLanePanel().OpenShow();
    }
    
    void ShowLane()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_jiemiSuccess); 
        laneObj.SetActive(true);
        // Y scale starts at 0 and grows to 1 over 0.5 s. The light tween starts only after that
        // growth completes.
        laneObj.transform.localScale = new Vector3(1, 0, 1);
        laneObj.transform.DOScaleY(1, 0.5f).OnComplete(ShowLaneLight);
    }

    void ShowLaneLight()
    {
        laneLightTweenA.gameObject.SetActive(true);
        laneLightTweenA.ResetToBeginning();
        laneLightTweenA.PlayForward();
    }
}
