/*
 * Fires overEvent once, either when setEnd is called directly or on the first frame after a timed
 * deadline. Example: setBeginOverForTime(2) at Time.time 10 fires on the first Update after 12.
 */
using UnityEngine;
using UnityEngine.Events;

public class OverEventService : MonoBehaviour
{
    public UnityEvent overEvent = new UnityEvent();
    bool isRun;
    float uTime;
    float lastTime;
    float endTime;

    public void setBeginOverForTime(float _useTime)
    {
        this.lastTime = Time.time;
        this.uTime = _useTime;
        this.endTime = this.lastTime + this.uTime;
        this.isRun = true;
    }

    private void Update()
    {
        if (!isRun)
            return;
        if (this.endTime < Time.time)
        {
            this.setEnd();
        }
    }

    public void setEnd()
    {
        this.isRun = false;
        if (this.overEvent != null)
        {
            this.overEvent.Invoke();
        }
    }
}
