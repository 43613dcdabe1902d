/*
 * Base for dragged objects. OnDrag snaps the object to the mouse in world space at z 0, then
 * PosBool resets it onto any configured bound it has reached. Subclasses override the start and
 * end hooks.
 */
using UnityEngine;
using DG.Tweening;

public class ItemsDrag : MonoBehaviour
{
    public float _xMax;
    public float _x_Min;
    public float _y_Max;
    public float _y_Min;

    protected  virtual  void PosBool()
    {      
            if (IsOverPos(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, _xMax, _xMax > 0))
            {
                RestX(_xMax);
            }
        
            if (IsOverPos(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, _x_Min,_x_Min > 0))
            {
                RestX(_x_Min);
            }
            if (IsOverPos(Camera.main.ScreenToWorldPoint(Input.mousePosition).y, _y_Max, _y_Max > 0))
            {
                RestY(_y_Max);
            }
            if (IsOverPos(Camera.main.ScreenToWorldPoint(Input.mousePosition).y, _y_Min, _y_Min > 0))
            {
                RestY(_y_Min);
            }
        
    }
    /// <summary>
    /// The bound's sign picks the direction. A positive bound is an upper limit, reached at or
    /// above it, and zero or a negative bound is a lower limit. With _xMax 5 and mouse x 6 the
    /// object goes back to x 5, and with _x_Min -5 and x -7 it goes back to -5.
    /// </summary>
    protected virtual bool IsOverPos(float _locaPos_,float _toPos,bool _isbig_0)
    {
        if (_isbig_0)
        {            
            if(_locaPos_ >= _toPos)
            {
                return true;
            }
            return false;
        }
        else
        {

            if (_locaPos_ <= _toPos)
            {
                return true;
            }
            return false;
        }
    }
    protected virtual void RestX(float _xpos)
    {
        transform.position = new Vector3(_xpos, transform.position.y, 0); 
    }
    protected virtual void RestY(float _ypos)
    {
        transform.position = new Vector3(transform.position.x, _ypos, 0);
    }

    protected virtual void OnDragStart()
    {      
    }

    protected virtual void OnDrag()
    {
        transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
        PosBool();
    }

    protected virtual void OnDragEnd()
    {
    }
}
