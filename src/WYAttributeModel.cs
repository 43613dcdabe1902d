/*
 * Serializable records pairing a position and a WYItem with data entries that each carry a
 * texture, a dictionary and a string.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
[Serializable]
public class WYAttributeModel
{
    public Vector3 position;
    public WYItem item;
    public WYDataModel[] dataModel;
}
[Serializable]
public class WYDataModel
{
    public Texture pictures;
    public IDictionary dictionarysData;
    public string stringData;
}
