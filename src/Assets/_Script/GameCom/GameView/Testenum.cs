using UnityEngine;
public class Testenum : MonoBehaviour {
	/// <summary>
	/// Unity serializes this field. The initializer only seeds newly added components.
	/// </summary>
	public Test mTest = Test.Type_2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}	
}
