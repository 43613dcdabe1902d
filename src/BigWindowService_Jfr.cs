/*
 * A window view that adds nothing to the base opening.
 */
using UnityEngine;
using DG.Tweening;

public class BigWindowService_Jfr : ViewWindowService
{
	protected override void OpenInit ()
	{
		base.OpenInit ();
	}
}
