/*
 * Lays out one hall area's rooms as a horizontal row of buttons and fills each button from model
 * data. HomeAreaCom clones a template GameObject once per room, under a fresh root next to the
 * template. It hands each clone's HomeAreaFangJianCom its HomeAreaRoom, then hides the template
 * again. Rebuilding destroys the previous root first. Each room button shows labels and a sprite,
 * and on click either asks to join a common room or enters a match room.
 */
using UnityEngine;
/// <summary>
/// 单个区域Com
/// </summary>
public class HomeAreaCom
{
	public GameObject areaRoom;
	public HomeModel.HomeAreaData info;
	public GameObject root;
	private HomeAreaFangJianCom[] roomArray;
	
	public bool isDown;
	// Use this for initialization
	void Start () {
		
	}
	
	void OnDestroy()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// 实例化房间
	/// </summary>
	public void InstView(HomeModel.HomeAreaData data ,GameObject room)
	{
		info = data;
		areaRoom = room;
		// Destroying the old root removes every previously cloned room, so a rebuild never stacks
		// a second row.
		GameObject.Destroy (root);
		root = new GameObject ();
		// The template is active while it is cloned so that the copies start active; it is hidden
		// again after the loop.
		areaRoom.SetActive (true);
		UISprite temp = areaRoom.GetComponent<UISprite> ();
		root.transform.parent = areaRoom.gameObject.transform.parent.gameObject.transform;
		root.transform.localPosition = new Vector3 ();
		root.transform.localScale = new Vector3 (1, 1, 1);
		roomArray = new HomeAreaFangJianCom[info.room.Count];
		for (int i = 0; i < info.room.Count; i++) {
			GameObject temp1 = GameObject.Instantiate(areaRoom) as GameObject;
			// Clearing the anchor keeps the clone from snapping to the template's anchored place,
			// so the localPosition set below holds.
			temp1.GetComponent<UISprite>().SetAnchor(null, 0, 0, 0, 0);
			temp1.transform.parent = root.transform;
			temp1.transform.localScale = new Vector3(1,1,1);
			// Rooms are spaced by the template's width plus 20. With a width of 200, room 0 sits
			// at the template's x and room 2 at x+440.
			float x = areaRoom.transform.localPosition.x + (areaRoom.GetComponent<UISprite>().width + 20)*i;
			temp1.transform.localPosition = new Vector3(x, areaRoom.transform.localPosition.y, areaRoom.transform.localPosition.z); ;
			roomArray[i] = temp1.GetComponent<HomeAreaFangJianCom>();
			roomArray[i].InstView(info.room[i]);
		}
		areaRoom.SetActive (false);



	}
	
	
	
	#region 服务器回调
	
	private void OnHomeAreaRoomUpdate( params object[] value)
	{
		HomeModel.HomeAreaData temp = value [0] as HomeModel.HomeAreaData;
		// Until the first InstView, info is null and updates are ignored. After that, only an area
		// with the same id triggers a rebuild.
		if (info == null) {
			return;
		}
		if (temp.id == info.id) {
			InstView (temp,areaRoom);
		}
	}
	#endregion
}
/// <summary>
/// 单个房间Com
/// </summary>
public class HomeAreaFangJianCom : MonoBehaviour
{
	public UILabel nameLabel;	
	private HomeModel.HomeAreaRoom Info;
	private UISprite NameSprite;		
	public UILabel nameLabel1;
	public UILabel downGradeLabel;
	public UILabel playerSumLabel;
	public UILabel astrictLabel;
	public UILabel projectionLabel;
	public UILabel playerAllSum;
	// Use this for initialization
	void Start() {
		NameSprite=this.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	public void InstView(HomeModel.HomeAreaRoom data)
	{
		Info = data;
		nameLabel.text = Info.name;
		nameLabel1.text = Info.name;
		nameLabel.color = Info.nameColor;
		// InstView can run right after Instantiate, before Start, so the sprite is fetched here on
		// demand.
		if (NameSprite == null ) {
			NameSprite = this.GetComponent<UISprite>();
		}
			
		NameSprite.spriteName = Info.spriteName;
		playerSumLabel.text = Info.playerSum;
		downGradeLabel.text = Info.moneyStr;
		astrictLabel.text=Info.downGrade;
		projectionLabel.text=Info.downGrade;
		// Only match rooms fill the participant count; for common rooms that label keeps the
		// template's text.
		if (Info.type == HomeModel.AreaType.match) {
			playerAllSum.text=data.playerAllSum;
		}
	}
	
	/// <summary>
	/// Common rooms send a join request with the area id and room id; every other type goes to the
	/// match-room flow.
	/// </summary>
	void OnClick()
	{
		if (Info.type == HomeModel.AreaType.common) {
				Message.SeverSend.AskJoin (Info.rootID, Info.id);
		} else {
				MatchVeiew.IntoMatchRoom (Info.rootID, Info.id);
		}
	}
}
