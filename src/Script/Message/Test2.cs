using UnityEngine;

/// <summary>
/// Empty behaviour; attaching it to an object does nothing.
/// </summary>
public class Test2 : MonoBehaviour 
{

	// Use this for initialization
	void Start ()
    {
      
       
	}
	
	// Update is called once per frame
	void Update () {
	}
}
