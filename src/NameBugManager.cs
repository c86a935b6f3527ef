/*
 * Builds and manages the floating name labels shown above each character. SetBugName clones the
 * txtTemp TextMesh, fills it with the player name, a name-table entry or a generated bot name, and
 * stores the clone's index in _listText as the character's BugNameID. Later calls such as
 * UpdateBugName, BugNameAppear, ActiveIcon and HideIcon all index _listText by that id, so labels
 * must not be removed or reordered. Each label's first child carries a SpriteRenderer for a rank
 * icon, which is taken from NameIconAtlas by the names in listSpriteName. Init must run before any
 * label is made, because it creates those lists.
 */
using MEC;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class NameBugManager : MonoBehaviour
{
    public static NameBugManager Instance;
    /// <summary>
    /// Name table used for bot names in online mode; it is created in Init and exposed through
    /// GetbugNameDesign.
    /// </summary>
    private BugNameItemList bugNameDesign;

    public TextMesh txtTemp;

    [Header("AtlasNameIcon")]
    public SpriteAtlas NameIconAtlas;
    public List<string> listSpriteName;
    public List<TextMesh> _listText;

    [Header("Show BOT Type")]
    public bool isShowTypeAI = true;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        _listText = new List<TextMesh>();
        listSpriteName = new List<string>();
        bugNameDesign = new BugNameItemList();
        AddSpriteForListName();
    }
    public BugNameItemList GetbugNameDesign()
    {
        return bugNameDesign;
    }
    /// <summary>
    /// Order matters: the indexes passed to getBugSprite refer to these positions. ActiveRevenger
    /// uses 5 for icon_ingame_revenger, and ActiveIcon swaps in 6 for an unnamed bug at index 0.
    /// </summary>
    public void AddSpriteForListName()
    {
        listSpriteName.Add("icon_ingame_king");
        listSpriteName.Add("icon_ingame_2");
        listSpriteName.Add("icon_ingame_3");
        listSpriteName.Add("icon_ingame_facebook_friend");
        listSpriteName.Add("icon_ingame_last_place");
        listSpriteName.Add("icon_ingame_revenger");
        listSpriteName.Add("icon_ingame_king_2");
    }
    void AddName(int bugCount)
    {
        for (int i = 0; i < bugCount; i++)
        {
            TextMesh clone;
            clone = Instantiate(txtTemp, txtTemp.transform.position, txtTemp.transform.rotation);
            clone.transform.SetLocalPositionZ(0);
            if (i == 0)
                clone.text = DataMenuToPlay.Instance.BugName;
            else
                clone.text = "I'm BOT." + i;
            var playerIcon = clone.transform.GetChild(0).gameObject;
            MeshRenderer mr = clone.GetComponent<MeshRenderer>();
            Bounds bounds = mr.bounds;
            if (clone.text.Length == 0)
            {
                playerIcon.transform.SetLocalPositionX(0);
            }
            else
            {
                // Places the icon just right of the text. The bounds are in world space, so a
                // right edge at x = 3 puts the icon at local x 3/10 + 0.2 = 0.5.
                playerIcon.transform.SetLocalPositionX((bounds.max.x / 10) + 0.2f);
            }
            _listText.Add(clone);
        }
    }

    /// <summary>
    /// Moves a label to follow its character, 1.5 units times the character's scale above it, so a
    /// scale of 2 lifts it 3 units. Ids at or past the label count are ignored.
    /// </summary>
    public void UpdateBugName(Character bugMain)
    {
        if (_listText != null)
            if (bugMain.BugNameID >= _listText.Count)
                return;


        var index = bugMain.BugNameID;
        TextMesh txt = _listText[index];
        var scale = bugMain.GetScale();
        txt.transform.SetLocalPositionX(bugMain.transform.localPosition.x);
        txt.transform.SetLocalPositionY(bugMain.transform.localPosition.y + (1.5f * scale));
    }
    /// <summary>
    /// Parses MultiplayerGame.ListBotNameInfo, a ';'-separated list of floats, into groups of four.
    /// The last split element is skipped, so "1;2;3;4;" (five parts, the last one empty) gives one
    /// Vector4 (1,2,3,4). A trailing group of fewer than four values is dropped. An empty string
    /// returns an empty list, and a non-numeric part makes float.Parse throw.
    /// </summary>
    public List<Vector4> GetBotNameInfo()
    {
        string data_1 = MultiplayerGame.Instance.ListBotNameInfo;
        List<Vector4> listBotNameInfo = new List<Vector4>();
        if(data_1 == string.Empty)
        {
            return listBotNameInfo;
        }
        Vector4 info;
        info = new Vector4();

        char separator = ';';
        string[] texts = data_1.Split(separator);

        int row = 0;
        for (int i = 0; i < texts.Length - 1; i++)
        {
            switch(row)
            {
                case 0:
                    info.x = float.Parse(texts[i]);
                    break;
                case 1:
                    info.y = float.Parse(texts[i]);
                    break;
                case 2:
                    info.z = float.Parse(texts[i]);
                    break;
                case 3:
                    info.w = float.Parse(texts[i]);
                    break;
            }

            row++;
            if (row == 4)
            {
                row = 0;
                Vector4 v = new Vector4(info.x, info.y, info.z, info.w);
                listBotNameInfo.Add(v);
            }

        }

        return listBotNameInfo;
    }
    /// <summary>
    /// Creates one label for a character and sets BugNameID to the label count before adding, so
    /// the id always equals the label's index in _listText. BugType 0 is the local player, 100
    /// keeps a name already set on the character, and any other type is treated as a bot.
    /// </summary>
    public void SetBugName(Character bugMain)
    {
        TextMesh clone;
        clone = Instantiate(txtTemp, txtTemp.transform.position, txtTemp.transform.rotation);
        clone.transform.SetLocalPositionZ(0);
        if(bugMain.BugType == 0)
        {
            
            // Shortens the shared player name itself, not just the label: a 15-character name
            // becomes its first 8 characters plus "...", and later calls see the shortened value.
            if (DataMenuToPlay.Instance.BugName.Length > 12)
            {
                DataMenuToPlay.Instance.BugName = DataMenuToPlay.Instance.BugName.Substring(0, 8) + "...";
            }

            // Only real online mode pads the name with three leading spaces. The padded text is
            // also what ends up in BugName and in the leaderboard field txtName12.
            if (PlayerController.Instance.isOnlineModeActive && !PlayerController.Instance._isFakeOnline)
            {
                var bugNameTOP = "   " + DataMenuToPlay.Instance.BugName;
                clone.text = bugNameTOP;
            }
            else
            {
                clone.text = DataMenuToPlay.Instance.BugName;
            }
            bugMain.BugName = clone.text;

            bugMain.BugNameID = _listText.Count;
            
            ScoreManager.Instance.txtName12.text = bugMain.BugName;
        }
        else if(bugMain.BugType == 100)
        {
            if(bugMain.BugName.Length > 12)
            {
                bugMain.BugName = bugMain.BugName.Substring(0, 8) + "...";
            }
            clone.text = bugMain.BugName;
            bugMain.BugNameID = _listText.Count;
        }    
        else
        {
            if (PlayerController.Instance.isOnlineModeActive)
            {
                if(!PlayerController.Instance._isFakeOnline)
                {
                    // Each bot's BugUserID selects one Vector4 from the server info, and its z
                    // value is the index into the name table. Because z goes through ToString
                    // before int.Parse, it must be a whole number such as 17.
                    var listTemp = GetBotNameInfo();
                    int number;
                    Vector4 botNameInfo = listTemp[bugMain.BugUserID];
                    number = int.Parse(botNameInfo.z.ToString());
                    var bugNameIndex = bugNameDesign.itemList[number].name;
                    if (bugNameIndex.Length > 12)
                    {
                        bugNameIndex = bugNameIndex.Substring(0, 8) + "...";
                    }
                    clone.text = bugNameIndex;
                }
                else
                {
                    // Fake online draws a random name from indexes 0 to 199, since the upper bound
                    // of the int Range is excluded, so the table needs at least 200 entries. Long
                    // names keep 10 characters here rather than 8.
                    var bugNameIndex = bugNameDesign.itemList[UnityEngine.Random.Range(0,200)].name;
                    if (bugNameIndex.Length > 12)
                    {
                        bugNameIndex = bugNameIndex.Substring(0, 10) + "...";
                    }
                    clone.text = bugNameIndex;
                }
            }
            else
            {
                // Offline bots are labelled with their BugID instead of a table name.
                clone.text = "I'm BOT " + bugMain.BugID;
            }

            bugMain.BugName = clone.text;


            bugMain.BugNameID = _listText.Count;
        }
        

        // Uses the same icon placement as AddName; an empty text puts the icon at local x 0.
        var playerIcon = clone.transform.GetChild(0).gameObject;
        MeshRenderer mr = clone.GetComponent<MeshRenderer>();
        Bounds bounds = mr.bounds;
        if (clone.text.Length == 0)
        {
            playerIcon.transform.SetLocalPositionX(0);
        }
        else
        {
            playerIcon.transform.SetLocalPositionX((bounds.max.x / 10) + 0.2f);
        }

        _listText.Add(clone);
    }

    /// <summary>
    /// Hides a label by setting alpha to 0 on both the text and its icon; id is the BugNameID
    /// index.
    /// </summary>
    public void BugNameDisAppear(int id)
    {
        var txt_1 = _listText[id];
        Color scr = txt_1.color;
        scr.a = 0;
        txt_1.color = scr;
        var sr = txt_1.transform.GetChild(0).gameObject;
        var sr_2 = sr.GetComponent<SpriteRenderer>();
        Color tmp = sr_2.color;
        tmp.a = 0;
        sr_2.color = tmp;
    }

    public void BugNameAppear(int id)
    {
        var txt_1 = _listText[id];
        Color scr = txt_1.color;
        scr.a = 1;
        txt_1.color = scr;
        var sr = txt_1.transform.GetChild(0).gameObject;
        var sr_2 = sr.GetComponent<SpriteRenderer>();
        Color tmp = sr_2.color;
        tmp.a = 1;
        sr_2.color = tmp;
    }

    public Sprite getBugSprite(int index)
    {
        return NameIconAtlas.GetSprite(listSpriteName[index]);
    }
    /// <summary>
    /// Shows rank icon index on a character's label with a pop animation. It does nothing when the
    /// character already shows that rank, when TopNumber is 5, or while an earlier icon animation
    /// is still running (_isActiIconDone false). The icon grows from 0.3 to 0.45 and back, taking
    /// 0.2 s each way. After another 0.2 s the guard is released and TopNumber records the new
    /// index.
    /// </summary>
    public void ActiveIcon(Character bugMain,int index)
    {

        if (bugMain.TopNumber == index || (bugMain.TopNumber == 5))
            return;
        if (!bugMain._isActiIconDone)
            return;
        bugMain._isActiIconDone = false;

        TextMesh txt = _listText[bugMain.BugNameID];
        var iconTop = txt.transform.GetChild(0).gameObject;
        var icon = getBugSprite(index);
        if(bugMain.BugName ==string.Empty && index == 0)
        {
            icon = getBugSprite(6);
        }

        iconTop.transform.localScale = Vector3.one * 0.3f;
        // A hidden icon (TopNumber -1, set by HideIcon) starts from zero size instead of 0.3.
        if (bugMain.TopNumber == -1)
        {
            iconTop.transform.localScale = Vector3.zero;
        }

        ShowIcon(bugMain);

        LeanTween.scale(iconTop, Vector3.one * 0.45f, 0.2f).setOnComplete(() =>
        {
            LeanTween.scale(iconTop, Vector3.one*0.3f, 0.2f).setOnComplete(() =>
            {
                Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(0.2f, () =>
                {
                    bugMain._isActiIconDone = true;
                    bugMain.TopNumber = index;
                }));
            });
        });
        // The sprite is swapped after the tween is queued but within the same call, so the new
        // icon is the one that animates.
        iconTop.gameObject.GetComponent<SpriteRenderer>().sprite = icon;
    }

    /// <summary>
    /// Shows the revenger icon (list index 5) unless the character is one of the three current top
    /// bugs. It neither checks nor clears _isActiIconDone first, but sets it to true once the 0.4 s
    /// grow, the 0.2 s shrink and the 0.2 s delay finish.
    /// </summary>
    public void ActiveRevenger(Character bugMain)
    {
        if (PlayerController.Instance.BugTop1.BugID == bugMain.BugID || PlayerController.Instance.BugTop2.BugID == bugMain.BugID || PlayerController.Instance.BugTop3.BugID == bugMain.BugID)
        {
            return;
        }

        TextMesh txt = _listText[bugMain.BugNameID];
        var iconTop = txt.transform.GetChild(0).gameObject;
        var icon = getBugSprite(5);

        iconTop.gameObject.GetComponent<SpriteRenderer>().sprite = icon;

        iconTop.transform.localScale = Vector3.zero;

        ShowIcon(bugMain);

        LeanTween.scale(iconTop, Vector3.one * 0.45f, 0.4f).setOnComplete(() =>
        {
            LeanTween.scale(iconTop, Vector3.one * 0.3f , 0.2f).setOnComplete(() =>
            {
                Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(0.2f, () =>
                {
                    bugMain._isActiIconDone = true;
                }));

            });
        });
    }
    /// <summary>
    /// Sets TopNumber to -1 so that the next ActiveIcon passes its same-rank check and grows the
    /// icon from zero.
    /// </summary>
    public void HideIcon(Character bugMain)
    {
        var txt = _listText[bugMain.BugNameID];
        var iconTop = txt.transform.GetChild(0).gameObject;
        SpriteRenderer sr = iconTop.gameObject.GetComponent<SpriteRenderer>();
        Color tmp = sr.color;
        tmp.a = 0;
        sr.color = tmp;
        bugMain.TopNumber = -1;
    }

    public void ShowIcon(Character bugMain)
    {
        var txt = _listText[bugMain.BugNameID];      
        var iconTop = txt.transform.GetChild(0).gameObject;
        var sr = iconTop.gameObject.GetComponent<SpriteRenderer>();
        Color tmp = sr.color;
        tmp.a = 1;
        sr.color = tmp;
    }
}
