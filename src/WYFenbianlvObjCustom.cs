/*
 * Applies the first WYFenbianlvModelCustom whose aspect range [minW/minH, maxW/maxH) contains the
 * screen aspect. Nothing is applied at the design aspect or when no range matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class WYFenbianlvObjCustom : WYFenbianlvObj
{
    public List<WYFenbianlvModelCustom> fenbianlvModels = new List<WYFenbianlvModelCustom>();

    void Start()
    {
        if (WYFenbianlv.instance.isdefaultSceen)
        {
            return;
        }
        WYFenbianlvModel tempModel = null;
        float tempBili_min;
        float tempBili_max;
        for (int i = 0; i < fenbianlvModels.Count; i++)
        {
            // For example, a 4:3 to 16:9 range spans 1.333 to 1.778 and matches a 1.6 screen.
            // break ignores any later matches.
            tempBili_min = fenbianlvModels[i].minW * 1f / fenbianlvModels[i].minH;
            tempBili_max = fenbianlvModels[i].maxW * 1f / fenbianlvModels[i].maxH;
            if (WYFenbianlv.instance.screenBili >= tempBili_min && WYFenbianlv.instance.screenBili < tempBili_max)
            {
                tempModel = (fenbianlvModels[i]);
                setFbl(tempModel);
                break;
            }
        }
    }
}
