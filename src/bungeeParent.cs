/*
 * Drives a group of bungee sprites and staggers their animations. MoveForward starts them from the
 * first entry, four per 0.01 s step over eight steps; MoveBack does the same from the last entry
 * and passes this object, so the sprites destroy it when they finish. AlphaInZero fades all active
 * sprites at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class bungeeParent : MonoBehaviour {

    public List<bungee> ListLittleSprites;

    public bungeeParent bungeParent;

    public Transform myTr;

    public int myColorNumber;

    public int MyKey;

    void Start () {
        // The colour number is taken from the line being drawn when this object starts.
        myColorNumber = LineMacker.line_Macker.curNumberLine;
    }

    public void MoveForward() {
        StartCoroutine("moveChiledsForward");
    }
    IEnumerator moveChiledsForward() {
        int counter = 0;
        // Walks exactly 32 entries, so ListLittleSprites needs at least 32 items; inactive entries
        // are skipped but still counted.
        for(int i = 0; i < 8; i++) {
            for(int j = 0; j < 4; j++) {
                if (ListLittleSprites[counter].isActiveAndEnabled) {
                    ListLittleSprites[counter].AnimForward();
                    counter += 1;
                }
                else {
                    counter += 1;
                }
            }
            yield return new WaitForSeconds(.01f);
        }
    }

    public void MoveBack() {
        StartCoroutine("moveChiledsBack");
    }
    IEnumerator moveChiledsBack() {
        // Counts down from the last entry, so the 32 entries walked are the final 32 of the list.
        int counter = ListLittleSprites.Count-1;
        for (int i = 0; i < 8; i++) {
            for (int j = 0; j < 4; j++) {
                if (ListLittleSprites[counter].isActiveAndEnabled) {
                    ListLittleSprites[counter].AnimBack(myTr.gameObject);
                    counter -= 1;
                }
                else {
                    counter -= 1;
                }
            }
            yield return new WaitForSeconds(.01f);
        }
    }

    public void AlphaInZero() {
        foreach (bungee curSupp in ListLittleSprites) {
            if(curSupp.isActiveAndEnabled)
                curSupp.AlphaGoingZero(myTr.gameObject);
        }
    }
}
