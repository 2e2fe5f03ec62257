// Stand-in for the game's ad service (banner and rewarded ads). There is no ad network here, so a
// rewarded ad never loads and no reward is ever granted; the banner calls only say what they would do.
using System;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();
    /// <summary>Raised when a rewarded ad fails; Car.Update shows its bad-network panel and clears it.</summary>
    public static bool adfail;

    public void ShowFacebookBanner() => Console.WriteLine("banner shown");
    public void HideFacebookBanner() => Console.WriteLine("banner hidden");

    public void ShowFacebookInterstitialforreward()
    {
        adfail = true;
        FreeCoins.show = true;
    }
}
