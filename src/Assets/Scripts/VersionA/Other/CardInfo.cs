/*
 * Component holding a private card class number and a put flag defaulting to true.
 */
using UnityEngine;

public class CardInfo : MonoBehaviour {

    private int CardClass;
    private bool CanPut = true;
}
