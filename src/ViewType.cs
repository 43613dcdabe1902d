/// <summary>
/// EndView marks the end of the list and is not a screen.
/// </summary>
public enum ViewType
{
	MainView,           //主界面
	ChosePassView,      //关卡选择
	PassView,           //关卡
    GetGuQuan,          //获取骨券

    EndView,
}


/// <summary>
/// EndChangeView marks the end of the list and is not a transition.
/// </summary>
public enum ChangeViewType
{
    Main,           //前往 主界面
    Pass,          //前往 关卡选择
    MainToPass,    //主界面  到  关卡界面
    PassToMain,
    PassToGameObj,      //关卡界面  到  游戏界面
    GetGuQuanToLastView,//获得骨券转到上一个界面
    MainToChosePass,
    PassToChosePass,
    ChosePassToMain,
    ChosePassToPass,
    ResetPass,
    PassOver,
    DashangOpenShow,

    EndChangeView,
}
