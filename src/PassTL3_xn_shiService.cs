/*
 * Moves a spawned dropping down at _speed units per second each frame until ShiEnter shows the
 * second object and stops the fall; SetAlph fades both sprites together.
 */
using UnityEngine;
using UnityEngine.UI;

public class PassTL3_xn_shiService : MonoBehaviour {
    public GameObject _shi;
    public GameObject _shisan;
    public UISprite _shis;
    public UISprite _shisans;

    public float _speed;

    public bool _is_down;

    void Update()
    {
        if (!_is_down)
        {
            // Scaled by deltaTime, so the falling speed does not depend on frame rate.
            transform.Translate(Vector3.down * Time.deltaTime * _speed);
        }
    }
    public void Init()
    {
        _shi.SetActive(true);
        _shisan.SetActive(false);
    }

    public void ShiEnter()
    {
        _shi.SetActive(false);
        _shisan.SetActive(true);
        _is_down = true;
    }

    public void CloseRigidBody()
    {
    }

    public void SetAlph(float _a)
    {
        _shis.alpha = _a;
        _shisans.alpha = _a;
    }
}
