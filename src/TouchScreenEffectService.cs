/*
 * Spawns a pooled TouchEffectModel wherever a touch or left mouse press begins, using the input
 * hooks inherited from RayButtonService. Both input methods convert the screen position to world
 * space through useCamera, store it in touchPosition and call pressBeginEvent. pressBeginEvent
 * reads that shared field to place the effect under parentTransform.
 */
using UnityEngine;

public class TouchScreenEffectService : RayButtonService 
{
    [Header("TouchEffect")]
    public Transform parentTransform;
    public Camera useCamera;
    private Touch fingerTouch;
    public override void fingerInput()
    {
        fingerTouchCount = 0;    //定义手指数量
        fingerTouchCount = Input.touchCount;      //获取手指数量

        if (fingerTouchCount > 0)
        {
            // Every touch whose phase is Began in this frame spawns its own effect; held or moving
            // touches are ignored.
            for (int i = 0; i < fingerTouchCount; i++)
            {
                fingerTouch = Input.GetTouch(i);       //获取 i 下标手指对象    

                if (fingerTouch.phase == TouchPhase.Began)
                {
                    touchPosition = useCamera.ScreenToWorldPoint(fingerTouch.position);

                    //触发开始按下执行
                    this.pressBeginEvent();
                }
            }
        }
    }

    public override void mouseInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            touchPosition = useCamera.ScreenToWorldPoint(Input.mousePosition);

            //触发开始按下执行
            this.pressBeginEvent();
        }
    }
    protected override void pressBeginEvent()
    {
        //新建特效节点并播放特效
        try
        {
            // If the pooled object is not a TouchEffectModel, the as cast gives null. The
            // exception that follows is swallowed by the empty catch, so no effect is shown.
            TouchEffectModel effectModel = ObjPoolService.instance.touchEffectModelPool.wInstantiate(null) as TouchEffectModel;
            effectModel.transform.parent = this.parentTransform;
            // Only the x and y of the world point are kept; z is set to 0.
            effectModel.transform.position = new Vector3(this.touchPosition.x, this.touchPosition.y, 0);
            effectModel.init();
        }
        catch(System.Exception)
        {
        }
    }
}
