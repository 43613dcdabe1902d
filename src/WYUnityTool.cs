/*
 * Does planar geometry on Vector3 values, using only x and y: the direction angle from one point
 * to another, rotation of a point about a centre, and distance. Both angle methods work in
 * degrees, counted counter-clockwise.
 */
using UnityEngine;

public class WYUnityTool
{
    /// <summary>
    /// 设定弧度制,Y轴向上。根据目标点位置来算出来的夹角
    /// </summary>
    /// <param name="v1"></param>
    /// <param name="v2"></param>
    /// <returns></returns>
    public static float returnAngByTowPos(Vector3 v1, Vector3 v2)
    {
        float ang = 0;

        // Returns degrees in [0, 360), counted counter-clockwise from +Y: straight up is 0, left
        // is 90, down is 180 and right is 270. Two equal points take the first branch and give
        // 270.
        if (v2.y == v1.y)
        {
            if (v2.x < v1.x)
            {
                ang = 90;
            }
            else
            {
                ang = 270;
            }
        }
        else if (v2.x == v1.x)
        {
            if(v2.y<v1.y)
            {
                ang = 180;
            }
            else
            {
                ang = 0;
            }
        }
        else
        {
            // Otherwise the atan of |dx/dy| is converted to degrees and placed by quadrant.
            // Up-left keeps it, down-left becomes 180 - a, up-right 360 - a and down-right 180 +
            // a. From (0,0) to (-1,1) the result is 45.
            ang = Mathf.Atan(Mathf.Abs((v1.x - v2.x) / (v2.y - v1.y))) * 57.29578f;
            if (v2.x < v1.x)//左半边
            {
                if (v2.y > v1.y)
                {
                    ang = ang;
                }
                else
                {
                    ang = 180 - ang;
                }
            }
            else
            {
                if (v2.y > v1.y)
                {
                    ang = 360 - ang;
                }
                else
                {
                    ang += 180;
                }
            }
        }

        return ang;
    }

    /// <summary>
    /// 根据一个坐标、角度旋转
    /// </summary>
    /// <param name="parentPos"></param>
    /// <param name="nowPosition"></param>
    /// <param name="ang"></param>
    /// <returns></returns>
    public static Vector3 getPosToRotatingForAng(Vector3 parentPos, Vector3 nowPosition, float ang)
    {
        // Rotates nowPosition about parentPos by ang degrees, counter-clockwise in the XY plane,
        // and sets z to 0. Rotating (1,0) about the origin by 90 gives about (0,1).
        return new Vector3()
        {
            x = (float)(parentPos.x - (parentPos.x - nowPosition.x) * Mathf.Cos(ang * 0.0174532923847f) - (nowPosition.y - parentPos.y) * Mathf.Sin(ang * 0.0174532923847f)),
            y = (float)(-(parentPos.x - nowPosition.x) * Mathf.Sin(ang * 0.0174532923847f) + (nowPosition.y - parentPos.y) * Mathf.Cos(ang * 0.0174532923847f) + parentPos.y),
            z = 0

        };
    }


    /// <summary>
    /// 算出两个点的距离
    /// </summary>
    /// <param name="bv"></param>
    /// <param name="ev"></param>
    /// <returns></returns>
    public static float getLengthForTwoPosition(Vector3 bv, Vector3 ev)
    {
        // Measures distance in the XY plane only; z differences are ignored.
        return Mathf.Sqrt((bv.x - ev.x) * (bv.x - ev.x) + (bv.y - ev.y) * (bv.y - ev.y));
    }
}
