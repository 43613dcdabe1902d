/*
 * Burn effect: PlayEffect shows the object and starts the paper and fire frame players; StopPlay
 * only hides it.
 */
using UnityEngine;

public class Pass6_bloodEffect : MonoBehaviour
{
    public WYUvPlay _Paper;//纸张序列帧
    public WYUvPlay _Fire;
    public void StopPlay()
    {
        this.gameObject.SetActive(false);
    }
    public void PlayEffect()
    {
        this.gameObject.SetActive(true);
        _Paper.playRun();
        _Fire.playRun();
    }
}
