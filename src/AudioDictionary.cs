/*
 * Holds AudioClip references assigned in the Inspector, so other scripts pick a clip by field name
 * through GameSoundManager.audioDic rather than loading it themselves. There are no methods; the
 * class is only a set of named slots.
 */
using UnityEngine;

/// <summary>
/// Every sound of the game, set on one object in the scene and read through GameSoundManager.audioDic.
/// </summary>
public class AudioDictionary : MonoBehaviour
{
    /// <summary>
    /// The bg prefix marks a group only. These are plain AudioClip fields like the rest, so how a
    /// clip is played is up to the script that plays it.
    /// </summary>
    public AudioClip audioClip_bg_pass, audioClip_bg_start;
    /// <summary>
    /// Fields are grouped by prefix (one, two, yx, pass), and nothing in this class treats the
    /// groups differently. Renaming a field breaks every caller that reads it by name and drops the
    /// clip assigned to it in the Inspector.
    /// </summary>
    public AudioClip audioClip_one_baguafuxian, audioClip_one_banmuban, audioClip_one_bokaicaocong,
        audioClip_one_button, audioClip_one_chantu, audioClip_one_ciqisui, audioClip_one_dalei,
        audioClip_one_didongshanyao, audioClip_one_fanshu, audioClip_one_gaozizaodi,
        audioClip_one_jiangshizhuanmen, audioClip_one_lizifeixing, audioClip_one_moyao,
        audioClip_one_mutoubutton, audioClip_one_openxiangzi, audioClip_one_qizidiaoluo,
        audioClip_one_shandongdishui, audioClip_one_suaitongqi, audioClip_one_yaoshui,
        audioClip_one_zajixueshi, audioClip_one_zhanfakaiqi, audioClip_one_zhuanpanzhuandong;
    /// <summary>
    /// The two group follows the same rules: one clip per field, chosen by name at the call site.
    /// </summary>
    public AudioClip audioClip_two_chouti, audioClip_two_dianbosheng, audioClip_two_jiandao,
        audioClip_two_jiaohuanrongqi, audioClip_two_kaisuo, audioClip_two_kanfa,
        audioClip_two_keshou, audioClip_two_luoshui, audioClip_two_mofalizi2,
        audioClip_two_mutoujiguanopen, audioClip_two_muzhizhuandong, audioClip_two_niaojiao,
        audioClip_two_paopaobutton, audioClip_two_shuishaokai, audioClip_two_tieqiluodi,
        audioClip_two_yanshui;
    /// <summary>
    /// audioClip_yx_button is the tap sound that PassCommonService, PassTishiTCService and
    /// SettingSoundTCService play through playOneShot(clip, false).
    /// </summary>
    public AudioClip audioClip_yx_angeMove, audioClip_yx_biggirl_jingya, audioClip_yx_boilWater,
        audioClip_yx_book, audioClip_yx_brokenSword, audioClip_yx_button,
        audioClip_yx_changeBookPos, audioClip_yx_click, audioClip_yx_clickCiqi,
        audioClip_yx_clickDoor, audioClip_yx_denglong, audioClip_yx_fireBurning,
        audioClip_yx_fireUp, audioClip_yx_flame, audioClip_yx_geziFly, audioClip_yx_geziGugu,
        audioClip_yx_isLocked, audioClip_yx_jiemiSuccess, audioClip_yx_mukuaiMove,
        audioClip_yx_openCabinet, audioClip_yx_openLock, audioClip_yx_passGameOver,
        audioClip_yx_plants, audioClip_yx_pourWater, audioClip_yx_putFireWoood,
        audioClip_yx_putdownMukuai, audioClip_yx_rollZhuchai, audioClip_yx_sihua,
        audioClip_yx_tanqin_Da, audioClip_yx_tanqin_Gou, audioClip_yx_tanqin_Mo,
        audioClip_yx_tanqin_Pi, audioClip_yx_tanqin_Ti, audioClip_yx_tanqin_Tiao,
        audioClip_yx_tanqin_Tuo, audioClip_yx_tanqin_Zhai, audioClip_yx_useProp,
        audioClip_yx_usePropError, audioClip_yx_wood, audioClip_yx_wood2;
    /// <summary>
    /// These clips are named after single levels by their numbers.
    /// </summary>
    public AudioClip audioClip_pass11_dengziliekai, audioClip_pass20_paidachibang, audioClip_pass6_lingdang;
    /// <summary>
    /// InventoyUIManager plays this clip only for an Add change to the inventory, not for Remove or
    /// Reset.
    /// </summary>
    public AudioClip audioClip_updateInventory;
}
