/*
 * Fills a five-row leaderboard, plus the local player's own name and flag. Init copies the five
 * inspector rows into parallel lists indexed by slot 0 to 4. It captures the row colors and fonts
 * before UpdateScore starts overwriting them, loads every flag sprite from AtlasFlag, and starts a
 * location lookup that sets the player's flag and BugFlagId. Flags are addressed either by country
 * code (the sprite name) or by position in _listSprite, and a failed lookup falls back to
 * defaultSprite.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using System.Collections.Generic;


public class ScoreManager : MonoBehaviour
{
    public static ScoreManager Instance;
    [Header("Flag")]
    public SpriteAtlas AtlasFlag;

    public Text txtName1;
    public Text txtScore1;
    public Image flag1;


    public Text txtName2;
    public Text txtScore2;
    public Image flag2;


    public Text txtName3;
    public Text txtScore3;
    public Image flag3;


    public Text txtName4;
    public Text txtScore4;
    public Image flag4;


    public Text txtName5;
    public Text txtScore5;
    public Image flag5;

    public Text txtName12;
    public Image flag12;

    public List<Text> _listName;
    public List<Text> _listScore;
    public List<Image> _listFlag;

    public Sprite[] _listSprite;
    public Sprite defaultSprite;


    Color bugColor;
    Color MainColor;
    Font bugFont;
    Font MainFont;

    Color Top1Color;
    Color Top2Color;
    Color Top3Color;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        _listName = new List<Text>();
        _listScore = new List<Text>();
        _listFlag = new List<Image>();

        _listName.Add(txtName1);
        _listScore.Add(txtScore1);
        _listFlag.Add(flag1);

        _listName.Add(txtName2);
        _listScore.Add(txtScore2);
        _listFlag.Add(flag2);

        _listName.Add(txtName3);
        _listScore.Add(txtScore3);
        _listFlag.Add(flag3);

        _listName.Add(txtName4);
        _listScore.Add(txtScore4);
        _listFlag.Add(flag4);

        _listName.Add(txtName5);
        _listScore.Add(txtScore5);
        _listFlag.Add(flag5);

        // Row 5 supplies the bot style, txtName12 supplies the player style, and rows 1 to 3
        // supply the rank colors. They must be read here, before any UpdateScore call recolors
        // those rows.
        bugColor = txtName5.GetComponent<Text>().color;
        MainColor = txtName12.GetComponent<Text>().color;

        Top1Color = txtName1.GetComponent<Text>().color;
        Top2Color = txtName2.GetComponent<Text>().color;
        Top3Color = txtName3.GetComponent<Text>().color;

        bugFont = txtName5.GetComponent<Text>().font;

        MainFont = txtName12.GetComponent<Text>().font;

        _listSprite = new Sprite[AtlasFlag.spriteCount];
        AtlasFlag.GetSprites(_listSprite);

        try
        {
            // The callback may run later. On success, the country code picks the flag and its
            // index becomes BugFlagId, and in online mode the bots then get random flags. A
            // network error, or an exception thrown while starting the lookup, leaves the default
            // flag and an id of -1.
            CountriesFlags.GetLocation(this, delegate (CountriesFlags.LocationData LocationData, bool isNetworkError)
            {
                if (!isNetworkError)
                {
                    string countryCode = LocationData.countryCode;
                    // The code "CN" is looked up as "UnKnow" here and in both lookup methods
                    // below.
                    if (countryCode == "CN")
                        countryCode = "UnKnow";
                    flag12.sprite = getFlagByCode(countryCode);
                    MainCharacterController.Instance.BugFlagId = getFlagId(countryCode);
                    if (PlayerController.Instance.isOnlineModeActive)
                    {
                        MainCharacterController.Instance.RandomFlagForBot();
                    }

                }
                else
                {
                    flag12.sprite = defaultSprite;
                    MainCharacterController.Instance.BugFlagId = -1;
                }

            });
        }
        catch (System.Exception er)
        {
            Debug.Log("<===## Error MainCode : " + er);
            flag12.sprite = defaultSprite;
            MainCharacterController.Instance.BugFlagId = -1;
        }
    }

    /// <summary>
    /// Returns defaultSprite for -1, for an index outside _listSprite (the exception is caught and
    /// logged) and for an empty slot.
    /// </summary>
    public Sprite getBugFlagById(int CountryId)
    {
        if(CountryId == -1)
        {
            return defaultSprite;
        }
        try
        {
            var sprite = _listSprite[CountryId];
            if (sprite == null)
                sprite = defaultSprite;
            return sprite;
        }
        catch(System.Exception ex)
        {
            Debug.Log("<===### Game Error When Get Flag: " + ex);
            return defaultSprite;
        }

    }
    public Sprite getFlagByCode(string CountryCode)
    {
        if (CountryCode == "CN")
            CountryCode = "UnKnow";

        // Sprite names are looked up upper-cased, so "UnKnow" becomes "UNKNOW".
        var sprite = AtlasFlag.GetSprite(CountryCode.ToUpper());
        if(sprite == null)
        {
            sprite = defaultSprite;
        }

        return sprite;
    }

    /// <summary>
    /// Returns the index of the first sprite whose name starts with the code, comparing only two
    /// characters and ignoring case; the code "de" matches a sprite named "DE". A code longer than
    /// two characters, such as "UnKnow", can never match and gives -1.
    /// </summary>
    public int getFlagId(string CountryCode)
    {
        if (CountryCode == "CN")
            CountryCode = "UnKnow";

        int Id = -1;
        for (int i = 0; i < _listSprite.Length; i++)
        {
            if (_listSprite[i] != null)
                if (_listSprite[i].name.Substring(0, 2).ToUpper() == CountryCode.ToUpper())
                {
                    return i;
                }
        }
        return Id;
    }

    /// <summary>
    /// Writes one leaderboard slot; top must be 0 to 4. Names over 12 characters keep 10 characters
    /// plus "...", and the score is truncated, so 12.9 shows as 12. Slots 0 to 2 always get the
    /// rank colors. Lower slots get the player color when bugType is 0 and the bot color otherwise,
    /// and the font follows bugType in every slot.
    /// </summary>
    public void UpdateScore(string name, float score, int top,int bugType,int CountryId)
    {
        if(name.Length>12)
        {
            name = name.Substring(0, 10) + "...";
        }    
        _listName[top].text = name;
        _listScore[top].text = ((int)score).ToString();
        _listFlag[top].sprite = getBugFlagById(CountryId);
        if (bugType == 0)
        {
            if (top == 0)
            {
                _listName[top].color = Top1Color;
                _listScore[top].color = Top1Color;

            }
            else if (top == 1)
            {
                _listName[top].color = Top2Color;
                _listScore[top].color = Top2Color;
            }
            else if (top == 2)
            {
                _listName[top].color = Top3Color;
                _listScore[top].color = Top3Color;
            }
            else
            {
                _listName[top].color = MainColor;
                _listScore[top].color = MainColor;
            }

            _listName[top].font = MainFont;
            _listScore[top].font = MainFont;
        }
        else
        {
            if (top == 0)
            {
                _listName[top].color = Top1Color;
                _listScore[top].color = Top1Color;

            }
            else if (top == 1)
            {
                _listName[top].color = Top2Color;
                _listScore[top].color = Top2Color;
            }
            else if (top == 2)
            {
                _listName[top].color = Top3Color;
                _listScore[top].color = Top3Color;
            }
            else
            {
                _listName[top].color = bugColor;
                _listScore[top].color = bugColor;
            }

            _listName[top].font = bugFont;
            _listScore[top].font = bugFont;
        }

    }
}
