/*
 * Turns a short string into one of two badge labels under a prop item. SetDiscount shows the
 * "Discount" child and SetNow shows the "now" child, and each hides the other. Each writes a
 * shortened copy of the string into that child's "Label". Both expect these child paths to exist
 * under the given object.
 */
using UnityEngine;

public class MallPropCom : MonoBehaviour {
    static public void SetDiscount(GameObject go, string str)
    {
        Debug.Log(go.name+"aaa"+str);
        
        GameObject Dis=go.transform.FindChild("Discount").gameObject;
        UILabel Dis_label = Dis.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
        
        GameObject Now=go.transform.FindChild("now").gameObject;
        UILabel Now_label = Now.transform.FindChild("Label").gameObject.GetComponent<UILabel>();

        Dis.SetActive(false);
        Now.SetActive(false);
        Dis.SetActive(true);
        Now.SetActive(false);
        // There are three cases. A 2-character string gets a space between its characters ("ab" →
        // "a b"). A string of 4 or more characters keeps only its first 3 ("abcd" → "abc").
        // Lengths 0, 1 and 3 pass through unchanged.
        string dis = string.Empty;
        if (str.Length == 2)
        {
            for (int i = 0; i < 2; i++)
            {
                if (i == 1)
                {
                    dis = dis + " ";
                }
                dis = dis + str[i];
            }
        }
        else if (str.Length > 3)
        {
            for (int i = 0; i < 3; i++)
            {
                dis = dis + str[i];
            }
        }
        else
        {
            dis = str;
        }
        Dis_label.text = dis;
       
    }
    static public void SetNow(GameObject go, string str)
    {


        GameObject Dis=go.transform.FindChild("Discount").gameObject;
        UILabel Dis_label = Dis.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
        
        GameObject Now=go.transform.FindChild("now").gameObject;
        UILabel Now_label = Now.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
        
        Dis.SetActive(false);
        Now.SetActive(false);
        Dis.SetActive(false);
        Now.SetActive(true);
        // Strings longer than 4 characters are cut to their first 4 ("abcdef" → "abcd"); shorter
        // ones are shown as they are.
        string now=string.Empty;
        if (str.Length > 4)
        {
            for (int i = 0; i < 4; i++)
            {
                now = now + str[i];
            }
        }
        else
        {
            now = str;
        }
        Now_label.text = now;
    }
}
