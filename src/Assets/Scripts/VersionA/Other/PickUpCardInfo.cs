/*
 * Plain record of the held card's ID and whether one is held.
 */
using UnityEngine;

public class PickUpCardInfo {

    public int    CardID;
    public bool   IsPickUP;

    public PickUpCardInfo()
    {
        CardID   =  0;
        IsPickUP =  false;
    }
}
