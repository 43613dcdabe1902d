/*
 * Holds three Transform references, for main, pass and common UI, for other scripts to use.
 */
using UnityEngine;

public class DeskUI : MonoBehaviour
{
    public Transform mainTransform;
    public Transform passTransform;
    public Transform commonTransform;
}
