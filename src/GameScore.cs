/*
 * Wraps a DtoGameScore's integer score and converts it to and from a dictionary under the key
 * "scorevalue".
 */
using System.Collections.Generic;


[System.Serializable]
public class GameScore
{
    private DtoGameScore mGameScoreData;

    public GameScore()
    {
        mGameScoreData = new DtoGameScore();
    }

    public int GetScoreValue()
    {
        return mGameScoreData.ScoreValue;
    }

    public void SetScoreValue(int scoreValue)
    {
        mGameScoreData.ScoreValue = scoreValue;
    }

    public Dictionary<string, object> ToDictionary()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["scorevalue"] = mGameScoreData.ScoreValue;
        return data;
    }

    public void FromDictionary(Dictionary<string, object> data)
    {
        // Goes through ToString, so a boxed int, a long or a digit string all parse, while
        // fractional text such as "5.5" throws FormatException.
        mGameScoreData.ScoreValue = int.Parse(data["scorevalue"].ToString());
    }

}
