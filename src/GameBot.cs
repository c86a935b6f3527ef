/*
 * Wraps a DtoGameBot's one string and maps it to and from a dictionary under the key "infobotref".
 */
using System.Collections.Generic;


[System.Serializable]
public class GameBot
{
    private DtoGameBot mGameBotData;

    public GameBot()
    {
        mGameBotData = new DtoGameBot();
    }

    public string GetInfoBotRef()
    {
        return mGameBotData.infobotref;
    }

    public void SetInfoBotRef(string infobotref)
    {
        mGameBotData.infobotref = infobotref;
    }

    public Dictionary<string, object> ToDictionary()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["infobotref"] = mGameBotData.infobotref;
        return data;
    }

    public void FromDictionary(Dictionary<string, object> data)
    {
        // Throws KeyNotFoundException if the key is absent and NullReferenceException if its value
        // is null.
        mGameBotData.infobotref = data["infobotref"].ToString();
    }

}
