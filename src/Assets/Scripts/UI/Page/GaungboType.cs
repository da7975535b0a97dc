/*
 * Holds one public TypeOFguangbo field V; Start and Update are empty.
 */
using UnityEngine;

public class GaungboType : MonoBehaviour 
{
    public TypeOFguangbo V;

    void Start()
    {

    }

    void Update()
    {

    }
}
