/*
 * Lays out a scrolling list of item prefabs inside a clipped NGUI panel. Awake derives the visible
 * extent and the first row's position from the panel's clip range. initData clears datas, parses a
 * delimited string or a JSON array into WYAttributeModel rows of oneItemHaveDate entries each with
 * a precomputed position, then calls initItem. initItem hides every pooled item, reuses or
 * instantiates one per row and binds it via changeContent. The items list is never cleared, so
 * instances are reused across calls. parents_panel, itemHeight and movement must be set before
 * Awake runs.
 */
using System.Collections;
using System.Collections.Generic;
using System;
 
using UnityEngine;
public class WYDefaultList : MonoBehaviour
{
    [HideInInspector]
    public UIPanel parents_panel;
    [HideInInspector]
    public UIScrollView parents_scrollView;
    [HideInInspector]
    public float itemHeight;
    [HideInInspector]
    public int oneItemHaveDate = 1;

    [HideInInspector]
    public Movement movement;
    [HideInInspector]
    public DataFormat dataFormat;

    [HideInInspector]
    public UnityEngine.GameObject itemPref;
    [HideInInspector]
    public Vector3 firstItemBeginPosition;
    [HideInInspector]
    public Vector3 listView_BeginPosition;
    [HideInInspector]
    public float listView_Scale;
    [HideInInspector]
    public int listView_FitCount;//最多可填入的数量
    [HideInInspector]
    public int dataCount;

    [HideInInspector]
    public ListReset listReset = ListReset.everyTime;

    /// <summary>
    /// Pooled item instances; items[i] displays datas[i]. It grows as needed and is never shrunk.
    /// </summary>
    public List<WYItem> items = new List<WYItem>();
    [HideInInspector]
    public List<WYAttributeModel> datas = new List<WYAttributeModel>();

    /// <summary>
    /// Only ListReset.once reads this flag, so the scroll view is reset on the first initItem call
    /// alone.
    /// </summary>
    protected bool isReset;// 已经是重置 true  只针对 每一次重置 进行判断

    protected virtual void Awake()
    {
        try
        {
            // clipRange.w is the clip height and .z the width, so listView_Scale is the extent
            // along the scroll axis.
            listView_Scale = (movement == Movement.Vertical) ? parents_panel.clipRange.w : parents_panel.clipRange.z;
            // Counts partly visible rows too: a height of 450 with itemHeight 100 gives 5.
            listView_FitCount = Mathf.CeilToInt(listView_Scale / itemHeight);
            listView_BeginPosition = parents_panel.transform.localPosition;
            // Centres the first row half an item inside the top or left edge: a scale of 400 with
            // itemHeight 100 gives y = 150 for a vertical list.
            firstItemBeginPosition = (movement == Movement.Vertical) ?
                new Vector3(0, +listView_Scale / 2 - itemHeight / 2, 0) :
                new Vector3(-(listView_Scale / 2 - itemHeight / 2), 0, 0);
            // Rows are positioned from the panel origin, so the clip offset is zeroed to match.
            parents_panel.clipOffset = new Vector2(0, 0);
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

    protected virtual void spiteData_Dictionary(string s)
    {
        try
        {
            // Input that is not a JSON array casts to null, and the overload then returns without
            // adding rows.
            IList tMLIst = MiniJSON.Json.Deserialize(s) as IList;
            spiteData_Dictionary(tMLIst);
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }
    protected virtual void spiteData_Dictionary(IList creatItemJson)
    {
        try
        {
            if (creatItemJson == null)
            {
                return;
            }
            int itemLength = creatItemJson.Count;
            WYAttributeModel tempAttributeModel = null;
            for (int i = 0; i < itemLength; i++)
            {
                // Starts a new row every oneItemHaveDate entries. For example, 3 per row and 7
                // entries give rows 0-2, 3-5 and 6. The last row keeps two null slots, which
                // WYItem hides.
                if (i % oneItemHaveDate == 0)
                {
                    tempAttributeModel = new WYAttributeModel();
                    tempAttributeModel.dataModel = new WYDataModel[oneItemHaveDate];
                }
                tempAttributeModel.dataModel[i % oneItemHaveDate] = new WYDataModel();
                // An entry that is not a JSON object becomes null through the as cast.
                tempAttributeModel.dataModel[i % oneItemHaveDate].dictionarysData = creatItemJson[i] as IDictionary;
                if (i % oneItemHaveDate == oneItemHaveDate - 1 || i == itemLength - 1)
                {
                    // datas.Count before Add is this row's index. Vertical rows step down by
                    // itemHeight and horizontal rows step right: row 2 with a first y of 150 and
                    // itemHeight 100 lands at y = -50.
                    tempAttributeModel.position = (movement == Movement.Vertical) ? new Vector3(0, firstItemBeginPosition.y - itemHeight * datas.Count, 0) : new Vector3(firstItemBeginPosition.x + itemHeight * datas.Count, 0, 0);
                    datas.Add(tempAttributeModel);
                }
            }
            // dataCount is the number of rows, not entries, and bounds the loop in initItem.
            dataCount = datas.Count;
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

    protected virtual void spiteData_string(string s, char splitFlag)
    {
        try
        {
            // Split keeps empty entries, so "a;;b" yields three cells, one of them empty.
            string[] itemDataStringArr = s.Split(splitFlag);
            int itemLength = itemDataStringArr.Length;
            WYAttributeModel tempAttributeModel = null;
            for (int i = 0; i < itemLength; i++)
            {
                if (i % oneItemHaveDate == 0)
                {
                    tempAttributeModel = new WYAttributeModel();
                    tempAttributeModel.dataModel = new WYDataModel[oneItemHaveDate];
                }
                tempAttributeModel.dataModel[i % oneItemHaveDate] = new WYDataModel();
                tempAttributeModel.dataModel[i % oneItemHaveDate].stringData = itemDataStringArr[i];
                if (i % oneItemHaveDate == oneItemHaveDate - 1 || i == itemLength - 1)
                {
                    tempAttributeModel.position = (movement == Movement.Vertical) ? new Vector3(0, firstItemBeginPosition.y - itemHeight * datas.Count, 0) : new Vector3(firstItemBeginPosition.x + itemHeight * datas.Count, 0, 0);
                    datas.Add(tempAttributeModel);
                }
            }
            dataCount = datas.Count;
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

    protected virtual void initItem()
    {
        // everyTime resets the scroll on every call, once only on the first call, and inView never
        // resets here.
        if (listReset == ListReset.everyTime || (listReset == ListReset.once && isReset == false))
        {
            isReset = true;
            parents_scrollView.ResetPosition();
        }
        for (int i = 0; i < items.Count; i++)
        {
            // Hiding everything first keeps items beyond the new dataCount hidden when the list
            // shrinks.
            items[i].gameObject.SetActive(false);
        }
        WYItem item;
        for (int i = 0; i < dataCount; i++)
        {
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
                // Position is set only at creation. Reused items keep theirs, which matches
                // because row i always computes the same position.
                go.transform.localPosition = datas[i].position;
                items.Add(item);
            }
            items[i].changeContent(i, datas[i], this);
        }
    }


    public virtual void initData(string s, char splitFlag = ';')
    {
        // Clearing first makes the row indices, and so the positions, start from zero again.
        dataCount = 0;
        datas.Clear();
        if (dataFormat == DataFormat.str)
        {
            spiteData_string(s, splitFlag);
        }
        else
        {
            spiteData_Dictionary(s);
        }
        initItem();
    }

    /// <summary>
    /// Always parses entries as dictionaries, whatever dataFormat says.
    /// </summary>
    public virtual void initData(IList s)
    {
        dataCount = 0;
        datas.Clear();
        spiteData_Dictionary(s);
        initItem();
    }



    [HideInInspector]
    public enum Movement
    {
        Vertical,
        Horizontal,
    }
    [HideInInspector]
    public enum DataFormat
    {
        json,
        str,
    }
    [HideInInspector]
    public enum ListReset
    {
        once,
        everyTime,
        inView,
    }
}
