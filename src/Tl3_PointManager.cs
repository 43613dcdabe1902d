/*
 * Holds a list of Tl3_point references assigned in the inspector and has no logic.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tl3_PointManager : MonoBehaviour
{
    public List<Tl3_point> _Points ;

}
