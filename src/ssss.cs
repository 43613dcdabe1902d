/*
 * Extends the recycling list with one public string field, ss.
 */
using UnityEngine;

public class ssss : WYRepeatUseList 
{
	public string ss = "";
}
