/*
 * Builds a help page from TopModel.Inst's help title and pieces. Text pieces become copies of a
 * label template, and image pieces become copies of a texture template whose image is downloaded
 * by the piece's content. Items are laid out downward from the templates' position, and
 * consecutive images sit side by side.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class TopHelpCom : MonoBehaviour {
    GameObject text;
    UILabel name;
    GameObject Quit;
    GameObject texture;

    List<GameObject> contentList = new List<GameObject>();
    /// <summary>
    /// The gap in pixels between neighbouring items, both vertically and horizontally.
    /// </summary>
    public int dir = 20;
	void Start () {
        // The child paths Panel/content, Panel/Name, Panel/texture and Quit must exist, or Start
        // throws.
        text = this.transform.FindChild("Panel").gameObject.transform.FindChild("content").gameObject;
        name = this.transform.FindChild("Panel").gameObject.transform.FindChild("Name").gameObject.GetComponent<UILabel>();
        Quit = this.transform.FindChild("Quit").gameObject;
        texture = this.transform.FindChild("Panel").gameObject.transform.FindChild("texture").gameObject;
        UIEventListener.Get(Quit).onClick = OnQuitClick;
        InstView();
	}
	
	void Update () {
	
	}

    void OnQuitClick(GameObject go)
    {
        // Quit moves the object far off to x 10000 instead of destroying it, so it stays alive.
        this.gameObject.transform.localPosition = new Vector3(10000, 0, 0);

    }

    void InstView()
    {
        // Destroys clones from an earlier build before rebuilding.
        for (int i = 0; i < contentList.Count; i++)
        {
            DestroyImmediate(contentList[i]);
        }
        contentList.Clear();
        for (int i = 0; i < TopModel.Inst.TopHelpData.Count; i++)
        {
            GameObject res=null;
            if (TopModel.Inst.TopHelpData[i].type == TopModel.TopHelp.TopHelpType.TRXTURE)
            {
                res = Instantiate(texture) as GameObject;
                res.transform.parent = texture.transform.parent.gameObject.transform;
                res.transform.localScale = Vector3.one;
                //上一个是图片时，取它的Width加上偏离值，排在它右边
                if (i != 0 && (contentList[i - 1].GetComponent<UITexture>() != null))
                {
                    // An image after an image goes to the right, at previous x plus previous width
                    // plus dir, on the same row.
                    float width = contentList[i - 1].GetComponent<UITexture>().width;
                    float newx = i == 0 ? 0:width + contentList[i - 1].transform.localPosition.x + dir;

                    res.transform.localPosition = i == 0 ? texture.transform.localPosition : new Vector3(newx,contentList[i - 1].transform.localPosition.y, texture.transform.localPosition.z);
                    

                }
                else//返回上一个GameObject的height加上偏离值，（图片的x不会变）
                {
                    float height = 0;
                    if (i != 0)
                    {
                        if (contentList[i - 1].GetComponent<UILabel>() != null)
                        {
                            height = contentList[i - 1].GetComponent<UILabel>().height;
                        }
                        else
                        {
                            height = contentList[i - 1].GetComponent<UITexture>().height;
                        }
                    }
                    // Otherwise the item goes below the previous one. For example, a previous item
                    // at y -100 with height 60 and dir 20 places this one at y -180.
                    float newy = i == 0 ? 0 : -height + contentList[i - 1].transform.localPosition.y - dir;
                    res.transform.localPosition = i == 0 ? texture.transform.localPosition : new Vector3(texture.transform.localPosition.x, newy, texture.transform.localPosition.z);
                }
                // Starts loading the image named by the piece's content onto the clone.
                HK_U3D_DownLoadMannger.DownloadRes(Behavior_Download.ADDAVATAR_TEXTURE, res, TopModel.Inst.TopHelpData[i].content);
            }
            if (TopModel.Inst.TopHelpData[i].type == TopModel.TopHelp.TopHelpType.TEXT)
            {
                res = Instantiate(text) as GameObject;
                res.transform.parent = text.transform.parent.gameObject.transform;
                res.transform.localScale = Vector3.one;
                //返回上一个GameObject的height加上偏离值，（文字的x不会变）
                float height = 0;
                if (i != 0)
                {
                    if (contentList[i - 1].GetComponent<UILabel>() != null)
                    {
                        height = contentList[i - 1].GetComponent<UILabel>().height;
                    }
                    else
                    {
                        height = contentList[i - 1].GetComponent<UITexture>().height;
                    }
                }
                float newy = i == 0 ? 0 : -height +   contentList[i - 1].transform.localPosition.y - dir;
                res.transform.localPosition = i == 0 ? text.transform.localPosition : new Vector3(text.transform.localPosition.x, newy, text.transform.localPosition.z);
                res.GetComponent<UILabel>().text = TopModel.Inst.TopHelpData[i].content;
            }
            contentList.Add(res);
        }
        // The title gets a leading newline.
        name.text = "\n" + TopModel.Inst.TopHelpTitle;
        // The templates are hidden only after cloning, so every clone was copied from an active
        // object and stays visible.
        text.SetActive(false);
        texture.SetActive(false);
    }
   

}
