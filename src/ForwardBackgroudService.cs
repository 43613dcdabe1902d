/*
 * Makes this texture follow a UIPanel's clip offset in each LateUpdate, either by shifting its UV
 * rect x by clipOffset.x / ratio or by moving its x position clipOffset.x * ratio away from where
 * it started.
 */
using UnityEngine;

public class ForwardBackgroudService : MonoBehaviour {

	public UIPanel panel;

	private UITexture forwardBgTexture;
	private float uv_width, uv_height;

	public ForegroundType foregroundType = ForegroundType.UVOffset;
	private float offsetX;
	private float originPos;

	public float ratio = 1000;

	void Start() {
		forwardBgTexture = GetComponent<UITexture>();
		uv_width = forwardBgTexture.uvRect.width;
		uv_height = forwardBgTexture.uvRect.height;
		originPos = transform.localPosition.x;
	}

	void LateUpdate() {
		switch(foregroundType) {
			case ForegroundType.UVOffset:
				// With ratio 1000, a clip offset of 500 shifts the UV rect by 0.5.
				offsetX = (float)(panel.clipOffset.x / ratio);

				forwardBgTexture.uvRect = new Rect(offsetX, 0, uv_width, uv_height);
				break;
			case ForegroundType.PostionOffset:
				transform.localPosition = new Vector3(originPos + (float)panel.clipOffset.x * ratio, transform.localPosition.y, 0);
				break;
		}
	}
}
