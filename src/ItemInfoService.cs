/*
 * Represents one collection fragment tile that switches between an open child and a closed child.
 * When its button is clicked, it hands its sprite name, text and name to the parent page's
 * ItemInfoPagePalService.
 */
using UnityEngine;
//图鉴碎片脚本
public class ItemInfoService : MonoBehaviour {
    //开关两对象
    private GameObject _Open;
    private GameObject _Close;
    //碎片图片
    private UISprite _ItemShowSprite;
    //按钮
    private UIButton _button;
    //max图鉴数据结构
    private ItemInfo _ItemInfo;
    //图鉴界面通知
    private ItemInfoPagePalService _ItemInfoPagePal;
    
    /// <summary>
    /// The getters are private, so only this class reads these values. CreatItenInfo sets all
    /// three.
    /// </summary>
    public string Sname { private get; set; }
    public string Sinfo { private get; set; }
    public string Name { private get; set; }

    /// <summary>
    /// Depends on child order: child 1 is the open state and holds the button and, two levels down,
    /// the sprite. Child 0 is the closed state, and the parent must carry ItemInfoPagePalService.
    /// </summary>
    private void Awake() {
        _Open = transform.GetChild(1).gameObject;
        _button = _Open.GetComponent<UIButton>();
        _Close = transform.GetChild(0).gameObject;
        _ItemShowSprite = _Open.transform.GetChild(0).GetChild(0).GetComponent<UISprite>();
        _ItemInfoPagePal = transform.parent.GetComponent<ItemInfoPagePalService>();    
    }

    private void Start() {
        //按钮添加事件
        _button.onClick.Add(new EventDelegate(Btn_Clcik));
    }

    /**
     * 碎片生成 图片 信息 碎片名
     */
    public void CreatItenInfo(string _sname,string _info,string _name) {
        Sname = _sname;
        Sinfo = _info;
        Name = _name;
        
        _ItemShowSprite.spriteName = Sname;
    }

    /**
     * 返回数据查询命令
     */
    public ItemInfo GetItemInfo() {
        // The ItemInfo is built once from the values present at the first call. Later
        // CreatItenInfo calls change the sprite but not this cached object.
        if (_ItemInfo == null) {
            _ItemInfo = new ItemInfo(Sname, Sinfo,Name);
            return _ItemInfo;
        }

        return _ItemInfo;
    }
    
    /**
     * 开关
     */
    public void OpenShow() {
        _Open.SetActive(true);
        _Close.SetActive(false);
    }

    public void CloseShow() {
        _Close.SetActive(true);
        _Open.SetActive(false);
    }

    public void HideSelf() {
        gameObject.SetActive(false);
    }

    public void ShowSelf() {
        gameObject.SetActive(true);
    }

    private void Btn_Clcik() {
        CallPagePal(GetItemInfo());
    }

    //让窗口界面查询对象信息
    private void CallPagePal(ItemInfo _info) {
        _ItemInfoPagePal.CallMainPal(_info);
    }
}
