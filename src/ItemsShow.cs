using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 子物体显示动画
/// </summary>
public class ItemsShow : MonoBehaviour
{
    public Vector3 _LocleScale;
    /// <summary>
    /// 显示
    /// </summary>
    public void SHowCall()
    {
        // Plays the 0.3 s pop-in scale and shows the object.
        ItemsAni.SmallAni_Scale(this.transform, 0.3f);
        this.gameObject.SetActive(true);
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public void InitCall()
    {
        this.gameObject.SetActive(false);
    }
}
