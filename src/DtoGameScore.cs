/// <summary>
/// Holds a score value, which is ten unless one is passed in.
/// </summary>
public class DtoGameScore
{
    public DtoGameScore()
    {
        ScoreValue = 10;
    }

    public DtoGameScore(int scoreValue)
    {
        ScoreValue = scoreValue;
    }

    public int ScoreValue { get; set; }
}
