/*
 * Opens the writing-desk panel on click and shows the hanging brush only once isWritten is
 * recorded.
 */
using UnityEngine;

public class WriteDeskService : MonoBehaviour
{
    public GameObject brush_hang_Obj;

    public void Init()
    {
        ShowHangBrush();
    }

    public void ClickWriteDesk()
    {
        Pass4Service.instance.GetWriteDeskPanel().OpenShow(null,false,true);
    }

    public void ShowHangBrush()
    {
        brush_hang_Obj.SetActive(Pass4Service.instance.data.isWritten);
    }
}
