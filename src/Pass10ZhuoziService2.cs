/*
 * Shows stacks of objects for _yn and _fr whose visible length follows counters in the level data,
 * and advances a counter when its item is used. Both counters stop at 2.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Pass10ZhuoziService2 : MonoBehaviour, IInit {
    public List<GameObject> _sb_yns;  
    public List<GameObject> _sb_frs;  
    [Space(20)]
    private Pass10Data_New data_New;
    public void Init()
    {
        data_New = Pass10Service_New.instance.data;
        First_GameInit();
        TwoInit();
    }

    public void First_GameInit()
    {
        for (int i = 0; i < _sb_frs.Count; i++)
        {
            _sb_frs[i].SetActive(false);
        }
        for (int i = 0; i < _sb_yns.Count; i++)
        {
            _sb_yns[i].SetActive(false);
        }
    }
    public void TwoInit()
    {
        // The <= loops show counter + 1 objects, so a counter of 0 still shows the first one. For
        // example, _subingcount_fr 2 shows _sb_frs[0] to [2], so each list needs counter + 1
        // entries.
        for (int i = 0; i <= data_New._subingcount_fr; i++)
        {
            _sb_frs[i].SetActive(true);
        }
        for (int i = 0;i <= data_New._subingcount_yn; i++)
        {
            _sb_yns[i].SetActive(true);
        }
        FlashYn();
    }
    public void Usesb_yn()
    {
        if (data_New._subingcount_yn < 2)
        {
            // The _yn counter can go from 1 to 2 only after _is_usehuajiasb is set.
            if (!data_New._is_usehuajiasb &&data_New._subingcount_yn == 1)
            {
                return;
            }
            data_New._subingcount_yn++;
            _sb_yns[data_New._subingcount_yn].SetActive(true);
            FlashInit();
            FlashYn();
        }
    }
    public void Usesb_fr()
    {
        
        if (data_New._subingcount_fr < 2)
        {
            if (data_New._subingcount_fr == 2)
            {
                return;
            }
            data_New._subingcount_fr++;
            _sb_frs[data_New._subingcount_fr].SetActive(true);
            FlashInit();
            FlashYn();
        }

    }
    void FlashYn()
    {
        // When fr is 2, yn is 1 and _is_guanjiasb is false, chat state 4 is set and the chat is
        // re-initialized. This also fires from Init whenever the saved counters match.
        if (data_New._subingcount_fr == 2 && data_New._subingcount_yn == 1 && !data_New._is_guanjiasb)
        {
            data_New._chatState = 4;
            Pass10Service_New.instance._ChatService.Init();
        }
        
    }
    void FlashInit()
    {
    }


}
