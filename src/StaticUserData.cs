/// <summary>
/// Process-wide statics for best score, rotation count and current score.
/// </summary>
public static class StaticUserData
{
    public static int best_score;
    public static int rotation;
    public static int score = 0;
}
