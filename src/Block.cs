/*
 * Per-cell board state: the cell object, its colour index, white-point and locked-zone flags,
 * neighbours keyed by direction slot 1 to 4, and the point placed on it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class Block {

    public GameObject block;
    public int NumberOfColor;
    public int MyKey;
    public int MyNumber;
    public bool ImWhitePoint;
    public bool LockedZone;

    public Dictionary<int, Block> Dictin_BesidesBlocks = new Dictionary<int, Block>();
    public bool bool_ImReady;

    //Point Params
    #region
    public string curText;

    public GameObject point;
    public PointScript PointScript;
    public Renderer render;
    #endregion

    /// <summary>
    /// MemberwiseClone copies fields only, so the copy shares the same neighbour dictionary and
    /// scene objects.
    /// </summary>
    public Block ShallowCopy() {
        return (Block)this.MemberwiseClone();
    }
}
