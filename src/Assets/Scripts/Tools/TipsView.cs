/*
 * Shows three kinds of message on one UI object: floating text tips that stack upward, a plain box
 * that closes when clicked, and a box with confirm and cancel buttons that run stored callbacks.
 * OpenTipsView finds or builds that object. Floating tips are removed through the TipsDelete
 * event, and the whole view is destroyed once TipsModel's tip count reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class TipsView : MonoBehaviour {

    /// <summary>
    /// A hidden template that Add clones for each floating tip.
    /// </summary>
    public UILabel Label;
    public GameObject BoxObject1;
    public GameObject BoxObject2;
    public UILabel Content;
    public UILabel[] Content2;

    public GameObject buttonBoxObject1;
    public GameObject buttonBoxObject2;
    public UILabel ButtonBoxContent;
    public UILabel[] ButtonBoxContent2;
    public GameObject[] SureButton;
    public GameObject[] ReturnButton;

    public TipsModel.TipEventButton TipEvent;
    public TipsModel.TipEventButton EndEvent;
    /// <summary>
    /// When true, either button hides all boxes after running its callback.
    /// </summary>
    public bool CloseByCilck = true;
    /// <summary>
    /// Live floating tips, oldest first.
    /// </summary>
    List<UILabel> content = new List<UILabel>();
	void Start () 
    {
        EventGame.Inst.AddEvent(EventName.TipsDelete, OnTipsDelete);
	}
	
	void Update () 
    {
	
	}

    public void SureButtonClick(GameObject go)
    {
        // The callback runs before off(), so a box the callback opens is hidden again when
        // CloseByCilck is true.
        TipEvent();
        if (CloseByCilck == true)
            off();
    }

    public void ReturnButtonClick(GameObject go)
    {
        EndEvent();
        if (CloseByCilck == true)
            off();
    }

    public void Add(string str)
    {
        // The template is shown before cloning so the clone starts active. It is hidden again at
        // the end.
        Label.gameObject.SetActive(true);
        for (int i = 0; i < content.Count; i++)
        {
            // Tips whose TipsLabel has isStart set are not moved.
            if (content[i].gameObject.GetComponent<TipsLabel>().isStart == true)
                continue;
            // Older tips sit higher by one slot of height plus 20 each. With two tips of height
            // 30, index 0 moves to template y + 100 and index 1 to y + 50, and the new tip takes
            // y.
            float y = Label.gameObject.transform.localPosition.y + ((content[i].height + 20) * (content.Count - i));
            iTween.MoveTo(content[i].gameObject, iTween.Hash("y", y, "time", 0.5f, "islocal", true));
        }
        GameObject childObj = Instantiate(Label.gameObject) as GameObject;
        // Clears the clone's anchors so the position set below is not overridden.
        childObj.GetComponent<UILabel>().SetAnchor(null, 0, 0, 0, 0);
        childObj.transform.parent = Label.gameObject.transform.parent.gameObject.transform;
        childObj.transform.localScale = new Vector3(1, 1, 1);
        childObj.transform.localPosition = Label.gameObject.transform.localPosition;
        childObj.GetComponent<UILabel>().text = str;
        childObj.AddComponent<TipsLabel>();
        childObj.GetComponent<TipsLabel>().time = 3;
        content.Add(childObj.GetComponent<UILabel>());
        Label.gameObject.SetActive(false);

    }

    public void BoxAdd(string str)
    {
        // Hides any open box first, so only one box shows at a time.
        off();
        // Splits at the first newline only. "A\nB\nC" gives "A" and "B\nC", and text without a
        // newline uses the one-label box.
        string[] temp = str.Split(new char[] { '\n' }, 2);
        if (temp.Length == 1)
        {
            BoxObject1.SetActive(true);
            // A click anywhere on the box closes it.
            UIEventListener.Get(BoxObject1).onClick = ButtonClick;
            Content.text = str;
        }
        else if (temp.Length == 2)
        {
            BoxObject2.SetActive(true);
            UIEventListener.Get(BoxObject2).onClick = ButtonClick;
            Content2[0].text = temp[0];
            Content2[1].text = temp[1];
        }
        else
        {
            BoxObject2.SetActive(true);
            UIEventListener.Get(BoxObject2).onClick = ButtonClick;
            Content2[0].text = temp[0];
            Content2[1].text = temp[1];
        }
    }

    public void ButtonBoxAdd(string str, string name1, string name2, TipsModel.TipEventButton tipevent, 
        TipsModel.TipEventButton endEvent, bool CloseByCilek)
    {
        // Mirrors BoxAdd's split. Index 0 of SureButton and ReturnButton serves the one-line
        // layout and index 1 the two-line layout.
        off();
        string[] temp = str.Split(new char[] { '\n' }, 2);
        if (temp.Length == 1)
        {
            UIEventListener.Get(SureButton[0]).onClick = SureButtonClick;
            UIEventListener.Get(ReturnButton[0]).onClick = ReturnButtonClick;
            CloseByCilck = CloseByCilek;
            buttonBoxObject1.SetActive(true);
            ButtonBoxContent.text = str;
            SureButton[0].GetComponentInChildren<UILabel>().text = name1;
            ReturnButton[0].GetComponentInChildren<UILabel>().text = name2;
            TipEvent = tipevent;
            EndEvent = endEvent;
        }
        if (temp.Length == 2)
        {
            UIEventListener.Get(SureButton[1]).onClick = SureButtonClick;
            UIEventListener.Get(ReturnButton[1]).onClick = ReturnButtonClick;
            CloseByCilck = CloseByCilek;
            buttonBoxObject2.SetActive(true);
            ButtonBoxContent2[0].text = temp[0];
            ButtonBoxContent2[1].text = temp[1];
            SureButton[1].GetComponentInChildren<UILabel>().text = name1;
            ReturnButton[1].GetComponentInChildren<UILabel>().text = name2;
            TipEvent = tipevent;
            EndEvent = endEvent;
        }
    }

    public static GameObject OpenTipsView()
    {
        GameObject cc;
        GameObject cameraObj = GameObject.Find("Camera");
        GameObject rootObj = GameObject.Find("RootofALLUI");
        cc = GameObject.Find("TipsView");
        // Reuses an existing object named TipsView. A new one is built only when none exists and
        // an object named Camera is found.
        if (cc != null)
            return cc;
        if (cameraObj == null)
            return null;
        // Loads the TipsView prefab from "UI/" and parents it to the camera at zero position and
        // unit scale.
        GameObject res = STTTools.NewResObj("UI/", "TipsView");
        res.name = "TipsView";
        res.transform.parent = cameraObj.transform;
        res.transform.localScale = Vector3.one;
        res.transform.localPosition = Vector3.zero;
        return res;
    }


    private void ButtonClick(GameObject go)
    {
       off();
    }

    private void OnTipsDelete(params object[] obj)
    {
        // obj[0] must be a UILabel from this view's content list.
        UILabel label = obj[0] as UILabel;
        Destroy(label.gameObject);
        content.Remove(label);
        TipsModel.Inst.StrSum--;
        // The last tip's removal destroys the whole view object.
        if(TipsModel.Inst.StrSum == 0)
            Destroy(OpenTipsView());
    }


    private void off()
    {
        // Hides the boxes only when all four references are set. Otherwise nothing is hidden.
        if ((buttonBoxObject1 != null) && (buttonBoxObject2 != null) && (BoxObject1 != null) && (BoxObject2 != null))
        {
            buttonBoxObject1.SetActive(false);
            buttonBoxObject2.SetActive(false);
            BoxObject1.SetActive(false);
            BoxObject2.SetActive(false);
        }
    }
}
