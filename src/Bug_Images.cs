/*
 * Holds five fixed catalogues of bug entries, one per rarity tier (Common, Uncommon, Rare, Epic,
 * Legendary). Each catalogue pairs a serializable record class, which carries an ID and a display
 * Name, with a ScriptableObject whose constructor fills itemList with hard-coded records. Nothing
 * here looks entries up. Callers read itemList directly, so the order of each list and its ID
 * scheme are what they depend on. Each ID is the tier letter plus a three-digit number counting up
 * from 001 with no gaps, so entry n sits at index n-1.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One Common-tier entry. The Serializable attribute lets Unity store it inside the list field of
/// an asset.
/// </summary>
[System.Serializable]
public class Bug_Common
{
    /// <summary>
    /// The tier letter prefix makes this unique within and across tiers, so this is the key to look
    /// entries up by.
    /// </summary>
    public string  ID;
    /// <summary>
    /// Display text only. Names are not unique across tiers: "Moon" is both E005 and R004. Some
    /// names contain non-ASCII characters, as in C039.
    /// </summary>
    public string  Name;

    /// <summary>
    /// Lets an entry be created empty and filled in afterward, field by field.
    /// </summary>
    public Bug_Common(){}

    public Bug_Common(string ID, string Name)
    {
        this.ID = ID;
        this.Name = Name;
    }
}

/// <summary>
/// Catalogue of the 60 Common entries, C001 to C060.
/// </summary>
public class Bug_CommonItemList : ScriptableObject
{
    /// <summary>
    /// Public, so Unity serializes it. When the object is loaded from a saved asset, the stored
    /// list can replace the defaults assigned in the constructor.
    /// </summary>
    public List<Bug_Common> itemList;
    public Bug_CommonItemList()
    {
    // Order matters here: C001 is index 0 and C060 is index 59. Inserting an entry anywhere but
    // the end shifts every later ID off its index.
    itemList = new List<Bug_Common>()
    {
    new Bug_Common("C001", "Blue" ),
    new Bug_Common("C002", "Goldy" ),
    new Bug_Common("C003", "Green" ),
    new Bug_Common("C004", "Violet" ),
    new Bug_Common("C005", "Lavender" ),
    new Bug_Common("C006", "Lily" ),
    new Bug_Common("C007", "Rose" ),
    new Bug_Common("C008", "Sakura" ),
    new Bug_Common("C009", "Blue Car" ),
    new Bug_Common("C010", "Yellow Car" ),
    new Bug_Common("C011", "Red Car" ),
    new Bug_Common("C012", "Gold Car" ),
    new Bug_Common("C013", "Mangosteen" ),
    new Bug_Common("C014", "Peach" ),
    new Bug_Common("C015", "Tomato" ),
    new Bug_Common("C016", "Watermelon" ),
    new Bug_Common("C017", "Donut" ),
    new Bug_Common("C018", "Dontnut" ),
    new Bug_Common("C019", "Didnut" ),
    new Bug_Common("C020", "Doesnut" ),
    new Bug_Common("C021", "Clubs" ),
    new Bug_Common("C022", "Diamonds" ),
    new Bug_Common("C023", "Hearts" ),
    new Bug_Common("C024", "Spades" ),
    new Bug_Common("C025", "Blueish Purple" ),
    new Bug_Common("C026", "Orangish Purple" ),
    new Bug_Common("C027", "Reddish White" ),
    new Bug_Common("C028", "Yellowish Orange" ),
    new Bug_Common("C029", "Bubble Gum" ),
    new Bug_Common("C030", "Tropical" ),
    new Bug_Common("C031", "Very Berry" ),
    new Bug_Common("C032", "Citrus" ),
    new Bug_Common("C033", "Octo Blue" ),
    new Bug_Common("C034", "Octo Pink" ),
    new Bug_Common("C035", "octo Red" ),
    new Bug_Common("C036", "Octo Yellow" ),
    new Bug_Common("C037", "Hi No Kame" ),
    new Bug_Common("C038", "Ha No Kame" ),
    new Bug_Common("C039", "Chikyū Kame" ),
    new Bug_Common("C040", "Ai Kame" ),
    new Bug_Common("C041", "Apple Slice" ),
    new Bug_Common("C042", "Watermelon Slice" ),
    new Bug_Common("C043", "Orange Slice" ),
    new Bug_Common("C044", "Kiwi Slice" ),
    new Bug_Common("C045", "Cold Squares" ),
    new Bug_Common("C046", "Golden Stars" ),
    new Bug_Common("C047", "Mystic Triangles" ),
    new Bug_Common("C048", "Autumn" ),
    new Bug_Common("C049", "Calathea" ),
    new Bug_Common("C050", "Leaf" ),
    new Bug_Common("C051", "Lucky" ),
    new Bug_Common("C052", "Stop Sign" ),
    new Bug_Common("C053", "Dawn" ),
    new Bug_Common("C054", "Day" ),
    new Bug_Common("C055", "Night" ),
    new Bug_Common("C056", "Dusk" ),
    new Bug_Common("C057", "Simplistic Water" ),
    new Bug_Common("C058", "Primal Fire" ),
    new Bug_Common("C059", "Mystical Leaves" ),
    new Bug_Common("C060", "Old Artifact" ),

    };
    }
}


/// <summary>
/// Epic-tier record with the same shape as Bug_Common. It is a distinct type, so entries of
/// different tiers cannot be mixed in one list.
/// </summary>
[System.Serializable]
public class Bug_Epic
{
    public string  ID;
    public string  Name;

    public Bug_Epic(){}

    public Bug_Epic(string ID, string Name)
    {
        this.ID = ID;
        this.Name = Name;
    }
}

/// <summary>
/// Catalogue of the 10 Epic entries, E001 at index 0 through E010 at index 9.
/// </summary>
public class Bug_EpicItemList : ScriptableObject
{
    public List<Bug_Epic> itemList;
    public Bug_EpicItemList()
    {
    	itemList = new List<Bug_Epic>()
    	{
    new Bug_Epic("E001", "Penguin" ),
    new Bug_Epic("E002", "Mars" ),
    new Bug_Epic("E003", "Bats" ),
    new Bug_Epic("E004", "Skelly" ),
    new Bug_Epic("E005", "Moon" ),
    new Bug_Epic("E006", "Star" ),
    new Bug_Epic("E007", "Basketball" ),
    new Bug_Epic("E008", "Brainy" ),
    new Bug_Epic("E009", "Gear" ),
    new Bug_Epic("E010", "Lightning Storm" ),

    	};
    }
}


/// <summary>
/// Legendary-tier record with the same ID and Name pair.
/// </summary>
[System.Serializable]
public class Bug_Legendary
{
    public string  ID;
    public string  Name;

    public Bug_Legendary(){}

    public Bug_Legendary(string ID, string Name)
    {
        this.ID = ID;
        this.Name = Name;
    }
}

/// <summary>
/// Smallest catalogue, with 5 Legendary entries, L001 to L005.
/// </summary>
public class Bug_LegendaryItemList : ScriptableObject
{
    public List<Bug_Legendary> itemList;
    public Bug_LegendaryItemList()
    {
    	itemList = new List<Bug_Legendary>()
    	{
    new Bug_Legendary("L001", "Diane" ),
    new Bug_Legendary("L002", "Sun" ),
    new Bug_Legendary("L003", "Core" ),
    new Bug_Legendary("L004", "Bunny" ),
    new Bug_Legendary("L005", "Sleepy Dawn" ),

    	};
    }
}


/// <summary>
/// Rare-tier record with the same ID and Name pair.
/// </summary>
[System.Serializable]
public class Bug_Rare
{
    public string  ID;
    public string  Name;

    public Bug_Rare(){}

    public Bug_Rare(string ID, string Name)
    {
        this.ID = ID;
        this.Name = Name;
    }
}

/// <summary>
/// Catalogue of the 20 Rare entries, R001 to R020.
/// </summary>
public class Bug_RareItemList : ScriptableObject
{
    public List<Bug_Rare> itemList;
    public Bug_RareItemList()
    {
    	itemList = new List<Bug_Rare>()
    	{
    new Bug_Rare("R001", "Frog" ),
    new Bug_Rare("R002", "Earth" ),
    new Bug_Rare("R003", "Saturn" ),
    new Bug_Rare("R004", "Moon" ),
    new Bug_Rare("R005", "Bob" ),
    new Bug_Rare("R006", "Jack" ),
    new Bug_Rare("R007", "Bruce" ),
    new Bug_Rare("R008", "Steve" ),
    new Bug_Rare("R009", "Wade" ),
    new Bug_Rare("R010", "North Star" ),
    new Bug_Rare("R011", "Beach" ),
    new Bug_Rare("R012", "Beach Ball" ),
    new Bug_Rare("R013", "Baseball" ),
    new Bug_Rare("R014", "Football" ),
    new Bug_Rare("R015", "Tennis Ball" ),
    new Bug_Rare("R016", "Robo" ),
    new Bug_Rare("R017", "Baum" ),
    new Bug_Rare("R018", "Rudolph" ),
    new Bug_Rare("R019", "Santa" ),
    new Bug_Rare("R020", "Woofles" ),

    	};
    }
}


/// <summary>
/// Uncommon-tier record with the same ID and Name pair.
/// </summary>
[System.Serializable]
public class Bug_Uncommon
{
    public string  ID;
    public string  Name;

    public Bug_Uncommon(){}

    public Bug_Uncommon(string ID, string Name)
    {
        this.ID = ID;
        this.Name = Name;
    }
}

/// <summary>
/// Catalogue of the 32 Uncommon entries, U001 to U032.
/// </summary>
public class Bug_UncommonItemList : ScriptableObject
{
    public List<Bug_Uncommon> itemList;
    public Bug_UncommonItemList()
    {
    // A new entry appended here continues at U033 so that entry n still sits at index n-1.
    itemList = new List<Bug_Uncommon>()
    {
    new Bug_Uncommon("U001", "Monkey" ),
    new Bug_Uncommon("U002", "Panda" ),
    new Bug_Uncommon("U003", "Starry Fish" ),
    new Bug_Uncommon("U004", "Whaly" ),
    new Bug_Uncommon("U005", "Barbarian Potion" ),
    new Bug_Uncommon("U006", "Confusion Potion" ),
    new Bug_Uncommon("U007", "Death Potion" ),
    new Bug_Uncommon("U008", "Heartbreak Potion" ),
    new Bug_Uncommon("U009", "Olaf" ),
    new Bug_Uncommon("U010", "King" ),
    new Bug_Uncommon("U011", "Royal Guard" ),
    new Bug_Uncommon("U012", "Shield" ),
    new Bug_Uncommon("U013", "Sword" ),
    new Bug_Uncommon("U014", "Chicka" ),
    new Bug_Uncommon("U015", "Meowles" ),
    new Bug_Uncommon("U016", "Solar Flare" ),
    new Bug_Uncommon("U017", "Explosive Danger" ),
    new Bug_Uncommon("U018", "Mighty Hammer" ),
    new Bug_Uncommon("U019", "Powerful Thunder" ),
    new Bug_Uncommon("U020", "Almighty Fire" ),
    new Bug_Uncommon("U021", "Peaceful Sky" ),
    new Bug_Uncommon("U022", "Wind" ),
    new Bug_Uncommon("U023", "Stripes" ),
    new Bug_Uncommon("U024", "Spots" ),
    new Bug_Uncommon("U025", "Stars" ),
    new Bug_Uncommon("U026", "Checkers" ),
    new Bug_Uncommon("U027", "Dartboard" ),
    new Bug_Uncommon("U028", "Golden River" ),
    new Bug_Uncommon("U029", "Gift Violet" ),
    new Bug_Uncommon("U030", "Ocean Dusk" ),
    new Bug_Uncommon("U031", "Mystic Wave" ),
    new Bug_Uncommon("U032", "Morning Dew" )
    };
    }
}
