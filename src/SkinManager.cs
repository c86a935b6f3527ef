/*
 * Holds the five skin rarity tables and their sprite atlases, and answers lookups by a 1-based
 * skin id and a rarity type from 0 to 4. The component persists across scenes as a singleton. Init
 * must run before getSkinName, which reads the tables Init creates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class SkinManager : MonoBehaviour
{
	public static SkinManager Instance;
    Bug_CommonItemList _listBugCommon;
    Bug_UncommonItemList _listBugUncommon;
    Bug_RareItemList _listBugRare;
    Bug_EpicItemList _listBugEpic;
    Bug_LegendaryItemList _listBugLegendary;


    public GameObject EpicTemplate;
    public GameObject LegendTemplate;

    [Header("AtlasBugs")]
    public SpriteAtlas BugsAtlasCommon;
    public SpriteAtlas BugsAtlasUncommon;
    public SpriteAtlas BugsAtlasRare;
    public SpriteAtlas BugsAtlasEpic;
    public SpriteAtlas BugsAtlasLegendary;
	/// <summary>
	/// The first instance survives scene loads, and any later duplicate destroys itself.
	/// </summary>
	void Awake()
	{
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this
            )
        {
            Destroy(gameObject);
        }

    }

	public void Init()
	{
        _listBugCommon =  new Bug_CommonItemList();
        _listBugUncommon = new Bug_UncommonItemList();
        _listBugRare = new Bug_RareItemList();
        _listBugEpic = new Bug_EpicItemList();
        _listBugLegendary = new Bug_LegendaryItemList();
	}
    public Bug_CommonItemList GetBug_CommonItemList()
    {
        return _listBugCommon;
    }

    public Bug_UncommonItemList GetBug_UncommonItemList()
    {
        return _listBugUncommon;
    }
    public Bug_RareItemList GetBug_RareItemList()
    {
        return _listBugRare;
    }
    public Bug_EpicItemList GetBug_EpicItemList()
    {
        return _listBugEpic;
    }
     public Bug_LegendaryItemList GetBug_LegendaryItemList()
    {
        return _listBugLegendary;
    }

    /// <summary>
    /// Animated skins are children of a template, and id 1 maps to child 0. skinType 3 uses the
    /// epic template; any other value uses the legendary one.
    /// </summary>
    public GameObject getSkinAni(int id,int skinType)
    {
        if(skinType == 3)
            return EpicTemplate.transform.GetChild(id-1).gameObject;
        else
            return LegendTemplate.transform.GetChild(id - 1).gameObject;
    }
    /// <summary>
    /// id is 1-based, so id 1 reads itemList[0]; a skinType outside 0 to 4 returns an empty string.
    /// </summary>
    public string getSkinName(int id, int skinType)
    {
        string name = string.Empty;
        id--;
        switch (skinType)
        {
            case 0:
                name = _listBugCommon.itemList[id].Name;
                break;
            case 1:
                name = _listBugUncommon.itemList[id].Name;
                break;
            case 2:
                name = _listBugRare.itemList[id].Name;
                break;
            case 3:
                name = _listBugEpic.itemList[id].Name;
                break;
            case 4:
                name = _listBugLegendary.itemList[id].Name;
                break;
        }
        return name;
    }
    /// <summary>
    /// Sprites are named by the id as text, so id 7 looks up "7". The common atlas result is the
    /// starting value, so an unknown skinType still returns a common sprite.
    /// </summary>
    public Sprite getBugSprite(int id,int skinType)
    {
        var idx = id.ToString();
        Sprite sp = BugsAtlasCommon.GetSprite(idx);
        switch(skinType)
        {
            case 0:
                sp = BugsAtlasCommon.GetSprite(idx);
                break;
            case 1:
                sp = BugsAtlasUncommon.GetSprite(idx);
                break;
            case 2:
                sp = BugsAtlasRare.GetSprite(idx);
                break;
            case 3:
                sp = BugsAtlasEpic.GetSprite(idx);
                break;
            case 4:
                sp = BugsAtlasLegendary.GetSprite(idx);
                break;
        }    
        return sp;
    }

}
