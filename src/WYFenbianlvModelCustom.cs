/*
 * Extends WYFenbianlvModel with minimum and maximum width and height values.
 */
using System;
using UnityEngine;
[Serializable]
public class WYFenbianlvModelCustom:WYFenbianlvModel
{
   public float minW;
    public float minH;
    public float maxW;
    public float maxH;
}
