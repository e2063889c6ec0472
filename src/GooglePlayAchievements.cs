using UnityEngine;

/// <summary>
/// The player's progress towards the Google Play Games achievements (level reached, tournament
/// placement, matches played, skins bought). The player is not signed in to Google Play Games in
/// this build, so each update is logged and not reported.
/// </summary>
public static class GooglePlayAchievements
{
    public static void UpdateReachLevelX(int level)
    {
        Report("ReachLevelX", level);
    }

    public static void UpdateTournamentPlacement(int placement)
    {
        Report("TournamentPlacement", placement);
    }

    public static void UpdatePlayXMatches(int matches)
    {
        Report("PlayXMatches", matches);
    }

    public static void UpdateNumberOfSkinsBought(int skins)
    {
        Report("NumberOfSkinsBought", skins);
    }

    private static void Report(string achievement, int value)
    {
        Debug.Log("Achievement progress " + achievement + ": " + value);
    }
}
