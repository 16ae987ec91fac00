/*
 * Builds one level: it loads the platform prefab, turns each child transform into a Block keyed by
 * its index, links neighbouring cells in four direction slots, and then places points, white
 * points, bridges and locked zones from the level's text entry. PlatformZonesAddTooList fills
 * test._test.Dictin_Blocks, so it must run before neighbours or placements are looked up;
 * _lvlInstantiate calls it only when asked. Neighbour search compares local positions, and
 * AddOrNot decides whether slopes and heights allow a link. Placed objects are taken in order from
 * the ChangeColorPoints pools.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LevelInst {

    public int LvlNumber;

    /// <summary>
    /// Adds twelve empty ColorPoint entries keyed "1" to "12"; Dictionary.Add throws on duplicate
    /// keys, so a second call on the same dictionary fails.
    /// </summary>
    public void ColorPointDictionary() {

        for (int i = 0; i < 12; i++) {

            ColorPoint colorPoint = new ColorPoint();

            test._test.Dictin_ColorPoints.Add((i + 1).ToString(), colorPoint);
        }

    }

    public void PlatformZonesAddTooList(string _PlatformNumber) {
        // Starts at -1 so that the first transform, the platform root itself, gets key -1 and is
        // removed later; the child cells then get keys 0, 1, 2 in hierarchy order.
        int key = -1;

        string pathForPlatform = "Level/LVL_" + _PlatformNumber;
        GameObject platformPrefab = Resources.Load(pathForPlatform) as GameObject;
        // The platform is spawned 0.2 units below the prefab's own position.
        test._test._platform = GameObject.Instantiate(platformPrefab, new Vector3(platformPrefab.transform.position.x, platformPrefab.transform.position.y - 0.2f, platformPrefab.transform.position.z), platformPrefab.transform.localRotation);

        foreach(Transform curPlatformZone in test._test._platform.GetComponentsInChildren<Transform>()) {
            Block newBlock = new Block();
            test._test.Dictin_Blocks.Add(key.ToString(), newBlock);
            newBlock.block = curPlatformZone.gameObject;
            newBlock.MyNumber = key;

            // Cells with a MeshCollider are treated as slopes: the mesh collider is disabled, a
            // 1.6 by 1.6 trigger box at z 4.41 replaces it, and the cell is tagged Descent.
            if (newBlock.block.GetComponent<MeshCollider>() != null) {
                newBlock.block.GetComponent<MeshCollider>().enabled = false;
                newBlock.block.AddComponent<BoxCollider>().isTrigger = true;
                newBlock.block.GetComponent<BoxCollider>().center = new Vector3(0,0,4.41f);
                newBlock.block.GetComponent<BoxCollider>().size = new Vector3(1.6f, 1.6f, -0);

                newBlock.block.tag = "Descent";
            }
            else  if (key != -1) {
                newBlock.block.AddComponent<BoxCollider>().isTrigger = true;
                newBlock.block.GetComponent<BoxCollider>().center = new Vector3(0, 0, 5.1f);
                newBlock.block.GetComponent<BoxCollider>().size = new Vector3(2.4f, 2.4f, -0);
            }
            
            key += 1;
        } 

        // The root entry's object becomes the stored platform and the entry is removed, so
        // neighbour search sees only cells.
        test._test._platform = test._test.Dictin_Blocks["-1"].block;
        test._test.Dictin_Blocks.Remove("-1");
        WhatBlockBeside(test._test.Dictin_Blocks);
    }

    /// <summary>
    /// Returns true when the pair should be skipped (same cell, a cell already holding four
    /// neighbours, or centres 2.8 or more apart) and false only for a distinct nearby pair; for
    /// example, cells 2.4 apart return false and cells 4.8 apart return true.
    /// </summary>
    public bool ChekRUles(Block _block, Block _curBlock) {
        //разные
        Vector3 curVec = _block.block.transform.localPosition - _curBlock.block.transform.localPosition;
        float magnitude = curVec.magnitude;
        if (_block == _curBlock) {//возвращаем нет, если они одинаковые
            return true;
        }
        else if(_block.Dictin_BesidesBlocks.Count == 4){//возвращаем нет, если их уже 4
            return true;
        }
        else if(magnitude < 2.8) {//возвращаем нет, если они кулизятся друг с другом.
            return false;
        }
        return true;
    }

    /// <summary>
    /// Compares every cell with every other cell. A candidate whose x differs by less than 0.2
    /// shares a column and goes to slot 3 if lower in y, else to slot 1; one whose y differs by
    /// less than 0.2 shares a row and goes to slot 2 if lower in x, else to slot 4. Each pair is
    /// visited in both orders, so each cell records the link from its own side.
    /// </summary>
    public void WhatBlockBeside(Dictionary<string, Block> _dictin_Block) {
        foreach (KeyValuePair<string, Block> line in _dictin_Block) {
            Block curBlock = line.Value;           
            foreach (KeyValuePair<string, Block> sline in _dictin_Block) {
                  Block curBlock2 = sline.Value;
                if (ChekRUles(curBlock, curBlock2)) continue;
                else {
                    if ((curBlock2.block.transform.localPosition.x - curBlock.block.transform.localPosition.x < 0.2f) && (curBlock2.block.transform.localPosition.x - curBlock.block.transform.localPosition.x > -0.2f)) {
                        if (curBlock2.block.transform.localPosition.y < curBlock.block.transform.localPosition.y) {
                            if (AddOrNot(curBlock2, curBlock, 3)) {
                                curBlock.Dictin_BesidesBlocks.Add(3, curBlock2);
                                continue;
                            }
                        }
                        else {
                            if (AddOrNot(curBlock2, curBlock, 1)) {
                                curBlock.Dictin_BesidesBlocks.Add(1, curBlock2);
                                continue;
                            }
                        }
                        // A column match never falls through to the row test, even when AddOrNot
                        // rejects it.
                        continue;
                    }

                    if ((curBlock2.block.transform.localPosition.y - curBlock.block.transform.localPosition.y < 0.2f) && (curBlock2.block.transform.localPosition.y - curBlock.block.transform.localPosition.y > -0.2f)) {
                        if (curBlock2.block.transform.localPosition.x < curBlock.block.transform.localPosition.x) {
                            
                            if (AddOrNot(curBlock2, curBlock, 2)) {
                                curBlock.Dictin_BesidesBlocks.Add(2, curBlock2);
                            }
                            else {
                            }
                        }
                        else {
                            if(AddOrNot(curBlock2, curBlock, 4)) {
                                curBlock.Dictin_BesidesBlocks.Add(4, curBlock2);
                            }
                            else {

                            }

                        }                       
                    }
                }  
            }
        }
    }

    /// <summary>
    /// Classifies a slope by its local z rotation: about 90 or 270 degrees (within 0.2) gives 1,
    /// the value AddOrNot uses for slots 1 and 3; any other angle gives 2, matching slots 2 and 4.
    /// </summary>
    public int FindDescentType(Block _block) {
        if ((_block.block.transform.localEulerAngles.z < 90.2f) && (_block.block.transform.localEulerAngles.z > 89.8f)) {
            return 1;
        }
        if ((_block.block.transform.localEulerAngles.z > 269.8f) && (_block.block.transform.localEulerAngles.z < 270.2f)) {
            return 1;
        }
        return 2;
    }

    /// <summary>
    /// Slots 1 and 3 map to direction 1, slots 2 and 4 to direction 2. If the owning cell is a
    /// slope, the link holds when the candidate is also a slope or the owner's slope runs in that
    /// direction; if only the candidate is a slope, its direction must match; two flat cells link
    /// only when their local z differs by less than 0.2.
    /// </summary>
    public bool AddOrNot(Block _curBlock, Block _bl, int NumberOfSlot) {
        //направление
        int direction = 0;
        if (NumberOfSlot == 3 || NumberOfSlot == 1) {
            direction = 1;
        }
        if (NumberOfSlot == 4 || NumberOfSlot == 2) {
            direction = 2;
        }


        if (_bl.block.tag == "Descent") {
            //первый спуск

            //блок, которого проверяют спуска
            if (_curBlock.block.tag == "Descent") {
                return true;
            }
            if (direction == FindDescentType(_bl)) {
                return true;
            }
            return false;
        }
        if (_curBlock.block.tag == "Descent") {

            if (direction == FindDescentType(_curBlock)) {
                return true;
            }
            return false;
        }
        if ((_curBlock.block.transform.localPosition.z - _bl.block.transform.localPosition.z) < 0.2f) {
            if ((_curBlock.block.transform.localPosition.z - _bl.block.transform.localPosition.z) > -0.2f) {
                return true;
            }
            else return false;
        }
        else return false;
    }
        
    /// <summary>
    /// Reads LevelList5x5 at LvlNumber - 1, so LvlNumber counts from 1. Text before '^' holds the
    /// label (up to the first '(') and, after '|', the platform number; text after '^' is a list of
    /// entries separated by ':'. One-character entries are skipped; 'b' plus a key makes a bridge,
    /// 'w' plus a key a white point, and "colour,key", optionally after an 'l' for a locked zone, a
    /// coloured point.
    /// </summary>
    public void _lvlInstantiate(bool _PlatformNeeded) {
        
        MenuCore._Menu_core.curLvlNumber = LvlNumber;

        ChangeColorPoints _changeColorPoints = test._test.class_changeColorPoints;

        // Each pool has its own counter and every placement takes the next entry, so the pools
        // need at least as many objects as the level uses.
        int keyListBlock = 0;
        
        int countBridge = 0;
        int countLockedZone = 0;

        // Reset before counting so that the previous level's total does not carry over.
        test._test.countColorPointsInLevel = 0;

        string curLVL = test._test.LevelList5x5[LvlNumber - 1];
        string[] splitMenuAndStage = curLVL.Split('^');
        string[] MenuAndPalette = splitMenuAndStage[0].Split('|');
        string[] menu = MenuAndPalette[0].Split('(');
        test._test.go_LvlNumber.text = menu[0];
        string[] stages = new string[] { ":" };

        string[] stage = splitMenuAndStage[1].Split(stages, StringSplitOptions.RemoveEmptyEntries);

        string platformNumber = MenuAndPalette[1];
        // When false, the cells already in Dictin_Blocks are used as they are.
        if (_PlatformNeeded)
            PlatformZonesAddTooList(platformNumber);

        foreach (string curPointOrBridgeOrLock in stage) {

            if (curPointOrBridgeOrLock.Length == 1) {
                continue;
            }
            else if (curPointOrBridgeOrLock.Contains("b")) {
                string[] curSplit = curPointOrBridgeOrLock.Split('b');
                string curKeyBlock = curSplit[1];
                // Keys are the cell indices from PlatformZonesAddTooList, as strings; an unknown
                // key throws.
                Block curClassBlock = test._test.Dictin_Blocks[curKeyBlock];

                GameObject curBlock = curClassBlock.block;
                curBlock.tag = "Bridge";
                        
                GameObject curBridge = _changeColorPoints.ListBridge[countBridge];
                // The bridge is stored in the cell's point field.
                curClassBlock.point = curBridge;
                countBridge += 1;
                curBridge.SetActive(true);
                curBridge.transform.position = new Vector3(curBlock.transform.position.x, curBlock.transform.position.y + 5.2f, curBlock.transform.position.z);
            }
            else if (curPointOrBridgeOrLock.Contains("w")) {
                string[] whitePoints = curPointOrBridgeOrLock.Split('w');
                string curKeyWhitePoint = whitePoints[1];
                Block curClassBlock = test._test.Dictin_Blocks[curKeyWhitePoint];
                // White points take the next object from the same pool as coloured points and are
                // drawn with material 0.
                curClassBlock.point = test._test.class_changeColorPoints.ListPrefabsColorPoints[keyListBlock];

                GameObject curBlock = curClassBlock.block;
                curClassBlock.ImWhitePoint = true;
                curBlock.tag = "Point";
                keyListBlock += 1;
                curClassBlock.point.transform.position = new Vector3(curBlock.transform.position.x, curBlock.transform.position.y + 5.3f, curBlock.transform.position.z);
                curClassBlock.point.SetActive(true);
                curClassBlock.render = curClassBlock.point.GetComponent<Renderer>();
                curClassBlock.PointScript = curClassBlock.point.GetComponent<PointScript>();

                curClassBlock.render.material = _changeColorPoints.ListMaterials[0];
            }
            else {                
                //Чекаем заблокированная ли зона
                bool _LockedZone = false;
                string[] RegularPoints = null;
                string KeyRegularPoint;
                // Only the text after the first 'l' is parsed; for example, "l2,7" gives colour 2
                // on cell "7" and marks the cell locked.
                if (curPointOrBridgeOrLock.Contains("l")) {
                    string[] LockedZone = curPointOrBridgeOrLock.Split('l');
                    RegularPoints = LockedZone[1].Split(',');
                    KeyRegularPoint = RegularPoints[1];
                    _LockedZone = true;
                }
                else {
                    RegularPoints = curPointOrBridgeOrLock.Split(',');
                    KeyRegularPoint = RegularPoints[1];
                }

                Block curClassBlock = test._test.Dictin_Blocks[KeyRegularPoint];
                GameObject curBlock = curClassBlock.block;               
                curClassBlock.NumberOfColor = int.Parse(RegularPoints[0]);

                if (_LockedZone) {
                    curClassBlock.LockedZone = true;
                    GameObject curLockedZone = _changeColorPoints.ListLockedZones[countLockedZone];
                    countLockedZone += 1;
                    curLockedZone.SetActive(true);                       
                    // Locked-zone markers sit 4.2 units above the cell, one unit below the points.
                    curLockedZone.transform.position = new Vector3(curBlock.transform.position.x, curBlock.transform.position.y + 4.2f, curBlock.transform.position.z);
                }

                // Colour 0 places nothing beyond the optional lock; only positive colours take a
                // point and count toward countColorPointsInLevel.
                if(curClassBlock.NumberOfColor > 0) {
                    test._test.countColorPointsInLevel += 1;
                    curBlock.tag = "Point";
                    curClassBlock.point = test._test.class_changeColorPoints.ListPrefabsColorPoints[keyListBlock];
                    keyListBlock += 1;     
                    curClassBlock.point.transform.position = new Vector3(curBlock.transform.position.x, curBlock.transform.position.y + 5.3f, curBlock.transform.position.z);                   
                    curClassBlock.point.SetActive(true);
                    curClassBlock.render = curClassBlock.point.GetComponent<Renderer>();
                    curClassBlock.PointScript = curClassBlock.point.GetComponent<PointScript>();

                    // NumberOfColor indexes ListMaterials and ListColorLines directly, while
                    // LablesAdd uses NumberOfColor - 1 for the label list.
                    curClassBlock.render.material = _changeColorPoints.ListMaterials[curClassBlock.NumberOfColor];
                    curClassBlock.PointScript.mySprite.color = test._test.ListColorLines[curClassBlock.NumberOfColor];
                    LablesAdd(curClassBlock);
                }                
            }
        }

        LineMacker.line_Macker.MenuIsActive = true;
    }

    /// <summary>
    /// Adds a label to the point only while the first label toggle in MenuCore is active; the copy
    /// is parented to the point, offset 0.21 along z, turned 90 degrees, and recorded in
    /// ListTimedLabels.
    /// </summary>
    public void LablesAdd(Block _block) {

        GameObject _curPoint = _block.point;
        int colorNumber = _block.NumberOfColor - 1;
        GameObject _curGObj = test._test.ListLabels[colorNumber];
        GameObject _LabelIcon = MenuCore._Menu_core.ListLabeleOnOff[0];

        if (_LabelIcon.activeSelf) {
            GameObject _curGo1 = GameObject.Instantiate(_curGObj, _curGObj.transform.localPosition, _curGObj.transform.localRotation);
            _curGo1.transform.parent = _curPoint.transform;

            _curGo1.transform.localPosition = new Vector3(0, 0, 0.21f);
            _curGo1.transform.localEulerAngles = new Vector3(0, 0, 90f);


            _block.PointScript.Mylabel = _curGo1.transform;
            test._test.ListTimedLabels.Add(_curGo1);
        }
        else {
            return;
        }
    }
}
