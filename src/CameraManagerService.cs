using UnityEngine;

/// <summary>
/// Puts the main camera back where it rests, e.g. after a level shook it.
/// </summary>
public class CameraManagerService : MonoBehaviour
{
    public static CameraManagerService instance;

    private Transform cameraTrans;
    private Vector3 restPos;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The first call, when a level opens, records the camera's rest position.
    /// </summary>
    public void initState()
    {
        if (cameraTrans == null)
        {
            if (Camera.main == null)
                return;
            cameraTrans = Camera.main.transform;
            restPos = cameraTrans.localPosition;
        }
        cameraTrans.localPosition = restPos;
    }
}
