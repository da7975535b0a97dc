/*
 * Runs the change-password panel. SureClick checks that both inputs are filled and equal, keeps
 * the value and asks for confirmation. On yes, OnSurePass sends the value's MD5 hash, clears both
 * inputs and hides the panel.
 */
using UnityEngine;

public class SetAssView : MonoBehaviour
{
    private UIInput passOne;
    private UIInput passTwo;
    private GameObject Sure;
    private GameObject Quit;
    private string passContent;
    // Use this for initialization
    void Start()
    {
        passOne = transform.FindChild("new_password").gameObject.GetComponent<UIInput>();
        passTwo = transform.FindChild("confirm_new_password").gameObject.GetComponent<UIInput>();
        Sure = transform.FindChild("sure").gameObject;
        Quit = transform.FindChild("Quit").gameObject;

        UIEventListener.Get(Sure).onClick = this.SureClick;
        UIEventListener.Get(Quit).onClick = this.QuitClick;
        passContent = string.Empty;
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    private void QuitClick(GameObject go)
    {
        passOne.value = string.Empty;
        passTwo.value = string.Empty;
        gameObject.SetActive(false);

    }
    private void SureClick(GameObject go)
    {
        // Checks run in order and stop at the first failure: empty first field, empty second
        // field, then mismatch. Each failure shows a box and sends nothing.
        if (passOne.value.Length == 0)
        {
            TipsModel.Inst.BoxAdd("请输入\n新密码");
            return;
        }
        if (passTwo.value.Length == 0)
        {
            TipsModel.Inst.BoxAdd("请输入\n确认新密码");
            return;
        }
        if (passOne.value != passTwo.value)
        { 
            TipsModel.Inst.BoxAdd("两次密码不一致\n请重新输入");
            return;
        }

        // The value is kept here because the send happens later, in the confirmation callback.
        passContent = passOne.value;
        TipsModel.Inst.ButtonBoxAdd("是否确认修改密码", "是", "否", this.OnSurePass, this.OnNotSurePass, true);
    }
    private void OnSurePass()
    {
        // Only the new password is sent, hashed by MD5Mod; the first two arguments are empty
        // strings.
        Message.SeverSend.Send_CP_CHG_PWD(string.Empty,string.Empty,MD5Mod.ChangeToMD5(passContent));
        QuitClick(null);
    }
    /// <summary>
    /// Choosing no leaves the panel open with its inputs unchanged.
    /// </summary>
    private void OnNotSurePass()
    {
    }

}
