/*
 * Per-colour container of cells by key and bungeeParent objects; LevelInst creates twelve.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class ColorPoint {
    public Dictionary<int, Block> _DictinBlocks = new Dictionary<int, Block>();
    public List<bungeeParent> ListBungParent = new List<bungeeParent>();
}
