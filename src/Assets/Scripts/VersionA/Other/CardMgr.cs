/*
 * Component with empty Start and Update hooks; it adds no behaviour.
 */
using UnityEngine;

public class CardMgr : MonoBehaviour {

    void Start()
    {
    }
    
    void Update()
    {
    }
}
