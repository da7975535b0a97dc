/*
 * Speech bubble for one seat that shows either text or an animated expression, and hides itself
 * End_time seconds after the last SetInfo or SetBiaoQing call. ChatView picks the bubble by idel
 * and calls those methods.
 */
using UnityEngine;

public class ChatCom : MonoBehaviour {
	UILabel Content;
	GameObject sprite;
	GameObject biaoqingPos;
	GameObject biaoqingObject;
	float Now_time = 0.0f;
	public float End_time = 5.0f;
	public int idel;
	public ChatCom() {}
	
	void Start () {

		Content = transform.FindChild("Label").GetComponent<UILabel>();
		sprite = transform.FindChild("Sprite").gameObject;
		biaoqingPos = transform.FindChild("biaoqing").gameObject;
	}
	
	void Update () {
		Now_time += Time.deltaTime;
		if(Now_time >= End_time ){
			gameObject.SetActive(false);
		}
	}
	public void SetInfo(string _content){
		// Children are looked up here too, since this can run on an inactive object before Start
		// has.
		if(sprite == null){
			Content = transform.FindChild("Label").GetComponent<UILabel>();
			sprite = transform.FindChild("Sprite").gameObject;
			biaoqingPos = transform.FindChild("biaoqing").gameObject;
		}
		// Any expression clone left from an earlier call is destroyed, so only one exists at a
		// time.
		if(biaoqingObject != null){
			GameObject.DestroyImmediate(biaoqingObject);
		}
		sprite.SetActive(true);
		Content.gameObject.SetActive(true);
		biaoqingPos.SetActive(false);
		Content.text = _content;
		Now_time = 0;
		gameObject.SetActive(true);
	}

	public void SetBiaoQing(int idel){
		if(biaoqingPos == null){
			Content = transform.FindChild("Label").GetComponent<UILabel>();
			sprite = transform.FindChild("Sprite").gameObject;
			biaoqingPos = transform.FindChild("biaoqing").gameObject;
		}
		if(biaoqingObject != null){
			GameObject.DestroyImmediate(biaoqingObject);
		}
		// The expression is a clone of the biaoqing node parented under that node, with its
		// UIAnchor removed so it stays at the reset local position.
		biaoqingObject = GameObject.Instantiate(biaoqingPos) as GameObject;
		biaoqingObject.SetActive(true);
		Destroy(biaoqingObject.GetComponent<UIAnchor>());
		biaoqingObject.transform.parent = biaoqingPos.transform;
		biaoqingObject.transform.localScale = new Vector3(1f,1f,1f);
		biaoqingObject.transform.localPosition = new Vector3();
		sprite.SetActive(false);
		Content.gameObject.SetActive(false);
		biaoqingPos.SetActive(true);
		Now_time = 0;
		gameObject.SetActive(true);
		ExpressionConfig.setUpExpress(biaoqingObject,idel);
	}
}
