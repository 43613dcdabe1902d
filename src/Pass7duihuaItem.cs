/*
 * Holds a button and an id for one dialogue entry, with a property that reads the PassSevenService
 * singleton each time it is accessed.
 */
using UnityEngine;

/******对话个体/******/
public class Pass7duihuaItem : MonoBehaviour
{
    public UIButton button;
    public int id;

    private PassSevenService _service;

    private PassSevenService service
    {
        get
        {
            // Cleared on every get, so the property returns null whenever the singleton is
            // missing.
            _service = null;
            if (PassSevenService.instance)
            {
                _service = PassSevenService.instance;
            }

            return _service;
        }
    }

}
