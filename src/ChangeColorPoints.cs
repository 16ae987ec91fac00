/*
 * Edits the cell currently selected through LineMacker.line_Macker._blockClass: it places pooled
 * point, bridge and locked-zone objects above that cell, sets its colour and tag, and later hides
 * them again. The pools are lists of inactive scene objects, read through the shared
 * test._test.class_changeColorPoints instance. A Next method activates the first free object, or
 * the next locked zone in a two-slot rotation, and moves it above the cell. The goBlock field
 * carries the selected cell from the public methods into NextDot, so it must be assigned first.
 * The cell's "Point" and "Bridge" tags record what it holds, and AddBridge and AddWhitePoint
 * refuse cells already tagged "Point".
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class ChangeColorPoints {

    public List<GameObject> ListPrefabsColorPoints;
    public List<SpriteRenderer> ListPointEffects;
    public List<Material> ListMaterials;
    public List<GameObject> ListBridge;
    public List<GameObject> ListLockedZones;
    public int countForColor;

    public GameObject WhitePoint;

    public GameObject go_LockedZoneParticle;


    //куда сохраняем наш платформ, чтобы клонить его
    public string curParentPlatform;

   /// <summary>
   /// Index of the next locked-zone object to reuse; NextLockedZone cycles it 0, 1, 0, 1, so only
   /// the first two entries of ListLockedZones are ever placed.
   /// </summary>
   private int curCountLockedZone = 0;

    /// <summary>
    /// Cell being edited, set by ThisChangeColorPoints, AddBridge, AddWhitePoint and AddLockedZone
    /// before they call their helper.
    /// </summary>
    Block goBlock;

    public void NextDot() {
        foreach (GameObject curdot in test._test.class_changeColorPoints.ListPrefabsColorPoints) {
            // The pool is searched only while the cell has no point; if goBlock.point is already
            // set, nothing matches and the cell keeps its existing point.
            if (!curdot.activeSelf && goBlock.point == null) {
                goBlock.point = curdot;
                goBlock.render = goBlock.point.GetComponent<Renderer>();
                goBlock.point.SetActive(true);
                goBlock.block.tag = "Point";
                // The point sits 5.2 units above the selected cell along y, keeping its x and z.
                goBlock.point.transform.position = new Vector3(LineMacker.line_Macker._blockClass.block.transform.position.x, LineMacker.line_Macker._blockClass.block.transform.position.y + 5.2f, LineMacker.line_Macker._blockClass.block.transform.position.z);
                break;
            }
        }
    }

    /// <summary>
    /// The activated bridge is not stored on the Block, which is why SearchCurBridge hides every
    /// bridge at once.
    /// </summary>
    public void NextBridge() {
        foreach (GameObject bridge in test._test.class_changeColorPoints.ListBridge) {
            if (!bridge.activeSelf) {
                bridge.SetActive(true);
                bridge.transform.position = new Vector3(LineMacker.line_Macker._blockClass.block.transform.position.x, LineMacker.line_Macker._blockClass.block.transform.position.y + 5.2f, LineMacker.line_Macker._blockClass.block.transform.position.z);
                break;
            }
        }
    }

    public void NextLockedZone() {
        // After two placements the counter returns to 0, so a third zone moves the first object
        // instead of activating another one.
        if (curCountLockedZone == 2) {
            curCountLockedZone = 0;
        }

        GameObject curLockedZone = ListLockedZones[curCountLockedZone];
        
       curLockedZone.SetActive(true);
       curLockedZone.transform.position = new Vector3(LineMacker.line_Macker._blockClass.block.transform.position.x, LineMacker.line_Macker._blockClass.block.transform.position.y + 5.2f, LineMacker.line_Macker._blockClass.block.transform.position.z);
        curCountLockedZone += 1;
    }

    /// <summary>
    /// Gives the selected cell a coloured point, reusing its existing point if it has one;
    /// countForColor becomes the cell's colour and indexes ListMaterials.
    /// </summary>
    public void ThisChangeColorPoints() {
        goBlock = LineMacker.line_Macker._blockClass;
        NextDot();
        LineMacker.line_Macker._blockClass.NumberOfColor = countForColor;
        
        goBlock.render.material = ListMaterials[countForColor];
    }

    /// <summary>
    /// Finds the cell whose MyNumber matches the selected cell, untags the selected cell and hides
    /// the matching cell's point, stopping at the first match that has a point.
    /// </summary>
    public void SearchCurTarget() {
        foreach (KeyValuePair<string, Block> line in test._test.Dictin_Blocks) {
            Block curBlock = line.Value;
            if (curBlock.MyNumber == LineMacker.line_Macker._blockClass.MyNumber) {
                LineMacker.line_Macker._blockClass.block.tag = "Untagged";
                if (curBlock.point != null) {
                    curBlock.point.SetActive(false);
                    return;
                }                
            }              
        }    
    }

    /// <summary>
    /// Clears the Bridge tag from every cell and deactivates every pooled bridge, since bridges are
    /// not linked to individual cells.
    /// </summary>
    public void SearchCurBridge() {
        foreach (KeyValuePair<string, Block> line in test._test.Dictin_Blocks) {
            Block curBlock = line.Value;
            if (curBlock.block.tag == "Bridge") {
                curBlock.block.tag = "Untagged";
            }
        }
        foreach(GameObject curGO in ListBridge) {
            curGO.SetActive(false);
        }
    }

    public void SearchLockedZone() {
        foreach (GameObject _go in ListLockedZones) {
            _go.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the selected cell to empty; the point is deactivated before any check, so the cell is
    /// expected to hold one.
    /// </summary>
    public void ClearThisColorPoint() {
        Block goBlock = LineMacker.line_Macker._blockClass;

        goBlock.NumberOfColor = 0;
            goBlock.ImWhitePoint = false;
            goBlock.point.SetActive(false);
            goBlock.point = null;
        // Locked-zone and bridge cleanup each hide all such objects, not only the ones over this
        // cell.
        if (goBlock.LockedZone) {
            goBlock.LockedZone = false;
            SearchLockedZone();
        }
        if (goBlock.block.tag == "Bridge") {
            goBlock.block.tag = "Untagged";
            SearchCurBridge();
        }
    }

    /// <summary>
    /// The Bridge tag is set after NextBridge, and a cell tagged Point never gets a bridge.
    /// </summary>
    public void AddBridge() {
        if (LineMacker.line_Macker._blockClass.block.tag != "Point") {
            goBlock = LineMacker.line_Macker._blockClass;
            NextBridge();
            LineMacker.line_Macker._blockClass.block.tag = "Bridge";
        }
    }


    public void AddWhitePoint() {
        if (LineMacker.line_Macker._blockClass.block.tag != "Point") {
            goBlock = LineMacker.line_Macker._blockClass;
            NextDot();
            goBlock.ImWhitePoint = true;
            goBlock.NumberOfColor = 0;

            // White points use colour 0 and material 0, the same values ClearThisColorPoint resets
            // to.
            goBlock.render.material = ListMaterials[0];
        }
    }

    /// <summary>
    /// Unlike the other Add methods, this one does not check the cell's tag first.
    /// </summary>
    public void AddLockedZone() {
            goBlock = LineMacker.line_Macker._blockClass;
            NextLockedZone();
            goBlock.LockedZone = true;            
    }
}
