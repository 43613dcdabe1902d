// Plain stand-in for the GaussianBlur camera image effect (SceneService holds one): a MonoBehaviour
// that keeps its blur settings and draws nothing.
using UnityEngine;

public class GaussianBlur : MonoBehaviour
{
	public float blurSpread = 0.6f;
	public int iterations = 3;
	public int downSample = 2;
}
