/*
 * Places two sets of three objects, one for _yn and one for _fr, into slots as props are used, and
 * restores them from saved data. Each slot in the data arrays stores which object (0 to 2) sits
 * there, or -1 when empty. A per-set count is both the number placed and the next free slot. When
 * both counts reach 3, the puzzle is marked done and the LLY NPC is told to show its second key.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Pass10ZhuoziService : MonoBehaviour, IInit {
	public List<Vector3> _yn;
	public List<Vector3> _fr;
    public List<GameObject> _yns;
    public List<GameObject> _frs;

    [Space(20)]
    private Pass10Data_New data_New;

    public void Init()
    {
		data_New = Pass10Service_New.instance.data;
		First_GameInit();
		TwoInit();
    }
	
	public void First_GameInit()
	{
		// _yns and _frs must each hold at least three entries.
		for (int i = 0; i < 3; i++)
		{
			_yns[i].SetActive(false);
			_frs[i].SetActive(false);
		}
	}
	public void TwoInit()
	{
		for (int i = 0; i < data_New._sichou_data_yn.Length; i++)
		{
			// Slot i holds an object index. For example, _sichou_data_yn = {2, -1, 0} puts _yns[2]
			// at _yn[0] and _yns[0] at _yn[2], leaving slot 1 empty. _yn needs as many entries as
			// the array.
			if (data_New._sichou_data_yn[i] != -1)
			{
				_yns[data_New._sichou_data_yn[i]].gameObject.SetActive(true);
				_yns[data_New._sichou_data_yn[i]].transform.localPosition = _yn[i];
			}
		}
		for (int i = 0; i < data_New._sichou_data_fr.Length; i++)
		{
			if (data_New._sichou_data_fr[i] != -1)
			{
				_frs[data_New._sichou_data_fr[i]].gameObject.SetActive(true);
				_frs[data_New._sichou_data_fr[i]].transform.localPosition = _fr[i];
			}
		}
	}


    public void UseSichou_yn(int _propid)
    {
        FlashId_yn(_propid);
    }
    public void UseSichou_fr(int _propid)
    {
        FlashId_fr(_propid);
    }
    void FlashId_yn(int _id)
    {
        // Once three are placed, further uses are ignored. An id outside the switch still runs
        // FlashOver but places nothing and leaves the count unchanged.
        if (data_New._sichoucount_yn < 3)
        {
            // Prop 1003 maps to object 0, 1008 to 1 and 1004 to 2. The object starts 50 units
            // above the slot at _sichoucount_yn and drops into it with an OutBack tween. The slot
            // then records the object index and the count moves to the next slot.
            switch (_id)
            {
                case 1003:
                    _yns[0].SetActive(true);
                    _yns[0].transform.localPosition = new Vector3(_yn[data_New._sichoucount_yn].x, _yn[data_New._sichoucount_yn].y + 50, _yn[data_New._sichoucount_yn].z);
                    _yns[0].transform.DOLocalMoveY(_yn[data_New._sichoucount_yn].y, 0.3f).SetEase(Ease.OutBack);
                    data_New._sichou_data_yn[data_New._sichoucount_yn] = 0;
                    data_New._sichoucount_yn++;
                    break;
                case 1008:
                    _yns[1].SetActive(true);
                    _yns[1].transform.localPosition = new Vector3(_yn[data_New._sichoucount_yn].x, _yn[data_New._sichoucount_yn].y + 50, _yn[data_New._sichoucount_yn].z);
                    _yns[1].transform.DOLocalMoveY(_yn[data_New._sichoucount_yn].y, 0.3f).SetEase(Ease.OutBack);
                    data_New._sichou_data_yn[data_New._sichoucount_yn] = 1;
                    data_New._sichoucount_yn++;
                    break;
                case 1004:
                    _yns[2].SetActive(true);
                    _yns[2].transform.localPosition = new Vector3(_yn[data_New._sichoucount_yn].x, _yn[data_New._sichoucount_yn].y + 50, _yn[data_New._sichoucount_yn].z);
                    _yns[2].transform.DOLocalMoveY(_yn[data_New._sichoucount_yn].y, 0.3f).SetEase(Ease.OutBack);
                    data_New._sichou_data_yn[data_New._sichoucount_yn] = 2;
                    data_New._sichoucount_yn++;
                    break;
            }
            FlashOver();
        }
    }
    void FlashId_fr(int _id)
    {
        if (data_New._sichoucount_fr < 3)
        {
            // This uses the same scheme for the _fr set: prop 1005 maps to object 0, 1006 to 1 and
            // 1007 to 2.
            switch (_id)
            {
                case 1005:
                    _frs[0].SetActive(true);
                    _frs[0].transform.localPosition = new Vector3(_fr[data_New._sichoucount_fr].x, _fr[data_New._sichoucount_fr].y + 50, _fr[data_New._sichoucount_fr].z);
                    _frs[0].transform.DOLocalMoveY(_fr[data_New._sichoucount_fr].y, 0.3f).SetEase(Ease.OutBack);
                    data_New._sichou_data_fr[data_New._sichoucount_fr] = 0;
                    data_New._sichoucount_fr++;
                    break;
                case 1006:
                    _frs[1].SetActive(true);
                    _frs[1].transform.localPosition = new Vector3(_fr[data_New._sichoucount_fr].x, _fr[data_New._sichoucount_fr].y + 50, _fr[data_New._sichoucount_fr].z);
                    _frs[1].transform.DOLocalMoveY(_fr[data_New._sichoucount_fr].y, 0.3f).SetEase(Ease.OutBack);
                    data_New._sichou_data_fr[data_New._sichoucount_fr] = 1;
                    data_New._sichoucount_fr++;
                    break;
                case 1007:
                    _frs[2].SetActive(true);
                    _frs[2].transform.localPosition = new Vector3(_fr[data_New._sichoucount_fr].x, _fr[data_New._sichoucount_fr].y + 50, _fr[data_New._sichoucount_fr].z);
                    _frs[2].transform.DOLocalMoveY(_fr[data_New._sichoucount_fr].y, 0.3f).SetEase(Ease.OutBack);
                    data_New._sichou_data_fr[data_New._sichoucount_fr] = 2;
                    data_New._sichoucount_fr++;
                    break;
            }
            FlashOver();
        }
    }
    void FlashOver()
    {
        // Both sets must be full. For example, yn at 3 and fr at 2 does nothing. FlashOver only
        // runs after a placement made below 3, so it fires on the placement that fills the last
        // slot.
        if (data_New._sichoucount_fr == 3 && data_New._sichoucount_yn == 3)
        {
            data_New._is_sichou_over = true;
            Pass10Service_New.instance._NPC_LLYService_pass10.Showkey2();
        }
    }
   
}
