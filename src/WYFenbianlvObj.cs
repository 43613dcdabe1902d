/*
 * Adjusts one object's scale and position to the current screen, using a WYFenbianlvModel and
 * WYFenbianlv.instance. It builds a scale vector bV3 and a move vector tV3 from scaleBili,
 * filtered by per-axis flags and multiplied by custom factors. It then multiplies localScale by
 * bV3, pulls the object toward the chosen screen edges using tV3 and the edge offsets, and divides
 * the listed children's scales by bV3 to cancel the inherited scaling.
 */
using UnityEngine;


public class WYFenbianlvObj : MonoBehaviour
{
    public void setFbl(WYFenbianlvModel model)
    {
        Vector3 ba;
        Vector3 bV3 = new Vector3(1, 1, 1);
        if (model.isScale)
        {
            bV3 = new Vector3(WYFenbianlv.instance.scaleBili, WYFenbianlv.instance.scaleBili, WYFenbianlv.instance.scaleBili);
        }
        if (model.isS)
        {
            if (model.isC_AS)
            {
                for (int i = 0; i < model.allScaleObjs.Length; i++)
                {
                    ba = model.allScaleObjs_OriginalScale[i];
                    Debug.Log(model.isX_s + "-->" + ba.x + "-->" + bV3.x);
                    // Starts from the stored original scales so repeated calls do not compound.
                    // These objects are scaled only on axes whose isX_s/isY_s/isZ_s flag is off,
                    // while the line below keeps bV3 only on axes whose flag is on.
                    model.allScaleObjs[i].transform.localScale = new Vector3(model.isX_s ? ba.x : ba.x * bV3.x, model.isY_s ? ba.y : ba.y * bV3.y, model.isZ_s ? ba.z : ba.z * bV3.z);
                }
            }
            bV3 = new Vector3(model.isX_s ? bV3.x : 1, model.isY_s ? bV3.y : 1, model.isZ_s ? bV3.z : 1);
        }
        if (model.isC_s)
        {
            bV3 = new Vector3(bV3.x * model.x_s, bV3.y * model.y_s, bV3.z * model.z_s);
        }


        Vector3 tV3 = new Vector3(1, 1, 1);
        if (model.isScale)
        {
            tV3 = new Vector3(WYFenbianlv.instance.scaleBili, WYFenbianlv.instance.scaleBili, WYFenbianlv.instance.scaleBili);
        }
        if (model.isM)
        {
            tV3 = new Vector3(model.isX_m ? tV3.x : 1, model.isY_m ? tV3.y : 1, model.isZ_m ? tV3.z : 1);
        }

        if (model.isC_m)
        {
            tV3 = new Vector3(tV3.x * model.x_m, tV3.y * model.y_m, tV3.z * model.z_m);
        }

        // Multiplies the current localScale, so each call to setFbl compounds the scaling.
        gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * bV3.x, gameObject.transform.localScale.y * bV3.y, gameObject.transform.localScale.z * bV3.z);

        Vector3 V3;
        if (model.isTop)
        {
            V3 = gameObject.transform.position;
            // Scales the distance from the top edge by tV3.y, then shifts by topCenter. With
            // cameraSize 270, y 200 and tV3.y 0.8: 54 + 160 = 214, so the gap to 270 drops from 70
            // to 56 before the offset.
            V3.y = WYFenbianlv.instance.cameraSize * (1f - tV3.y) + transform.position.y * tV3.y - WYFenbianlv.instance.topCenter;
            gameObject.transform.position = V3;
        }
        if (model.isBottom)
        {
            V3 = gameObject.transform.position;
            V3.y = (WYFenbianlv.instance.cameraSize * (tV3.y - 1f) + transform.position.y * tV3.y - WYFenbianlv.instance.bottomCenter);
            gameObject.transform.position = V3;
        }
        if (model.isRight)
        {
            V3 = gameObject.transform.position;
            // Horizontal counterpart of the top and bottom anchoring, using a fixed 1.9 multiple
            // of cameraSize and adding the edge offset.
            V3.x = (WYFenbianlv.instance.cameraSize * 1.9f * (1f - tV3.x) + transform.position.x * tV3.x + WYFenbianlv.instance.rightCenter);
            gameObject.transform.position = V3;
        }
        if (model.isLeft)
        {
            V3 = gameObject.transform.position;
            V3.x = (WYFenbianlv.instance.cameraSize * 1.9f * (tV3.x - 1f) + transform.position.x * tV3.x + WYFenbianlv.instance.leftCenter);
            gameObject.transform.position = V3;
        }
        if (model.isC_NS)
        {
            for (int i = 0; i < model.notScaleObjs.Length; i++)
            {
                ba = model.notScaleObjs_OriginalScale[i];
                // Dividing by bV3 cancels the parent's scaling: a parent at ×0.8 gives the child
                // ×1.25, so the net is its original scale.
                ba.x = ba.x / bV3.x;
                ba.y = ba.y / bV3.y;
                ba.z = ba.z / bV3.z;
                model.notScaleObjs[i].transform.localScale = ba;
            }
        }
    }
}
