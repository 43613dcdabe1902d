/*
 * Plain holder for a single untyped level dictionary, null until assigned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WYGameDataBufferService
{
	public IDictionary levelDic;
}
