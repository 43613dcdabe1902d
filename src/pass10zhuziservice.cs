/*
 * Each instance is a clickable node in a linking mini-game. GameControl_pass10xlgame keeps the
 * selected node in _zhongzhuanzhuzi, and a click on another node tries to link the selected node
 * to this one.
 */
using UnityEngine;
using DG.Tweening;

public class pass10zhuziservice : MonoBehaviour
{
	public int Id;
	private UIButton button;
	public bool _isnextend;  //它连下一个
	public bool _iscanget;  //有人链接它
	public pass10zhuziservice _nextzhuzi;
	public int _nexid;
	[Space(20)]
	public GameControl_pass10xlgame _gamecontrol;

	void Awake()
	{
		button = GetComponent<UIButton>();
	}
	void Start () 
	{
		button.onClick.Add(new EventDelegate(Btn_Click));
	}

	public Vector3 GetPos
	{
		get
		{
			return this.transform.position;
		}
	}

	//初始化数据
	public void Init()
	{
		// Scale 1 is the unselected size, and selecting a node enlarges it to 1.2.
		this.transform.DOScale(1,0.15f);
	}

	public void Twoinit()
	{
		_isnextend = false;
		_iscanget = false;
		_nextzhuzi = null;
	}

	private void Btn_Click()
	{
		// A first click selects this node. A link forms only if the selected node has no outgoing
		// link, this node has no incoming one, and this Id equals the selected node's _nexid. For
		// example, _nexid 3 links only to Id 3. Every other case shrinks the selection and clears
		// it, including a second click on the same node.
		if(_gamecontrol._zhongzhuanzhuzi == null)
		{
			_gamecontrol._zhongzhuanzhuzi = this;
			this.transform.DOScale(1.2f,0.15f);
			return;
		}
		else if(_gamecontrol._zhongzhuanzhuzi != this)
		{
			if( !_gamecontrol._zhongzhuanzhuzi._isnextend)
			{
				if(!_iscanget)
				{
					if(this.Id == _gamecontrol._zhongzhuanzhuzi._nexid)
					{
						// After a link, the flags block reuse: the source can't link again and
						// this node can't be linked to. OverGame is then called.
						_gamecontrol._zhongzhuanzhuzi._isnextend = true;
						_iscanget = true;
						_gamecontrol.CreatLine(_gamecontrol._zhongzhuanzhuzi.GetPos,GetPos);
						_gamecontrol._zhongzhuanzhuzi._nextzhuzi = this;
						_gamecontrol._zhongzhuanzhuzi.Init();
						_gamecontrol._zhongzhuanzhuzi = null;
						_gamecontrol.OverGame();
                        GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_yx_changeBookPos);
					}
					else
					{
						_gamecontrol._zhongzhuanzhuzi.Init();
						_gamecontrol._zhongzhuanzhuzi = null;
					}
				}
				else
				{
					_gamecontrol._zhongzhuanzhuzi.Init();
					Init();
					_gamecontrol._zhongzhuanzhuzi = null;
				}
			}
			else
			{
				_gamecontrol._zhongzhuanzhuzi.Init();
				_gamecontrol._zhongzhuanzhuzi = null;
			}
			
		}
		else
		{
			_gamecontrol._zhongzhuanzhuzi.Init();
			_gamecontrol._zhongzhuanzhuzi = null;
		}
	}
}
