/*
 * A lazily created singleton that passes tip requests to the TipsView returned by
 * TipsView.OpenTipsView: plain tips, message boxes and two-button boxes.
 */
using UnityEngine;

public class TipsModel
{

    private static TipsModel inst;
    public int StrSum;

    public TipsModel()
    {

        
    }
    public static TipsModel Inst
    {
        
        get
        {
            if (inst == null)
            {
                inst = new TipsModel();
            }
            return inst;
        }
    }


    /// <summary>
    /// Callback type for the two buttons of ButtonBoxAdd. liftevent and hightevent are passed to
    /// TipsView in the same order as the two button names.
    /// </summary>
    public delegate void TipEventButton();

    public void TipAdd(string str)
    {
        GameObject TipObj=TipsView.OpenTipsView();
        TipObj.GetComponent<TipsView>().Add(str);
        // Counts TipAdd calls only; nothing here ever lowers it.
        StrSum++;
    }
    public void BoxAdd(string str)
    {
        GameObject TipObj = TipsView.OpenTipsView();
        TipObj.GetComponent<TipsView>().BoxAdd(str);

    }
    public void ButtonBoxAdd(string str, string buttonName1, string buttonName2, TipEventButton liftevent, TipEventButton hightevent, bool IfClikeColse)
    {
        // Any exception while opening or filling the box is swallowed, so on failure no box
        // appears and neither callback runs.
        try
        {

            GameObject TipObj = TipsView.OpenTipsView();
            TipObj.GetComponent<TipsView>().ButtonBoxAdd(str, buttonName1, buttonName2, liftevent, hightevent, IfClikeColse);
        }
        catch
        {
            ;
        }
    }
}
