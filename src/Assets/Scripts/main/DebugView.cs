/*
 * On-screen log overlay. The static Log and LogError methods append to debugData, and OnGUI draws
 * each entry as a 20-pixel row offset by pos. Log also writes to the Unity console and tints the
 * text magenta, while LogError only records it.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugView : MonoBehaviour {
	private float pos;
	private Vector3 mouseDown;
	private Vector3 mouseUp;
	private bool isShow = true;
	public DebugView() {}

	public static List<string> debugData = new List<string>();
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
		// The D key reopens the overlay after its close button has hidden it.
		if(Input.GetKeyDown(KeyCode.D)){
			isShow = true;
		}
		if(isShow){
			if(Input.GetKeyDown(KeyCode.Mouse0)){
				mouseDown = Input.mousePosition;
			}
			if(Input.GetKeyUp(KeyCode.Mouse0)){
				mouseUp = Input.mousePosition;
				// A vertical drag scrolls the rows: releasing 60 pixels above the press lowers pos
				// by 60, which moves the list up.
				if(mouseUp.y > mouseDown.y){
					pos -= mouseUp.y - mouseDown.y;
				}
				if(mouseUp.y < mouseDown.y){
					pos +=  mouseDown.y - mouseUp.y;
				}
				mouseDown = new Vector3();
				mouseUp = new Vector3();
			}
		}
	}
	public  void OnGUI(){
		if(isShow){
			if(GUI.Button(new Rect(Screen.width - 50 ,Screen.height - 50,50,50),"关闭")){
				isShow = false;
			}
			for(int i=0;i<debugData.Count;i++){
				GUI.Label(new Rect(0,pos+i * 20 ,Screen.width,20),debugData[i]);
			}
		}
	}
	public static void Log(string str){
		debugData.Add("<color=#ff00ff>"+str +"</color>");
		Debug.Log(str);
	}
	public static void Log(int value){
		debugData.Add(value+"");
		Debug.Log(value);
	}
	public static void LogError(string str){
		debugData.Add(string.Empty+str+string.Empty);
	}
	public static void LogError(int value){
		debugData.Add(value+"");
	}
}
