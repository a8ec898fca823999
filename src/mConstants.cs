using UnityEngine;

//Game wide constants and helpers
public class mConstants
{
    public enum SCORE_EVENT
    {
        SAVED,
        BAD_ANGLE
    };

    public const float _STANDSTILLE_TURN_TIMEOUT = 0.5f;
    public const int _MAX_TEAMS_ABOVE_ME_FOR_LOCK = 4;
    public const int _NEW_TEAM_RATING = 75;
    //Shots from further out than this are read by the goalie and saved
    public const float _MAX_SCORING_SHOT_DISTANCE = 12f;

    public static Color hexToColor(string hex)
    {
        int rgb = System.Convert.ToInt32(hex, 16);
        return new Color(((rgb >> 16) & 255) / 255f, ((rgb >> 8) & 255) / 255f, (rgb & 255) / 255f);
    }

    /// <summary>
    /// Simulated game: 1 when _A wins, 2 when _B wins. Even ratings are a coin flip and every
    /// rating point moves the odds by 2 %, between 5 % and 95 %.
    /// </summary>
    public static int PlayTwoTeamsBehindScenes(mTeamData _A, mTeamData _B)
    {
        float chance = Mathf.Clamp(0.5f + (_A._Rating - _B._Rating) * 0.02f, 0.05f, 0.95f);
        return Random.value < chance ? 1 : 2;
    }
}
