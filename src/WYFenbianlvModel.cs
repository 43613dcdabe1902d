/*
 * Serializable settings record with on/off flags and factors for each axis under _s and _m
 * suffixes, plus edge and mode flags and two groups of objects with their stored original scales.
 * Axis flags start true and factors start at 1, while every other flag starts false and the counts
 * start at 0.
 */
using System;
using UnityEngine;
[Serializable]
public class WYFenbianlvModel
{
    public bool isX_s = true;
    public bool isY_s = true;
    public bool isZ_s = true;
    public bool isX_m = true;
    public bool isY_m = true;
    public bool isZ_m = true;
    public float x_s = 1;
    public float y_s = 1;
    public float z_s = 1;
    public float x_m = 1;
    public float y_m = 1;
    public float z_m = 1;
    public bool isScale = false;
    public bool isTop = false;
    public bool isBottom = false;
    public bool isLeft = false;
    public bool isRight = false;
    public bool isS = false;
    public bool isM = false;
    public bool isC_s = false;
    public bool isC_m = false;
    public bool isC_NS = false;
    public int notScaleCount = 0;
    /// <summary>
    /// The object array and its original-scale array are separate fields; keeping them the same
    /// length is up to whoever fills them.
    /// </summary>
    public GameObject[] notScaleObjs;
    [SerializeField]
    public Vector3[] notScaleObjs_OriginalScale;


    public bool isC_AS = false;
    public int allScaleCount = 0;
    public GameObject[] allScaleObjs;
    [SerializeField]
    public Vector3[] allScaleObjs_OriginalScale;
}
