/*
 * Holds a public array of Transforms assigned in the Inspector; the class has no behavior of its
 * own.
 */
using UnityEngine;

public class HK_ResLoader : MonoBehaviour
{
    public Transform[] Res;
}
