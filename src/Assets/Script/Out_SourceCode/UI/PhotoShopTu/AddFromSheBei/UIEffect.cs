/*
 * Plays iTween-driven open, close and action animations on a UI object: a pop-up scale, a slide
 * between world positions, or a per-row card spread of objects. InitUIPage puts the object or rows
 * into their starting state. The OnUIstart, OnUIEnd and OnUIDoSomeThing message handlers then pick
 * a tween by m_Type and ActionWay. Each tween's hashtable gets callback entries built from
 * ItweenHashBase and MessageName. iTween then calls OnEffectStart, OnEffectUpdate or OnEffectOver,
 * which rebroadcast a configured message name down this object's hierarchy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UIEffect : MonoBehaviour
{


    public const string StartEventName = "_Start";
    public const string EndEventName = "_End";
    public const string ActionEventName = "_Action";

    /// <summary>
    /// iTween callback keys: iTween calls the method named under onstart, onupdate or oncomplete on
    /// the tweened object and passes the matching params value as its argument.
    /// </summary>
    public const string ItweenHash_callFuntion_start = "onstart";
    public const string ItweenHash_callFuntion_Update = "onupdate";
    public const string ItweenHash_callFuntion_Over = "oncomplete";
    /// <summary>
    /// These values go under the keys above; they are the names of this class's three callback
    /// methods.
    /// </summary>
    public const string ItweenHash_CallFuntionName_start = "OnEffectStart";
    public const string ItweenHash_CallFuntionName_Update = "OnEffectUpdate";
    public const string ItweenHash_CallFuntionName_Over = "OnEffectOver";
    public const string ItweenHash_callFuntion_StartParams = "onstartparams";
    public const string ItweenHash_callFuntion_UpdateParams = "onupdateparams";
    public const string ItweenHash_callFuntion_OverParams = "oncompleteparams";

    /// <summary>
    /// These strings equal the handler method names below, so a SendMessage or BroadcastMessage
    /// with them reaches OnUIstart, OnUIEnd or OnUIDoSomeThing.
    /// </summary>
    public const string UIOpenName = "OnUIstart";
    public const string UIEndName = "OnUIEnd";
    public const string UIDoThingName = "OnUIDoSomeThing";


    /// <summary>
    /// When true, Start runs InitUIPage automatically; otherwise it must be called before the first
    /// effect plays.
    /// </summary>
    public  bool IfOnInit = false;
    public EffectType m_Type;                                               //特效类型
    public  Vector3 CreatBase=Vector3.zero;                                 //出生点
    public  Vector3 EndBase=Vector3.zero;                                   //目标跳转点

    /// <summary>
    /// Resting scale or position: where the start effect ends, where the end effect begins, and
    /// both ends of the action effect.
    /// </summary>
    public  Vector3 SlefBase = Vector3.zero;                                //选择移动 与 缩放时的默认位置或大小
    public  iTween.EaseType WayOnStart;                                     //出生时的方式
    public  iTween.EaseType WayOnEnd;                                       //结束时的方式
    public  float StartEffectTime = 1.0f;                                  //出生时间
    public  float EndUpEffectTime = 1.0f;                                  //结束时间
    public  bool HaveStartEffect;
    public  bool HaveEndEffect;
    public  bool HaveActionEffect;

    private UIStretch mStretchCom;
    private bool IfNeedBackCom = false;

    /// <summary>
    /// MakeItweenCallFuntionHash reads each entry this way: x is cast to ActionWay, y to CallFWay,
    /// and z is an index into MessageName. The int casts truncate fractions, so 1.7 reads as 1.
    /// </summary>
    public Vector3[] ItweenHashBase;                                         //itween移动参数的hashtable 
    public string[] MessageName; 

    //棋盘mode用
    List<List<GameObject>> LineList = new List<List<GameObject>>();
    List<List<Vector3>> LineStartV3 = new List<List<Vector3>>();
    /// <summary>
    /// Per row, the stacked point each item is pushed to during init and moves back to on the end
    /// effect.
    /// </summary>
    List<List<Vector3>> LineEndV3 = new List<List<Vector3>>();
    List<List<Vector3>> LineStartPos = new List<List<Vector3>>();   //开始时默认的位置
    /// <summary>
    /// Per row, the original local positions captured by InitUIPage; start and action effects move
    /// the items back here.
    /// </summary>
    List<List<Vector3>> LineSelfPos = new List<List<Vector3>>();    //自身位置

    //按流程执行
    void Start()
    {
        // Because this runs in Start, poker rows must already be passed to AddLineLists before the
        // first frame when IfOnInit is set.
        if (IfOnInit)
            InitUIPage();
    }


    void OnUIstart()
    {
        ChooseItweenFunction(ActionWay.start);
    }

    void OnUIEnd()
    {
        ChooseItweenFunction(ActionWay.end);
    }

    void OnUIDoSomeThing()
    {
        ChooseItweenFunction(ActionWay.action);
    }

    //初始化各种类型UI特效
    public void InitUIPage() {
        switch (m_Type) { 
            case EffectType.PopUP:                                           //弹出来
                // UIStretch is disabled so it does not overwrite the scale while iTween animates
                // it; the component is kept in mStretchCom.
                UIStretch mstrech = this.GetComponent<UIStretch>();
                if(mstrech!=null){
                    mStretchCom=mstrech;
                    IfNeedBackCom = true;
                    mstrech.enabled = false;
                    // The resting scale follows screen height relative to 640, floored at 0.5. A
                    // height of 960 gives 1.5; 240 gives 0.375, which is raised to 0.5. Without a
                    // UIStretch, SlefBase keeps its inspector value.
                    float NumSize = Screen.height / 640f;
                    if (NumSize < 0.5f)
                        NumSize = 0.5f;

                    SlefBase = new Vector3(NumSize, NumSize, NumSize);
                }

                // The pop-up starts at CreatBase scale and grows to SlefBase when the start effect
                // plays.
                this.transform.localScale=CreatBase;
            break;
                
                    
            case EffectType.slipping:
                 // Sets world position, matching the world-space MoveTo used by the slide effect.
                 this.transform.position = CreatBase;
            break;

            case EffectType.poker:
            
                // Requires AddLineLists first; with no rows nothing happens, and an empty row
                // throws at index 0. Rows are appended to the position lists, so their indexes
                // line up with LineList only after a single call.
                int x = LineList.Count;
                for(int i=0;i<x;i++)
                {
                    List<GameObject> _GList = LineList[i];
                    List<Vector3> _leftVList = new List<Vector3>();
                    List<Vector3> _StartVList = new List<Vector3>();

                    // Every item in a row is stacked at the row's first item shifted 200 local
                    // units left. For example, a first item at x=50 stacks the row at x=-150.
                    Vector3 CreatV = new Vector3(_GList[0].transform.localPosition.x-200,
                        _GList[0].transform.localPosition.y,
                       _GList[0].transform.localPosition.z);
                    for (int j = 0; j < _GList.Count; j++)
                    {
                        _leftVList.Add(_GList[j].transform.localPosition);
                        _StartVList.Add(CreatV);
                        _GList[j].transform.localPosition = CreatV;
                    }

                    // The same list instance is stored for both, and it is the target the end
                    // effect moves items back to.
                    LineEndV3.Add(_StartVList);
                    LineStartPos.Add(_StartVList);
                    LineSelfPos.Add(_leftVList);
                }
            break;
        }
    }

    /// <summary>
    /// Types not listed here play no effect.
    /// </summary>
    void ChooseItweenFunction(ActionWay Way)
    {
        switch (m_Type)
        {
            case  EffectType.PopUP:
                PlayUiEffect_ItweenScaleTo(Way);
            break;

            case EffectType.slipping:
                PlayUiEffect_ItweenMoveTo(Way);
            break;

            case EffectType.poker:
                PlayUiEffect_Pocker(Way);
                break;
        }
    }

    public void PlayUiEffect_Pocker(ActionWay Way)
    {
        int x = LineList.Count;
        // Time and ease are chosen once by ActionWay and shared by every row.
        float EffectTime = getEffectTime(Way);


        for (int i = 0; i < x; i++)
        {
            List<GameObject> _GList = LineList[i];
            List<Vector3> _Vlist = new List<Vector3>();
            iTween.EaseType itweentype=getItweenType(Way);

            // Start and action both spread items to their saved positions; end collapses them to
            // the stacked point.
            if (Way == ActionWay.start)
                _Vlist = LineSelfPos[i];
            else if (Way == ActionWay.end)
                _Vlist = LineEndV3[i];
            else
                _Vlist = LineSelfPos[i];

            for (int j = 0; j < _GList.Count; j++)
            {
                Hashtable t = new Hashtable();
                t.Add("position", _Vlist[j]);
                t.Add("Time", EffectTime);
                t.Add("easetype", itweentype);
                // islocal makes iTween animate localPosition, matching the local positions saved
                // at init.
                t.Add("islocal", true);
                // Each item gets its own tween and hashtable, so any configured callback fires
                // once per item.
                t=MakeItweenCallFuntionHash(t, Way);
                iTween.MoveTo(_GList[j], t);
            }
        }
    }


    //执行自身位移
    public void PlayUiEffect_ItweenMoveTo(ActionWay Way)
    {
        Hashtable t = new Hashtable();
        // Snaps to the effect's first point before tweening. Start goes from CreatBase to
        // SlefBase, end from SlefBase to EndBase, and action from SlefBase to SlefBase.
        this.transform.position =getInitV3(Way);
        Vector3 endVp=getEndUpV3(Way);
        iTween.EaseType itweentype=getItweenType(Way);
        float EffectTime=getEffectTime(Way);
        t.Add("position", endVp);
        t.Add("Time", EffectTime);
        t.Add("easetype", itweentype);
        t = MakeItweenCallFuntionHash(t, Way);

        iTween.MoveTo(this.gameObject, t);
    }

    //执行自身变大
    public void PlayUiEffect_ItweenScaleTo(ActionWay Way)
    {
        Hashtable t = new Hashtable();
        // Disabled here as well, since this effect can play without InitUIPage having run.
        UIStretch mstrech = this.GetComponent<UIStretch>();
        if (mstrech != null)
        {
            mStretchCom = mstrech;
            IfNeedBackCom = true;
            mstrech.enabled = false;
        }

        // Scale follows the same point pairs as the slide: CreatBase to SlefBase on start,
        // SlefBase to EndBase on end.
        this.transform.localScale = getInitV3(Way);
        Vector3 _tempV=getEndUpV3(Way);
        iTween.EaseType itweentype=getItweenType(Way);
        float EffectTime = getEffectTime(Way);
        t.Add("scale", _tempV);
        t.Add("Time", EffectTime);
        t.Add("easetype", itweentype);
        t = MakeItweenCallFuntionHash(t, Way);
        iTween.ScaleTo(this.gameObject, t);
    }



    //结束回调
    //itween回调事件
    void OnEffectOver(object Params)
    {
        // The argument is the MessageName entry stored as the params value; a null or empty name
        // broadcasts nothing. BroadcastMessage reaches this object and its children and, by
        // default, logs an error if none of them has a receiver.
        string FuntionName = (string)Params;    //使用的为字符串回调
        if (FuntionName != null && FuntionName != string.Empty)
        {
            BroadcastMessage(FuntionName);      //这边为广播出去
        }
    }

    void OnEffectStart(object Params)
    {
        string FuntionName = (string)Params;    //使用的为字符串回调
        if (FuntionName != null && FuntionName != string.Empty)
        {
            BroadcastMessage(FuntionName);      //这边为广播出去
        }
    }

    //更新时触发
    void OnEffectUpdate(object Params)
    {
        string FuntionName = (string)Params;    //使用的为字符串回调
        if (FuntionName != null && FuntionName != string.Empty)
        {
            BroadcastMessage(FuntionName);      //这边为广播出去
        }
    }




    //回调
    Hashtable MakeItweenCallFuntionHash(Hashtable Pram,ActionWay Way)
    {
        // Without ItweenHashBase, the hashtable reaches iTween with no callbacks.
        if (ItweenHashBase == null)
            return Pram;

        int x = ItweenHashBase.Length;
        for (int i = 0; i < x; i++)
        {
            int wayNum = (int)ItweenHashBase[i].x;
            ActionWay m_Way = (ActionWay)wayNum;
            // Only entries for the playing ActionWay apply; several may match, each setting one
            // callback kind.
            if (m_Way == Way)
            {

                int action = (int)ItweenHashBase[i].y;
                CallFWay way = (CallFWay)action;

                int FuntionNameKey = (int)ItweenHashBase[i].z;
                // An index past the end of MessageName skips the entry, e.g. z=3 with two names.
                if (FuntionNameKey >= MessageName.Length)
                    continue;

                string FuntioniName = MessageName[FuntionNameKey];
                switch (way)
                {
                    case CallFWay.begine:
                        // Indexer assignment overwrites, so a later entry for the same ActionWay
                        // and callback kind replaces an earlier one.
                        Pram[ItweenHash_callFuntion_start] = ItweenHash_CallFuntionName_start;
                        Pram[ItweenHash_callFuntion_StartParams] = FuntioniName;
                        break;

                    case CallFWay.end:
                        Pram[ItweenHash_callFuntion_Over] = ItweenHash_CallFuntionName_Over;
                        Pram[ItweenHash_callFuntion_OverParams] = FuntioniName;
                        break;

                    case CallFWay.upDate:
                        Pram[ItweenHash_callFuntion_Update] = ItweenHash_CallFuntionName_Update;
                        Pram[ItweenHash_callFuntion_UpdateParams] = FuntioniName;
                        break;
                }

            }

        }

        return Pram;
    }


    /// <summary>
    /// 效果交换相关组
    /// </summary>
    float getEffectTime(ActionWay ActionWay)
    {
        // The action effect reuses the start settings; getItweenType follows the same rule.
        if (ActionWay == global::ActionWay.start)
            return StartEffectTime;
        if (ActionWay == global::ActionWay.end)
            return EndUpEffectTime;

        return StartEffectTime;
    }


    iTween.EaseType getItweenType(ActionWay ActionWay)
    {
        if (ActionWay == global::ActionWay.start)
        {
            return WayOnStart;
        }

        if (ActionWay == global::ActionWay.end)
        {
            return WayOnEnd;
        }

        return WayOnStart;
    }

    Vector3 getInitV3(ActionWay ActionWay)
    {
        if (ActionWay == global::ActionWay.start)
        {
            return CreatBase;
        }

        if (ActionWay == global::ActionWay.end)
        {
            return SlefBase;
        }

        return SlefBase;
    }

    Vector3 getEndUpV3(ActionWay ActionWay)
    {
        if (ActionWay == global::ActionWay.start)
        {
            return SlefBase;
        }

        if (ActionWay == global::ActionWay.end)
        {
            return EndBase;
        }

        return SlefBase;
    }

    public void AddLineLists(List<List<GameObject>> Line)
    {
        // Stores the caller's list reference, so the caller's later changes to it show here. Must
        // be called before InitUIPage for the poker type.
        LineList=Line;
    }

}
