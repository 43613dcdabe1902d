/*
 * Scrolls the texture's UV rect every frame, lowering x by speedX and raising y by speedY per
 * second while keeping the size read in Start, and starts the looping boil sound whenever the
 * object is enabled.
 */
using UnityEngine;

public class ChitangService : MonoBehaviour {
    public UITexture texture;

    private float uv_width, uv_height;

    public float speedX = 1;
    public float speedY = 1;
    private float offsetX, offsetY;

    private void Start() {
        uv_width = texture.uvRect.width;
        uv_height = texture.uvRect.height;
    }

    private void Update() {
        offsetX -= Time.deltaTime * speedX;
        offsetY += Time.deltaTime * speedY;
        texture.uvRect = new Rect(offsetX, offsetY, uv_width, uv_height);
    }

    private void OnEnable() {
        GameSoundManager.instance.playOneShot_loop(GameSoundManager.instance.audioDic.audioClip_yx_boilWater, true);
    }

    public void buttonClick_water() {

    }
}
