/*
 * Exposes four parameterless methods, each raising its own inspector-assigned UnityEvent, so one
 * call target can fire whichever listener set is wired to that slot.
 */
using UnityEngine;
using UnityEngine.Events;

public class CKRAudioManger : MonoBehaviour
{
    public UnityEvent audioPlay1;
    public UnityEvent audioPlay2;
    public UnityEvent audioPlay3;
    public UnityEvent audioPlay4;

    public void Audio_Play1()
    {
        audioPlay1?.Invoke();
    }

    public void Audio_Play2()
    {
        audioPlay2?.Invoke();
    }

    public void Audio_Play3()
    {
        audioPlay3?.Invoke();
    }

    public void Audio_Play4()
    {
        audioPlay4?.Invoke();
    }
}
