/*
 * While running, Update plays the door-click sound at most once every jiangeTime seconds.
 */
using UnityEngine;

public class ClickDoorSoundManager : MonoBehaviour {

    private bool isRun;
    private float lastTime = -100;

    public float jiangeTime=10;

    public void play() {
        // Setting lastTime 100 s back makes the first sound play on the next Update whenever
        // jiangeTime is under 100. With 10, a play at t=50 gives sounds near 50, 60, 70 and so on.
        lastTime = Time.time - 100;
        isRun = true;
    }

    public void stop() {
        isRun = false;
    }
    void Update() {
        if (isRun) {
            if (lastTime + jiangeTime < Time.time) {
                lastTime = Time.time;
                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_clickDoor);
            }
        }
    }
}
