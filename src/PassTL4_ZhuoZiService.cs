/*
 * Runs the container-shuffle game. Each prop used places one of four containers. Once all four are
 * placed, a hand animation hides the board under a random container, and the containers then swap
 * positions in twenty random pairs. Progress lives in the shared data (_is_fanzhi_rongqi,
 * _is_ChangeOver, _is_choose_OneRongqi), so TwoInit can restore placed containers and restart the
 * hand and shuffle if they did not finish. Closing or disabling the window stops the shuffle
 * coroutine and kills the hand sequence, and OpenInit stops coroutines again before resetting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class PassTL4_ZhuoZiService : ViewWindowService, IInit
{
    //-------------------------------------------

    PassTL4_Data_New data_New;

    /// <summary>
    /// 道具使用按钮
    /// </summary>
    public PropUseButtonService propUseButton;

    /// <summary>
    /// 手
    /// </summary>
    [Space(20)]
    public Transform _hand;
    /// <summary>
    /// 手的起始位置
    /// </summary>
    public Vector3 _handStartPos;

    /// <summary>
    /// 板子父物体
    /// </summary>
    public Transform _banzhiTrna;
    /// <summary>
    /// 板子
    /// </summary>
    public GameObject _banzhi;
    /// <summary>
    /// 四个容器
    /// </summary>
    public List<GameObject> _list_rongqi;
    /// <summary>
    /// 四个容器 的开始位置
    /// </summary>
    public List<Vector3> _rongqi_StartPos;

    /// <summary>
    /// 容器变化 上升下降曲线1
    /// </summary>
    public AnimationCurve _cureUp;
    /// <summary>
    /// 容器变化 上升下降曲线2
    /// </summary>
    public AnimationCurve _curedown;
    /// <summary>
    /// 一个变化序列是否结束
    /// </summary>
    bool _ischangeOver;

    /// <summary>
    /// 手的序列
    /// </summary>
    Sequence _seq_hand;

    protected override void OpenInit()
    {
        StopAllCoroutines();

        data_New = PassTL4_Service_New.instance.data;

        First_GameInit();

        TwoInit();
    }
    public override void CloseShow(bool isReturnRoLastView = true)
    {
        base.CloseShow(isReturnRoLastView);
        StopAllCoroutines();
        KillSeq();
    }
    /// <summary>
    /// 进入游戏时 初始化
    /// </summary>
    public void First_GameInit()
    {
        for (int i = 0; i < _list_rongqi.Count; i++)
        {
            _list_rongqi[i].SetActive(false);

            if (i == 0)
            {
                // Container 0 is put back under the board's parent on every open. Only containers
                // 1 to 3 take part in the shuffle.
                _list_rongqi[i].transform.SetParent(_banzhiTrna);

            }

            // _rongqi_StartPos must have an entry for every container index.
            _list_rongqi[i].transform.localPosition = _rongqi_StartPos[i];
        }
        _ischangeOver = false;

        _hand.transform.localPosition = _handStartPos;
    }
    /// <summary>
    /// 再次进入游戏时 初始化
    /// </summary>
    public void TwoInit()
    {
        //四个容器状态初始化
        for (int i = 0; i < data_New._is_fanzhi_rongqi.Length; i++)
        {
            // _list_rongqi must have at least as many entries as _is_fanzhi_rongqi.
            _list_rongqi[i].SetActive(data_New._is_fanzhi_rongqi[i]);
        }
        //道具初始化
        propUseButton.init(GetCountForBoolArr(data_New._is_fanzhi_rongqi));

        //是否需要重新再执行容器切换
        if (data_New._is_ChangeOver == false && GetCountForBoolArr(data_New._is_fanzhi_rongqi) == 4)
        {
            // All four containers are placed but the shuffle never reached its end, for example
            // because the window closed mid-shuffle, so the hand and shuffle run again.
            OverGameTimeing();
        }

        //再次判断是否需要执行
        if (data_New._is_ChangeOver && GetCountForBoolArr(data_New._is_fanzhi_rongqi) == 4 && data_New._is_choose_OneRongqi == false)
        {
            // The shuffle finished but no container has been chosen yet, so the flag is cleared
            // and the game replays. This branch cannot also fire after the one above, because that
            // path leaves _is_ChangeOver false.
            data_New._is_ChangeOver = false;
            OverGameTimeing();
        }
    }

    public void Btn_UseItemRongqi_Fail()
    {

    }

    public void Btn_UseItemRongqi_End()
    {
        // The container index is the position of the used prop id in needPropList, so the order of
        // that list decides which container appears.
        _list_rongqi[propUseButton.needPropList.IndexOf(propUseButton.curUsePropId)].SetActive(true);
        data_New._is_fanzhi_rongqi[propUseButton.needPropList.IndexOf(propUseButton.curUsePropId)] = true;
        propUseButton.init(GetCountForBoolArr(data_New._is_fanzhi_rongqi));

        //判断是否结束
        Overgametime();
    }


    /// <summary>
    /// 获取 bool数组中 true的数量
    /// </summary>
    /// <param name="_arr"></param>
    /// <returns></returns>
    int GetCountForBoolArr(bool[] _arr)
    {
        int count = 0;
        for (int i = 0; i < _arr.Length; i++)
        {
            if (_arr[i])
            {
                count += 1;
            }
        }
        return count;
    }

    /// <summary>
    /// 切换容器动画
    /// </summary>
    /// <param name="_a"></param>
    /// <param name="_b"></param>
    private void ChangePosForBeizi(GameObject _a, GameObject _b, float _time = 0.3f)
    {
        if (_ischangeOver == false)
        {
            // _ischangeOver works as a busy flag. It is true while a swap runs, and a call that
            // arrives during that time is skipped.
            _ischangeOver = !_ischangeOver;

            Vector3 sprite01Pos = _a.transform.position;
            Vector3 sprite02Pos = _b.transform.position;

            // Both containers need a first child with a UISprite, because its depth decides which
            // curve each one uses.
            int asprite = _a.transform.GetChild(0).GetComponent<UISprite>().depth;
            int bsprite = _b.transform.GetChild(0).GetComponent<UISprite>().depth;

            _b.transform.DOMove(sprite01Pos, _time).OnStart(() =>
            {

                GameSoundManager.instance.playOneShot(GameSoundManager.instance.audioDic.audioClip_two_jiaohuanrongqi);

                // The sprite with the greater depth eases with _curedown and the other eases with
                // _cureUp, so the two arc differently. Each eased Y tween runs alongside its
                // DOMove for the same time.
                _b.transform.DOLocalMoveY(_b.transform.localPosition.y + 50, _time).SetEase(bsprite > asprite ? _curedown : _cureUp).OnComplete(() =>
                {
                    // Only b's tween clears the busy flag. Both tweens of a swap take the same
                    // time.
                    _ischangeOver = !_ischangeOver;
                });

            });
            _a.transform.DOMove(sprite02Pos, _time).OnStart(() =>
            {

                _a.transform.DOLocalMoveY(_a.transform.localPosition.y + 50, _time).SetEase(asprite > bsprite ? _curedown : _cureUp);
            });
        }
    }
    /// <summary>
    /// 延时切换容器动画
    /// </summary>
    /// <param name="aa"></param>
    /// <param name="_times"></param>
    /// <returns></returns>
    IEnumerator yanshi(int[,] aa, float _times)
    {
        int a = 0;
        yield return new WaitForSeconds(1);
        // aa is 20 by 2, so Length is 40 and the loop makes 20 swaps. With _times at 0.27, each
        // swap lasts 0.27 s and the next one starts 0.54 s later, so the busy flag is normally
        // clear by then.
        for (int i = 0; i < aa.Length / 2; i++)
        {
            yield return new WaitForSeconds(_times * 2);
            // Adding 1 maps the values 0 to 2 onto containers 1 to 3.
            ChangePosForBeizi(_list_rongqi[aa[i, 0] + 1], _list_rongqi[aa[i, 1] + 1], _times);
            a++;
            // This is reached only after the twentieth swap has started.
            if (a == 20)
            {
                data_New._is_ChangeOver = true;
            }
        }
    }
    /// <summary>
    /// 生成一组数 范围0-2
    /// </summary>
    /// <returns></returns>
    int[,] BrildSomeRadomNumber()
    {
        int[,] data = new int[20, 2];
        //1.生成随机数
        HashSet<int> hash = new HashSet<int>();
        List<int> _list = new List<int>();
        //20次  每次生成2
        for (int k = 0; k < data.Length / 2; k++)
        {
            _list.Clear();
            hash.Clear();
            // Draws from 0 to 2 until two distinct values are collected. The list is rebuilt from
            // the set on each pass, so it ends holding exactly those two values.
            while (hash.Count < 2)
            {
                //保证生成的2个数不重复
                int index = UnityEngine.Random.Range(0, 3);
                hash.Add(index);
                _list.Clear();
                foreach (int item in hash)
                {
                    _list.Add(item);
                }

            }
            for (int i = 0; i < 2; i++)
            {
                data[k, i] = _list[i];
            }
        }

        return data;
    }
    /// <summary>
    /// 容器是否全开
    /// </summary>
    void Overgametime()
    {
        if (GetCountForBoolArr(data_New._is_fanzhi_rongqi) == 4)
        {
            OverGameTimeing();
        }
    }
    /// <summary>
    /// 结束游戏流程
    /// </summary>
    void OverGameTimeing()
    {
        HandAni();
    }


    /// <summary>
    /// 手的动画
    /// </summary>
    void HandAni()
    {
        int[,] aa = BrildSomeRadomNumber();

        _seq_hand = DOTween.Sequence();
        _seq_hand.AppendCallback(() =>
        {

        });
        // The hand waits 1 s, then moves to 793 units right of its start in 0.6 s.
        _seq_hand.Append(_hand.transform.DOLocalMoveX(_handStartPos.x + 793, 0.6f).SetDelay(1));
        _seq_hand.AppendCallback(() =>
        {
            // The board goes under container 1, 2 or 3 at random.
            int indexx = UnityEngine.Random.Range(0, 3);
            HideTheBanzhi(indexx);
            CloseShowReturnBt();
        });
        // After a 1.5 s delay the hand moves to local y 444 in 0.3 s. The shuffle starts only when
        // the whole sequence completes.
        _seq_hand.Append(_hand.transform.DOLocalMoveY(444, 0.3f).SetDelay(1.5f));

        //随机移动容器
        _seq_hand.OnComplete(() =>
        {
            StartCoroutine(yanshi(aa, 0.27f));
        });
    }
    /// <summary>
    /// 关闭序列
    /// </summary>
    void KillSeq()
    {
        if (_seq_hand != null)
        {
            _seq_hand.Kill();
        }
    }
    private void OnDisable()
    {
        KillSeq();
    }
 

    /// <summary>
    /// 手放下 板子放在容器上
    /// </summary>
    void HideTheBanzhi(int indexx)
    {
        // Parenting the hidden board to the container makes it travel with that container through
        // the swaps.
        _banzhi.transform.SetParent(_list_rongqi[indexx + 1].transform);
        _banzhi.transform.localPosition = Vector3.zero;
        _banzhi.SetActive(false);
    }
}
