using UnityEngine;

/// <summary>
/// Pillar-linking mini game; it is won when each start pillar leads back to itself in exactly six
/// links.
/// </summary>
public class GameControl_pass10xlgame : GameControl_
{
	public GameObject _lineObj;
	public Transform _paentTan;
    [Space(20)]
	public pass10zhuziservice _zhongzhuanzhuzi;
    [Space(20)]
    public System.Collections.Generic.List<pass10zhuziservice> _list_zhuzi;
	public pass10zhuziservice _cicle1;
	public pass10zhuziservice _cicle2;
	public bool _huan1over;
	public bool _huan2over;
	public int _count;
    int _diguiint1;
    int _diguiint2;
	Pass10Data_New data;
	public ItemsAni _jump;
    protected override void GameInit()
	{
		data = Pass10Service_New.instance.data;
		_zhongzhuanzhuzi = null;
        if(_paentTan.childCount > 0)
        {
            // Destroy only takes effect at the end of the frame, so childCount does not change
            // while this loop runs.
            for(int i = 0;i< _paentTan.childCount; i++)
            {
                Destroy(_paentTan.GetChild(i).gameObject);
            }
        }
		for (int i = 0; i < _list_zhuzi.Count; i++)
		{
			_list_zhuzi[i].Twoinit();
		}
		_huan1over = false;
		_huan2over = false;
        _diguiint1 = 0;
        _diguiint2 = 0;
		JumpBool();
	}
    //游戏数据初始化
    protected override void DataInit()
    {
    }

    protected override void GameOver()
    {
		_jump.OverPlayshow();
		data._is_lxgameover = true;
		Pass10Service_New.instance._Pass10XLgameService.ButtonClick_Close();
		Pass10Service_New.instance._NPC_ZYNService_pass10.ShowBalckFlower();
    }
    //判断游戏过关方法
    protected override bool IsGameOver()
    {
        _diguiint1 = 0;
        _diguiint2 = 0;
        DiguiXunhuan1(_cicle1);
        DiguiXunhuan2(_cicle2);
        return _huan1over && _huan2over;
    }

	/// <summary>
	/// Follows _nextzhuzi from the given pillar. It stops at the first missing link. It succeeds
	/// only if the sixth step lands back on _cicle1. A shorter loop, such as three links, keeps
	/// walking until the count reaches six and then fails.
	/// </summary>
	void DiguiXunhuan1(pass10zhuziservice _thiszhuzi)
	{
		if (_thiszhuzi._nextzhuzi == null)
		{
			return;
		}
		_diguiint1++;
		if(_thiszhuzi._nextzhuzi == _cicle1 && _diguiint1 == 6)
		{
			_huan1over = true;
			return;
		}
		if( _diguiint1 < 6)
		{
			DiguiXunhuan1(_thiszhuzi._nextzhuzi);
		}
		else
		{
			_huan1over = false;
		}
	}
	void DiguiXunhuan2(pass10zhuziservice _thiszhuzi)
	{
		if (_thiszhuzi._nextzhuzi == null)
		{
			return;
		}
		_diguiint2++;
		if(_thiszhuzi._nextzhuzi == _cicle2 && _diguiint2 == 6)
		{
			_huan2over = true;
			return;
		}
		if( _diguiint2 < 6)
		{
			DiguiXunhuan2(_thiszhuzi._nextzhuzi);
		}
		else
		{
			_huan2over = false;
		}
	}

    //跳过游戏方法
    public override void JumpGame()
    {
		_jump.OverPlayshow();
		Pass10Service_New.instance._NPC_ZYNService_pass10.ChooseState(new int[]{0,1});
		GameOver();
    }

	public void CreatLine(Vector3 _start, Vector3 _end)
	{
		GameObject obj = Instantiate(_lineObj) as GameObject;
		obj.transform.SetParent(_paentTan);
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		obj.GetComponent<RopeBridge>().StartPoint.position = _start;
		obj.GetComponent<RopeBridge>().EndPoint.position = _end;
        // The rope gets one 0.5 segment length per 100 world units, rounded: a 250-unit gap rounds
        // to 2 and gives 1.0.
        int i = (int)Mathf.Round(Vector3.Distance(_start, _end) / 100);
        obj.GetComponent<RopeBridge>().ropeSegLen = (float)0.5 * i;
	}

	private void JumpBool()
	{
		_jump.LivingBreak();
		_jump.Bron();
		// The skip show's callback sets _IsJump[1], so the callback is attached only the first
		// time.
		if(!data._IsJump[1])
		{
			_jump.PlayShow(delegate { data._IsJump[1] = true; });
		}
		else
		{
			_jump.PlayShow();
		}
	}
}
