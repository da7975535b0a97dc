using UnityEngine;
public enum Test
{
	Type_1,Type_2,Type_3
}
public class Testenum : MonoBehaviour {
	public Test mTest = Test.Type_2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}	
}
