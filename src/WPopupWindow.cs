/*
 * Adds an overridable dealData hook, empty by default, to WYPopupWindow.
 */
using UnityEngine;
public class WPopupWindow : WYPopupWindow {
    public virtual void dealData(bool flage, string str){

    }

}
