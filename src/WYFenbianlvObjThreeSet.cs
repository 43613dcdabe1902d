/*
 * In Start, picks one of three models by screen aspect and skips the design aspect.
 */
using UnityEngine;

public class WYFenbianlvObjThreeSet : WYFenbianlvObj
{
    public WYFenbianlvModel fenbianlvModel_Square;
    public WYFenbianlvModel fenbianlvModel_Middle;
    public WYFenbianlvModel fenbianlvModel_Long;
    void Start()
    {
        if (WYFenbianlv.instance.isdefaultSceen)
        {
            return;
        }
        WYFenbianlvModel model;
        // For example, 2.0 selects Long, 1.78 Middle and 1.33 Square; exactly 1.9 falls to Middle.
        if (WYFenbianlv.instance.screenBili > 1.9f)
        {
            model = fenbianlvModel_Long;
        }
        else if (WYFenbianlv.instance.screenBili > 1.6f)
        {
            model = fenbianlvModel_Middle;
        }
        else
        {
            model = fenbianlvModel_Square;
        }
        setFbl(model);

    }
}
