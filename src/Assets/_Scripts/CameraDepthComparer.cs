/*
 * Orders Camera objects by ascending depth using float CompareTo, for list sorting.
 */
using System.Collections.Generic;
using UnityEngine;

// 按相机深度从小到大排序
public class CameraDepthComparer : IComparer<Camera>
{
    public int Compare(Camera x, Camera y)
    {
        return x.depth.CompareTo(y.depth);
    }
}
