/*
 * Draws two mirrored 12-point lines each frame from the vertical offsets of the first ten child
 * transforms, which DOTween shakes. The horizontal spread comes from interval, and the vertical
 * gain comes from nvY for lineL and nanY for lineR. OnEnable builds one paused shake tweener per
 * child. SetLv and SetOver play those tweeners briefly and then pause them, so the lines wobble
 * for about half a second. SetLine picks lineR's gain and gradient, SetLv tweens interval to a
 * stage width, and SetOver runs a finishing sequence that widens, flattens and slides both lines,
 * then scales up overObj.
 */
using DG.Tweening;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Pass16Line : MonoBehaviour
{
    /// <summary>
    /// Base spacing between neighbouring points. SetLv moves interval in quarter steps of it, and
    /// SetOver tweens interval up to the full value.
    /// </summary>
    private float _interval = 16.1f;
    [HideInInspector]
    public float nanY = 20f;
    [HideInInspector]
    public float nvY = 30f;

    public Gradient gradient1;
    public Gradient gradient2;
    public Gradient gradient3;

    public LineRenderer lineL;
    public LineRenderer lineR;
    /// <summary>
    /// Current x spacing read every frame by Update; only the sequences in SetLv and SetOver change
    /// it at runtime.
    /// </summary>
    public float interval;
    
    /// <summary>
    /// One shake tweener per child point, created in OnEnable with auto-kill off so it survives
    /// completion and can be resumed with Play and paused again.
    /// </summary>
    private Tweener[] tween = new Tweener[10];
    private float[] _randoms;
    /// <summary>
    /// Lazily creates ten values in [-1, 1] on first access; Awake then overwrites each entry once
    /// more.
    /// </summary>
    private float[] randoms
    {
        get
        {
            if (_randoms == null)
            {
                _randoms = new float[10];
                for (int i = 0; i < 10; i++)
                {
                    _randoms[i] = Random.Range(-1f, 1f);
                }
            }
            return _randoms;
        }
    }
    private Transform[] points = new Transform[10];

    private void Awake()
    {
        // The object needs at least ten children; their order decides which point drives which
        // line vertex.
        for (int i = 0; i < 10; i++)
        {
            points[i] = transform.GetChild(i);
            randoms[i] = Random.Range(-1f, 1f);
        }

        // Index 0 and index 11 are fixed endpoints on the baseline, and indices 1 to 10 follow the
        // ten shaken points.
        lineL.positionCount = 12;
        lineR.positionCount = 12;
    }

    public void SetLine(int i)
    {
        // Cases 1-3 give gain 40, cases 4-6 give 10 and cases 7-9 give 25, with the gradients
        // cycling 1, 2, 3. For example, 9 gives nanY 25 with gradient3, which matches nvY 25, so
        // both lines swing equally. Any other value changes nothing.
        switch (i)
        {
            case 1:
                nanY = 40;
                lineR.colorGradient = gradient1;
                break;
            case 2:
                nanY = 40f;
                lineR.colorGradient = gradient2;
                break;
            case 3:
                nanY = 40;
                lineR.colorGradient = gradient3;
                break;

            case 4:
                nanY = 10;
                lineR.colorGradient = gradient1;
                break;
            case 5:
                nanY = 10f;
                lineR.colorGradient = gradient2;
                break;
            case 6:
                nanY = 10;
                lineR.colorGradient = gradient3;
                break;

            case 7:
                nanY = 25;
                lineR.colorGradient = gradient1;
                break;
            case 8:
                nanY = 25f;
                lineR.colorGradient = gradient2;
                break;
            case 9:
                nanY = 25;
                lineR.colorGradient = gradient3;
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// 通关那个动画
    /// </summary>
    /// <param name="_i">接触关数布 (0-2)</param>
    public void SetLv(int _i,Action _action=null)
    {
        // Undoes what SetOver leaves behind: restores the left gain, hides overObj and puts both
        // lines back at their start positions.
        nvY = 25f;

        overObj.transform.localScale = Vector3.zero;

        lineL.transform.localPosition = new Vector3(-176f,61.3f, 0);
        lineR.transform.localPosition = new Vector3(178.9f,61.22f, 0);

        // Starting width per stage: 0 gives 0, 1 gives 16.1 × 0.25 = 4.025, and 2 gives 8.05.
        // Other values keep the current interval.
        switch (_i)
        {
            case 0:
                interval = 0f;
                break;
            case 1:
                interval = _interval * .25f;
                break;
            case 2:
                interval = _interval * .5f;
                break;
            default:
                break;
        }

        // Kills the previous sequence so two sequences never tween interval at the same time.
        if (overSeq != null)
        {
            overSeq.Kill();
        }

        overSeq = DOTween.Sequence();
        overSeq.AppendInterval(0.2f);

        overSeq.AppendCallback(() =>
        {
            for (int i = 0; i < 10; i++)
            {
                tween[i].Play();
            }
        });
        overSeq.AppendInterval(0.5f);
        overSeq.AppendCallback(() =>
        {
            for (int i = 0; i < 10; i++)
            {
                tween[i].Pause();
            }
        });
        // Widens by one quarter step per stage: the target is 16.1 × 0.25 × (_i + 1), so _i = 1
        // goes from 4.025 to 8.05 over 0.5 s. The callback runs only after this tween ends.
        overSeq.Append(DOTween.To(() => interval, (x) => interval = x, _interval * .25f * (_i + 1), 0.5f));
        overSeq.AppendCallback(() =>
        {
            if (_action != null)
            {
                _action();
            }
        });
    }

    public void SetOver()
    {
        if(overSeq != null)
        {
            overSeq.Kill();
        }
        overSeq = DOTween.Sequence();
        overSeq.AppendInterval(0.2f);

        overSeq.AppendCallback(() =>
        {
            for (int i = 0; i < 10; i++)
            {
                tween[i].Play();
            }
        });
        overSeq.AppendInterval(0.5f);
        overSeq.AppendCallback(() =>
        {
            for(int i = 0; i< 10; i++)
            {
                tween[i].Pause();
            }
        });

        // Join makes all ten points shake together, each with yoyo looping.
        overSeq.Append(points[0].DOShakePosition(.5f, Vector3.up*1, 10, 90, false).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear));
        
        for(int i = 1;i < 10; i++)
        {
            overSeq.Join(points[i].DOShakePosition(.5f, Vector3.up*1, 10, 90, false).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear));
        }

        overSeq.AppendInterval(.2f);

        // Widens to the full 16.1 spacing, pauses, then collapses interval to 0 over 1 s while
        // both lines slide to local x 1.34.
        overSeq.Append(DOTween.To(() => interval, (x) => interval = x, _interval, 0.5f));

        overSeq.AppendInterval(.2f);

        overSeq.Append(DOTween.To(() => interval, (x) => interval = x, 0, 1f));
        
        overSeq.Join(lineL.transform.DOLocalMoveX(1.34f, 1f));
        overSeq.Join(lineR.transform.DOLocalMoveX(1.34f, 1f));

        // Zero gains flatten both lines before overObj grows from scale 0 to 1.
        overSeq.AppendCallback(() => { nanY = 0;nvY = 0; });
        overSeq.Append(overObj.transform.DOScale(1f, 1f));
    }

    public GameObject overObj;
    DG.Tweening.Sequence overSeq;

    private void OnEnable()
    {
        for (int i = 0; i < 10; i++)
        {
            // Each point shakes along y with strength 1 for up to 2 s; StopShake cuts this down to
            // about half a second.
            tween[i] = points[i].DOShakePosition(2f, Vector3.up * 1, 10, 90, false).SetEase(Ease.Linear).SetAutoKill(false);
        }
        StartCoroutine(StopShake());
    }

    private System.Collections.IEnumerator StopShake()
    {
        yield return new WaitForSeconds(.5f);
        for (int i = 0;i<10;i++) 
            tween[i].Pause();
    }

    private void OnDisable()
    {
        for (int i = 0; i < 10; i++)
        {
        }
    }

    
    /// <summary>
    /// Left points step right and right points step left by (i + 1) × interval from each line's own
    /// position. With interval 4.025, vertex 1 is 4.025 away and endpoint 11 is 44.275 away.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < 10; i++)
        {
            lineL.SetPosition(i + 1, new Vector3(lineL.transform.position.x + (i + 1) * interval, lineL.transform.position.y + points[i].localPosition.y * nvY, 0));
            lineR.SetPosition(i + 1, new Vector3(lineR.transform.position.x - (i + 1) * interval, lineR.transform.position.y + points[i].localPosition.y * nanY, 0));
        }

        lineL.SetPosition(0, new Vector3(lineL.transform.position.x, lineL.transform.position.y, 0));
        lineL.SetPosition(11, new Vector3(lineL.transform.position.x + 11 * interval, lineL.transform.position.y, 0));

        lineR.SetPosition(0, new Vector3(lineR.transform.position.x, lineR.transform.position.y, 0));
        lineR.SetPosition(11, new Vector3(lineR.transform.position.x - 11 * interval, lineR.transform.position.y, 0));
    }
}
