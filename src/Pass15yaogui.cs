/*
 * Shows a cabinet of drawers and pickable items. On open it counts inventory items with ids 1501
 * to 1516 and raises a blocking overlay once that count reaches maxCount. At most one drawer is
 * kept open, and which one is recorded in data.isOpen_ygArrs so the state survives reopening.
 * Picking an item raises the count and disables that item's button.
 */
using UnityEngine;

public class Pass15yaogui : ViewWindowService
{
    
	[Header("private")]
    public DrawerModel[] drawerModels;
    public PropButtonService[] propBtServices;


    int yaoCount ;
    public int maxCount=4;
    Pass15Data data;
    public GameObject zhedang;

    /// <summary>
    /// -1 means no drawer is open.
    /// </summary>
    int curOpenGuiziId = -1;


    protected override void OpenInit()
    {
        base.OpenInit();

        data = Pass15Service.instance.data;
        yaoCount = 0;
        // Example: an inventory holding 1501, 1503 and 2001 gives yaoCount 2, so with maxCount 4
        // the overlay stays hidden.
        for (int i = 0; i < InventoryManager.instance.inventoryItemList.Count; i++) {
            Inventory inventory = InventoryManager.instance.inventoryItemList[i].Inventory;
            if (inventory.Id >= 1501 && inventory.Id <= 1516) {
                yaoCount = yaoCount + 1;
            }
        }
        curOpenGuiziId = -1;

        for (int i = 0; i < propBtServices.Length; i++)
        {
            propBtServices[i].init(false);
        }
        // isOpen_ygArrs needs at least drawerModels.Length entries; if several are flagged open,
        // the last index becomes curOpenGuiziId.
        for (int i = 0; i < drawerModels.Length; i++)
        {
            drawerModels[i].init(data.isOpen_ygArrs[i]);
            if (data.isOpen_ygArrs[i])
                curOpenGuiziId = i;
        }

        SetStateForYaoxiang();
    }


	/// <summary>
	/// Called when a drawer's animation finishes. A different drawer that was open is closed in
	/// both view and data, then this drawer's own isOpen is stored, so closing the same drawer
	/// writes false.
	/// </summary>
	public void Z_finishEvent_openDrawer(int _drawerId){
		if (curOpenGuiziId != -1 && curOpenGuiziId != _drawerId) {
			drawerModels [curOpenGuiziId].init (false);
			data.isOpen_ygArrs [curOpenGuiziId] = false;
		}
		curOpenGuiziId = _drawerId;
		data.isOpen_ygArrs [_drawerId] = drawerModels [_drawerId].isOpen;

	}

    public void Z_check_prop_event(int id)
    {
        // Counts the pickup directly instead of rescanning the inventory; id indexes
        // propBtServices.
        yaoCount++;
        SetStateForYaoxiang();
        propBtServices[id].init(false);
    }

    void SetStateForYaoxiang()
    {
        // The overlay appears at maxCount or above and hides again below it.
        if (yaoCount >= maxCount)
        {
            zhedang.SetActive(true);
        }
        else {
            zhedang.SetActive(false);
        }
    }

    public void Click_zhedang()
    {
        // Tapping the overlay shows a guidance message instead of letting another item be taken.
        GuidanceNotesService.instance.play("药包满了!", true);
    }


    void Awake()
    {
        // Same fixed child layout as the other views.
        mainObj = transform.GetChild(0).gameObject;
        returnObj = transform.GetChild(1).gameObject;

        transform.GetChild(1).GetChild(0).
            GetComponent<UIButton>().onClick.Add(new EventDelegate(ButtonClick_Close));

        overEvent_open = transform.GetChild(1).GetChild(1)
            .GetComponent<OverEventService>();
        overEvent_open.overEvent.AddListener(ChangeView_open);

        overEvent_close = transform.GetChild(1).GetChild(2)
            .GetComponent<OverEventService>();
        overEvent_close.overEvent.AddListener(ChangeView_close);
    }
}
