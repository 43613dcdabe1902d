namespace V3.Tween
{
    public delegate void TTimeCallBack();

    /// <summary>
    /// A timed call handed out by TTime.Do: Wait delays it, Update repeats it every delay seconds.
    /// </summary>
    public interface ITimeAction
    {
        ITimeAction Wait(float time);
        ITimeAction Update(float delay);
    }
}
