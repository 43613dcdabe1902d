/// <summary>
/// A level part that is set up in two passes: First_GameInit puts the default state, TwoInit then
/// applies the saved progress on top of it.
/// </summary>
public interface IInit
{
    void First_GameInit();
    void TwoInit();
}
