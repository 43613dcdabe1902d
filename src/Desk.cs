/*
 * Holds the current ViewType and a ChangeViewType as public fields for other code to set and read.
 */
using UnityEngine;

public class Desk : MonoBehaviour
{
    public ViewType curViewType;
    public ChangeViewType changeViewType;
}
