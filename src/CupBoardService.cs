/*
 * Click handler that opens the small-box view from Pass4Service, passing no callback.
 */
using UnityEngine;

public class CupBoardService : MonoBehaviour
{
    public void ClickCupBoard()
    {
        Pass4Service.instance.GetSmallBoxService().OpenShow(null);
    }
}
