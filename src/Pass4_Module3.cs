/*
 * Runs a book-sorting puzzle. Each BookGroup keeps its BookModel children in display order and
 * swaps two books when a second, different book is chosen after a first. Every swap is mirrored
 * onto the matching BookGroupForShow through BookShelfService.UpdatePosionForShow, so the shelf
 * display keeps the same order. The group then joins its books' number strings and compares the
 * result with correctOrder. BookShelfService.curOperationGroup is set when a display group is
 * clicked; swaps made while it is -1, such as Init's sorting, skip the completion check. Both
 * completing and skipping write isOrderFinished_book for the group.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 书组类，控制该组的所有书籍
/// </summary>
public class BookGroup : MonoBehaviour
{
    //在shelfGrounp中的下标
    private int groupIndex = -1;
    //书本模型组
    public BookModel[] bookModels;
    //该组当前选中的书本
    private BookModel curChooseBook;
    //初始数字顺序串
    public string initOrder;
    //正确数字顺序串
    public string correctOrder;
    //当前数字顺序串
    private string curOrder;

    public void Init(int index)
    {
        // groupIndex must be set before SortBook runs, because ExchangePosition uses it to find
        // the matching display group.
        groupIndex = index;
        if (!Pass4Service.instance.data.isOrderFinished_book[index])
        {
            SortBook(initOrder);
        }
        else
        {
            SortBook(correctOrder);
        }
    }
    /// <summary>
    /// 设置当前选择书本，点击书本模型时触发
    /// </summary>
    /// <param name="_bookModel"></param>
    public void SetCurChooseBook(BookModel _bookModel)
    {
        // A swap happens only when a book is already chosen and a different one arrives. Passing
        // null or the same book just replaces the selection. After a swap both books snap back to
        // originPos and the selection clears.
        if (_bookModel != null && curChooseBook != null && _bookModel != curChooseBook)
        {
            ExchangePosition(curChooseBook, _bookModel);
            curChooseBook.ResetPosition();
            _bookModel.ResetPosition();
            curChooseBook = null;
        }
        else
        {
            curChooseBook = _bookModel;
        }
    }
    /// <summary>
    /// 交换位置
    /// </summary>
    public void ExchangePosition(BookModel book1, BookModel book2)
    {
        // Keeps each book's curIndex equal to its slot in bookModels. The array slots are
        // exchanged using the old curIndex values, then positions, the display group and
        // originPos. curIndex is swapped last, because every earlier step reads the old indices.
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_changeBookPos);

        // 交换Index
        bookModels[book1.curIndex] = book2;
        bookModels[book2.curIndex] = book1;
        // 交换显示位置
        Vector3 tempVector3 = book1.transform.localPosition;
        // Only x is exchanged: each book keeps its own y, and z is forced to 0.
        book1.transform.localPosition = new Vector3(book2.transform.localPosition.x,
                                                    book1.transform.localPosition.y,
                                                    0);
        book2.transform.localPosition = new Vector3(tempVector3.x,
                                                    book2.transform.localPosition.y,
                                                    0);
        //更新该组书本在bookGroupForShows中的位置信息
        Pass4Service.instance.bookShelfService.UpdatePosionForShow(
            groupIndex, book1.curIndex, book2.curIndex);
        // 交换OriginPos记录
        Vector3 tempVector3_origin = book1.originPos;
        // originPos is swapped on x as well, so that ResetPosition lowers each book into its new
        // slot.
        book1.originPos = new Vector3(book2.originPos.x, book1.originPos.y, 0);
        book2.originPos = new Vector3(tempVector3_origin.x, book2.originPos.y, 0);

        int tempIndex = book1.curIndex;
        book1.curIndex = book2.curIndex;
        book2.curIndex = tempIndex;

        // Runs after every swap, including swaps made by SortBook.
        CheckFinish();
    }
    /// <summary>
    /// 初始化时进行排序
    /// </summary>
    private void SortBook(string _orderStr)
    {
        // For each character i of the order string, finds the book whose number matches and swaps
        // it into slot i. For example, books 2,1,3 with order "123": at i=0 book 1 is found at j=1
        // and swapped, giving 1,2,3; at i=1 and i=2 the book is already in place. Matching
        // compares one-character strings.
        for (int i = 0; i < _orderStr.Length; i++)
        {
            for (int j = 0; j < bookModels.Length; j++)
            {
                if (bookModels[j].number.Equals(_orderStr[i] + ""))
                {
                    if (i == j)
                    {
                        break;
                    }
                    else
                    {
                        ExchangePosition(bookModels[i], bookModels[j]);
                        continue;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 检查是否完成该组排序
    /// </summary>
    private void CheckFinish()
    {
        // -1 means no group was opened from the display, as during Init.
        if (Pass4Service.instance.bookShelfService.curOperationGroup == -1)
            return;
        curOrder = "";
        for (int i = 0; i < bookModels.Length; i++)
        {
            // Numbers are joined in array order, e.g. "1"+"2"+"3" gives "123".
            curOrder += bookModels[i].number;
        }
        if (curOrder.Equals(correctOrder))
        {
            Pass4Service.instance.GetExchangePositionPanel()._Jumps[Pass4Service.instance.bookShelfService.curOperationGroup].OverPlayshow();
            Pass4Service.instance.data.isOrderFinished_book[groupIndex] = true;
            Pass4Service.instance.GetExchangePositionPanel().ShowLine();

        }
    }
    /// <summary>
    /// 跳过排序游戏
    /// </summary>
    public void JumpGame()
    {
        // Sorts into the correct order, then snaps every book back to originPos so that any lifted
        // book drops. The group is then marked finished.
        SortBook(correctOrder);
        for (int i = 0; i < bookModels.Length; i++)
        {
            bookModels[i].ResetPosition();
        }
        Pass4Service.instance.data.isOrderFinished_book[groupIndex] = true;
        Pass4Service.instance.GetExchangePositionPanel().ShowLine();
        Pass4Service.instance.GetExchangePositionPanel()._Jumps[Pass4Service.instance.bookShelfService.curOperationGroup].OverPlayshow();

    }
}

/// <summary>
/// 展示书组模型类
/// </summary>
public class BookGroupForShow : MonoBehaviour
{
    public GameObject[] bookObjs;
    public int groupIndex;
    /// <summary>
    /// 点击该书组时，进入显示排序
    /// </summary>
    public void ClickBookGroup()
    {
        // Set before the panel opens, so that the panel works on this group.
        Pass4Service.instance.bookShelfService.curOperationGroup = groupIndex;
        Pass4Service.instance.GetExchangePositionPanel().OpenShow();
    }

    /// <summary>
    /// 交换bookObjs数组元素
    /// </summary>
    /// <param name="_index1"></param>
    /// <param name="_index2"></param>
    public void Exchange(int _index1, int _index2)
    {
        // Mirrors a BookGroup swap: x is exchanged, y kept and z zeroed. The array entries are
        // then swapped so their indices keep matching the group's bookModels.
        Vector3 tempVector3 = bookObjs[_index1].transform.localPosition;
        bookObjs[_index1].transform.localPosition = new Vector3(bookObjs[_index2].transform.localPosition.x,
                                                    bookObjs[_index1].transform.localPosition.y,
                                                    0);
        bookObjs[_index2].transform.localPosition = new Vector3(tempVector3.x,
                                                    bookObjs[_index2].transform.localPosition.y,
                                                    0);
        GameObject temp = bookObjs[_index1];
        bookObjs[_index1] = bookObjs[_index2];
        bookObjs[_index2] = temp;
    }
}

/// <summary>
/// 单本书籍模型类
/// </summary>
public class BookModel : MonoBehaviour
{
    /// <summary>
    /// Compared one character at a time against the order strings in BookGroup.
    /// </summary>
    public string number = "";
    //在单本书籍父物体中的下标
    public int curIndex = -1;
    /// <summary>
    /// How far a chosen book is raised, in local units.
    /// </summary>
    private float showHigh = 20;
    [HideInInspector]
    public Vector3 originPos;
    private UIButton button;
    private BookGroup bookGroup;
    private bool isChoose;
    void Start()
    {
        // Registers the click through UIButton.onClick and takes BookGroup from the direct parent.
        // The starting local position is captured as originPos.
        button = GetComponent<UIButton>();
        bookGroup = transform.parent.GetComponent<BookGroup>();
        EventDelegate clickBook = new EventDelegate(ClickBook);
        button.onClick.Add(clickBook);
        originPos = transform.localPosition;
    }


    private void ClickBook()
    {
        if (!isChoose)
        {
            isChoose = true;
            // The group is told of the choice only after the 0.3 s lift completes. Deselecting
            // reports null only after the drop completes.
            transform.DOLocalMoveY(originPos.y + showHigh, 0.3f).OnComplete(() => { bookGroup.SetCurChooseBook(this); });
        }
        else
        {
            isChoose = false;
            transform.DOLocalMoveY(originPos.y, 0.3f).OnComplete(() => { bookGroup.SetCurChooseBook(null); });
        }
    }
    /// <summary>
    /// 重置书本位置
    /// </summary>
    public void ResetPosition()
    {
        // Snaps to originPos without a tween and clears the choice flag.
        isChoose = false;
        transform.localPosition = originPos;
    }
}

/// <summary>
/// 书架管理类
/// </summary>
public class BookShelfService : MonoBehaviour
{
    /// <summary>
    /// 当前操作书本的组
    /// </summary>
    [HideInInspector]
    public int curOperationGroup = -1;
    /// <summary>
    /// 展示模型的集合
    /// </summary>
    public BookGroupForShow[] bookGroupForShows;
    /// <summary>
    /// 更新展示模型中的书本数组
    /// </summary>
    /// <param name="_groupIndex">对应书组在bookGroups中的下标</param>
    /// <param name="_index1">书本在bookGroup中的下标</param>
    /// <param name="_index2">书本在bookGroup中的下标</param>
    public void UpdatePosionForShow(int _groupIndex, int _index1, int _index2)
    {
        // The group index must match BookGroup.groupIndex; the two book indices are positions
        // within that group.
        bookGroupForShows[_groupIndex].Exchange(_index1, _index2);
    }
    /// <summary>
    /// 点击书架上家源树按钮
    /// </summary>
    public void ButtonClick_FamilyTree()
    {
        Pass4Service.instance.GetShowFamilyTreePanel().OpenShow();
    }
    /// <summary>
    /// 点击书架上诏文按钮
    /// </summary>
    public void ButtonClick_ImperialEdict()
    {
        Pass4Service.instance.GetShowImperialEdictPanel().OpenShow();
    }
}



/// <summary>
///  小柜钥匙
/// </summary>
public class CupBoardKey : MonoBehaviour
{

    //开锁完成事件
    public void DelockFinish()
    {
        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_openLock);
        // Plays the unlock sound, then opens the small box.
        Pass4Service.instance.GetSmallBoxService().OpenBox();
    }

}
