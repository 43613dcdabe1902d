/*
 * Holds all of the Pass4 level's saved progress and moves it to and from an Easy Save 3 file.
 * Pass4Service sets path and settings first. It then calls resetData when no file exists, or
 * readRecordData when one does. resetData writes the defaults and saves them at once. Every saved
 * field is stored under a key spelled like its field name, and the load method reads those same
 * keys back, so both methods must list the same fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass4Data : MonoBehaviour
{
    /// <summary>
    /// Ids of props now held. Pass4Service adds an id on pickup only when it goes to the prop
    /// column, never adds it twice, and removes it on use. InventoryManager is rebuilt from this
    /// list at init.
    /// </summary>
    public List<int> propList;
    public bool isGameOver;
    public bool isFirtInPass = true;
    /// <summary>
    /// Inclusive id range that resetData turns into the keys of propHadPickupDic. Neither bound is
    /// saved, so both come from the inspector.
    /// </summary>
    public int propIdBeginValue;
    public int propIdEndValue;
    /// <summary>
    /// Pickup flag for each prop. Scene prop buttons look it up by propId, so each such id must lie
    /// between propIdBeginValue and propIdEndValue or the lookup throws.
    /// </summary>
    public Dictionary<int, bool> propHadPickupDic = new Dictionary<int, bool>();

    #region song
    public bool[] isOrderFinished_book;
    public bool isOrderFinished_allBook;
    public bool isPutAntiqueFinsh;
    public bool isUsedKey;
    public bool isDeblockingLockDrawer;
    public bool isOpenLockDrawer;
    public bool isOpenUnLockDrawer;
    public bool isAddWaterToSlab;
    public bool isAddInkBlockToSlab;
    public bool isGetInk;
    public bool isWritten;
    public bool _is_use_604;

    /// <summary>
    /// Four entries, each -1 after reset.
    /// </summary>
    public int[] _clicksstate;
    #endregion

    public bool _is_firstenter_think2;
    #region yuan
    public bool _is_think2over;
    public bool _is_chat1over;
    public bool _is_chat2over;
    public int _chatstate;
    public bool _is_GetTheYishu;
    public bool _is_lookTheLetter;
    #endregion

    [Space(10)]
    public bool[] _IsJump;

    #region 46
    public bool isMilordGetDeadPaper;
    public bool isOrderMandarin;

    public bool _is_gamecanover;

    /// <summary>
    /// Three flags, all false after reset. TheLadyPanel reads indexes 0, 1 and 2, so a shorter
    /// saved array would fail there.
    /// </summary>
    public bool[] _is_chaunglianUp;

    /// <summary>
    /// Six entries keyed 0 to 5, each Vector3.zero after reset.
    /// </summary>
    public Dictionary<int, Vector3> _suipianPos = new Dictionary<int, Vector3>();
    public bool _is_FistEnterPinTuGame;
    /// <summary>
    /// Nine slots, each -1 after reset.
    /// </summary>
    public int[] _CurPintu;

    /// <summary>
    /// Keys 0 to 2, each mapped to -1 after reset.
    /// </summary>
    public Dictionary<int, int> _suipianParetn = new Dictionary<int, int>();

    public bool _is_pintuGameOver;
    #endregion
    public void resetData()
    {
        propList.Clear();
        isGameOver = false;
        isFirtInPass = true;
        propHadPickupDic.Clear();
        // Adds one false entry for each id in the inclusive range. With begin 3 and end 5 the keys
        // are 3, 4 and 5; with begin above end the dictionary stays empty. The Clear above matters
        // because Add throws on a key that is already present.
        for (int i = propIdBeginValue; i <= propIdEndValue; i++)
        {
            propHadPickupDic.Add(i, false);
        }

        #region moverData    
        isOrderFinished_book = new bool[5] { false, false, false, false, false };
        isOrderFinished_allBook = false;
        isPutAntiqueFinsh = false;

        isUsedKey = false;
        isDeblockingLockDrawer = false;
        isOpenLockDrawer = false;
        isOpenUnLockDrawer = false;
        isAddWaterToSlab = false;
        isAddInkBlockToSlab = false;
        isGetInk = false;
        isWritten = false;
        _is_use_604 = false;


        #endregion

        #region 46

        isMilordGetDeadPaper = false;
        isOrderMandarin = false;
        _is_gamecanover = false;
        _is_chaunglianUp = new bool[3];
        _suipianPos.Clear();
        _suipianParetn.Clear();
        // Both dictionaries were cleared just above, which keeps these Add calls from throwing
        // when reset runs more than once.
        for (int i = 0; i < 3; i++)
        {
            _suipianParetn.Add(i, -1);
        }

        for (int i = 0; i < 6; i++)
        {
            _suipianPos.Add(i, Vector3.zero);
        }
        // The two first-entry flags start true, while the other flags start false.
        _is_FistEnterPinTuGame = true;
        _CurPintu = new int[9] { -1, -1, -1, -1, -1, -1, -1, -1, -1 };
        _is_pintuGameOver = false;
        _clicksstate = new int[4] { -1, -1, -1, -1 };
        _is_firstenter_think2 = true;
        _is_think2over = false;
        _is_chat1over = false;
        _is_chat2over = false;
        _chatstate = 0;
        _is_GetTheYishu = false;
        _is_lookTheLetter = false;

        _IsJump = new bool[8] { false, false, false, false, false, false, false, false };

        #endregion

        // Writes the defaults at once, so the file exists and the next setData loads it instead of
        // resetting. Path and settings must already be set.
        saveRecordData();
    }

    #region save
    /// <summary>
    /// File settings and path used by every save and load. Pass4Service.setData fills both before
    /// resetData or readRecordData runs.
    /// </summary>
    [HideInInspector]
    public ES3Settings settings;
    [HideInInspector]
    public string path;
    public void saveRecordData()
    {
        // Each value goes under a key spelled like its field. readRecordData must use the
        // identical string, so renaming a key here alone breaks loading of that field.
        ES3.Save<List<int>>("propList", propList, path, settings);
        ES3.Save<bool>("isGameOver", isGameOver, path, settings);
        ES3.Save<bool>("isFirtInPass", isFirtInPass, path, settings);
        ES3.Save<Dictionary<int, bool>>("propHadPickupDic", propHadPickupDic, path, settings);

        #region song
        ES3.Save<bool[]>("isOrderFinished_book", isOrderFinished_book, path, settings);
        ES3.Save<bool>("isOrderFinished_allBook", isOrderFinished_allBook, path, settings);
        ES3.Save<bool>("isPutAntiqueFinsh", isPutAntiqueFinsh, path, settings);
        ES3.Save<bool>("isUsedKey", isUsedKey, path, settings);
        ES3.Save<bool>("isDeblockingLockDrawer", isDeblockingLockDrawer, path, settings);
        ES3.Save<bool>("isOpenLockDrawer", isOpenLockDrawer, path, settings);
        ES3.Save<bool>("isOpenUnLockDrawer", isOpenUnLockDrawer, path, settings);
        ES3.Save<bool>("isAddWaterToSlab", isAddWaterToSlab, path, settings);
        ES3.Save<bool>("isAddInkBlockToSlab", isAddInkBlockToSlab, path, settings);
        ES3.Save<bool>("isGetInk", isGetInk, path, settings);
        ES3.Save<bool>("isWritten", isWritten, path, settings);
        ES3.Save<bool>("_is_use_604", _is_use_604, path, settings);
        #endregion

        ES3.Save<bool>("isMilordGetDeadPaper", isMilordGetDeadPaper, path, settings);
        ES3.Save<bool>("isOrderMandarin", isOrderMandarin, path, settings);
        ES3.Save<bool>("_is_gamecanover", _is_gamecanover, path, settings);
        ES3.Save<bool[]>("_is_chaunglianUp", _is_chaunglianUp, path, settings);
        ES3.Save<Dictionary<int, Vector3>>("_suipianPos", _suipianPos, path, settings);
        ES3.Save<bool>("_is_FistEnterPinTuGame", _is_FistEnterPinTuGame, path, settings);
        ES3.Save<int[]>("_CurPintu", _CurPintu, path, settings);
        ES3.Save<Dictionary<int, int>>("_suipianParetn", _suipianParetn, path, settings);
        ES3.Save<bool>("_is_pintuGameOver", _is_pintuGameOver, path, settings);

        ES3.Save<int[]>("_clicksstate", _clicksstate, path, settings);
        ES3.Save<bool>("_is_firstenter_think2", _is_firstenter_think2, path, settings);
        ES3.Save<bool>("_is_think2over", _is_think2over, path, settings);
        ES3.Save<bool>("_is_chat1over", _is_chat1over, path, settings);
        ES3.Save<bool>("_is_chat2over", _is_chat2over, path, settings);
        ES3.Save<int>("_chatstate", _chatstate, path, settings);
        ES3.Save<bool>("_is_GetTheYishu", _is_GetTheYishu, path, settings);
        ES3.Save<bool>("_is_lookTheLetter", _is_lookTheLetter, path, settings);
        ES3.Save<bool[]>("_IsJump", _IsJump, path, settings);
    }

    public void readRecordData()
    {
        // Replaces every field with what the file holds, including the list, array and dictionary
        // references, so array lengths come from the saved data and not from resetData. No default
        // is passed to any Load call, so each key read here has to be present in the file.
        propList = ES3.Load<List<int>>("propList", path, settings);
        isGameOver = ES3.Load<bool>("isGameOver", path, settings);
        isFirtInPass = ES3.Load<bool>("isFirtInPass", path, settings);
        propHadPickupDic = ES3.Load<Dictionary<int, bool>>("propHadPickupDic", path, settings);

        #region song
        isOrderFinished_book = ES3.Load<bool[]>("isOrderFinished_book", path, settings);
        isOrderFinished_allBook = ES3.Load<bool>("isOrderFinished_allBook", path, settings);
        isPutAntiqueFinsh = ES3.Load<bool>("isPutAntiqueFinsh", path, settings);
        isUsedKey = ES3.Load<bool>("isUsedKey", path, settings);
        isDeblockingLockDrawer = ES3.Load<bool>("isDeblockingLockDrawer", path, settings);
        isOpenLockDrawer = ES3.Load<bool>("isOpenLockDrawer", path, settings);
        isOpenUnLockDrawer = ES3.Load<bool>("isOpenUnLockDrawer", path, settings);
        isAddWaterToSlab = ES3.Load<bool>("isAddWaterToSlab", path, settings);
        isAddInkBlockToSlab = ES3.Load<bool>("isAddInkBlockToSlab", path, settings);
        isGetInk = ES3.Load<bool>("isGetInk", path, settings);
        isWritten = ES3.Load<bool>("isWritten", path, settings);
        _is_use_604 = ES3.Load<bool>("_is_use_604", path, settings);
        #endregion

        isMilordGetDeadPaper = ES3.Load<bool>("isMilordGetDeadPaper", path, settings);
        isOrderMandarin = ES3.Load<bool>("isOrderMandarin", path, settings);
        _is_gamecanover = ES3.Load<bool>("_is_gamecanover", path, settings);
        _is_chaunglianUp = ES3.Load<bool[]>("_is_chaunglianUp", path, settings);
        _suipianPos = ES3.Load<Dictionary<int, Vector3>>("_suipianPos", path, settings);
        _is_FistEnterPinTuGame = ES3.Load<bool>("_is_FistEnterPinTuGame", path, settings);
        _CurPintu = ES3.Load<int[]>("_CurPintu", path, settings);
        _suipianParetn = ES3.Load<Dictionary<int, int>>("_suipianParetn", path, settings);
        _is_pintuGameOver = ES3.Load<bool>("_is_pintuGameOver", path, settings);

        _clicksstate = ES3.Load<int[]>("_clicksstate", path, settings);
        _is_firstenter_think2 = ES3.Load<bool>("_is_firstenter_think2", path, settings);
        _is_think2over = ES3.Load<bool>("_is_think2over", path, settings);
        _is_chat1over = ES3.Load<bool>("_is_chat1over", path, settings);
        _is_chat2over = ES3.Load<bool>("_is_chat2over", path, settings);
        _chatstate = ES3.Load<int>("_chatstate", path, settings);
        _is_GetTheYishu = ES3.Load<bool>("_is_GetTheYishu", path, settings);
        _is_lookTheLetter = ES3.Load<bool>("_is_lookTheLetter", path, settings);
        _IsJump = ES3.Load<bool[]>("_IsJump", path, settings);
    }
    #endregion
}
