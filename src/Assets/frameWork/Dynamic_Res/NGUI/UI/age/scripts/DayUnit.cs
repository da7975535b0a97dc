/*
 * Drives one day cell of a daily reward panel. SetInfo fills the day label, the amount and the
 * icon sprite. ChangeStateTo maps a DailyAwardsState to the BlackBG overlay and the DayAnime on
 * Anime. Chicked shows the overlay and jumps to the last frame, and ChickIn shows the overlay and
 * plays the frames from 0. UnChick hides the overlay and leaves the animation as it is.
 */
using UnityEngine;

public class DayUnit : MonoBehaviour {
    public GameObject Anime;

    public UILabel DayName;

    public UILabel DayNumber;

    public GameObject BlackBG;

    public GameObject Icon;

    public void ChangeStateTo(DailyAwardsState State)
    {
       switch(State)
       {
       case DailyAwardsState.Chicked:
           Chicked();
           break;
       case DailyAwardsState.ChickIn:
           ChickIn();
           break;
        case DailyAwardsState.UnChick:
           UnChick();
           break;
       }
    }

    public void SetInfo(int Day, GoldeType Type, int Number)
    {
        // Reads "第 N 天", meaning day N.
        DayName.text = "第 " + Day + " 天";
        DayNumber.text = "" + Number;

        UISprite sprite = Icon.GetComponent<UISprite>();

        switch (Type)
        {
            case GoldeType.Gem:
                sprite.spriteName = "Mall_Diamonds_3";
                break;
            case GoldeType.Golde:
                sprite.spriteName = "Common_Coins_1";
                break;
            // Rmb shares the coin sprite used for Golde.
            case GoldeType.Rmb:
                sprite.spriteName = "Common_Coins_1";
                break;
        }
            
    }

    private void Chicked()
    {
        DayAnime anime = Anime.GetComponent<DayAnime>();
        STTTools.SetIsVisible(BlackBG, true);
        anime.ShowEffect(false);
    }

    private void ChickIn()
    {
        DayAnime anime = Anime.GetComponent<DayAnime>();
        STTTools.SetIsVisible(BlackBG, true);
        anime.ShowEffect(true);
    }

    private void UnChick()
    {
        DayAnime anime = Anime.GetComponent<DayAnime>();
        STTTools.SetIsVisible(BlackBG, false);
    }
}
