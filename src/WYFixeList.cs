/*
 * WYDefaultList variant that shows only the rows that fit completely. The fit count is floored
 * rather than ceiled, and initItem stops at that count, so later rows stay in datas without an
 * item.
 */
using System;
 
using UnityEngine;
public class WYFixeList : WYDefaultList
{
    protected override void Awake()
    {
        base.Awake();
        // A height of 450 with itemHeight 100 gives 4 here instead of 5.
        listView_FitCount = Mathf.FloorToInt(listView_Scale / itemHeight);
    }

    protected override void initItem()
    {
        if (listReset == ListReset.everyTime || (listReset == ListReset.once && isReset == false))
        {
            isReset = true;
            parents_scrollView.ResetPosition();
        }
        for (int i = 0; i < items.Count; i++)
        {
            items[i].gameObject.SetActive(false);
        }
        WYItem item;
        for (int i = 0; i < dataCount; i++)
        {
            if (i >= listView_FitCount)
            {
                // Returning ends binding at the fit count, so the pool never grows past
                // listView_FitCount.
                return;
            }
            if (i < items.Count)
            {
                items[i].gameObject.SetActive(true);
            }
            else
            {
                GameObject go = Instantiate(itemPref) as GameObject;
                go.transform.parent = parents_panel.transform;
                go.transform.localEulerAngles = new Vector3(0, 0, 0);
                go.transform.localScale = new Vector3(1, 1, 1);
                item = go.GetComponent("WYItem") as WYItem;
                go.transform.localPosition = datas[i].position;
                items.Add(item);
            }
            items[i].changeContent(i, datas[i], this);
        }
    }
}
