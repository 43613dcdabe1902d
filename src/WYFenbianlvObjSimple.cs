/*
 * Applies one model in Awake on every screen, including the design aspect; WYFenbianlv.instance
 * must already be set.
 */
using UnityEngine;

public class WYFenbianlvObjSimple : WYFenbianlvObj
{
    public WYFenbianlvModel fenbianlvModel;

    void Awake()
    {
        setFbl(fenbianlvModel);
    }
}
