/*
 * Window whose flower buttons only forward to the HuaService's OpenShow and CloseShow.
 */
using UnityEngine;

public class PassJD1_HB3_Service : ViewWindowService {
    
    public HuaService _hua;
    protected override void OpenInit()
    {

    }
    


    
    public void OpenFLower()
    {
        _hua.OpenShow();
    }
    public void CLoseFLower()
    {
        _hua.CloseShow();
    }

 
}
