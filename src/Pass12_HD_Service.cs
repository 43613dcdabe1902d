/*
 * Holds a list of child objects. Its OnGUI is empty, so it draws nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pass12_HD_Service : MonoBehaviour
{
    public List<GameObject> _list_childs;
    private void OnGUI()
    {
    }
}
