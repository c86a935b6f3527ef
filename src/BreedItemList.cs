using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Breed table: one Breed row per creature, in the order PanelShiftBug.BreadItemList reads the
/// columns (C001-C060, U001-U032, R001-R020, E001-E010, L001-L005). The cell at a row and column
/// names the result of breeding the row's creature with the column's; PanelShiftBug.CheckSuccess
/// reads only its first letter, the result's rarity (C, U, R, E or L), and an empty cell means the
/// pair cannot breed.
/// The design's values for this table are not in the project. Until they are, the table is built
/// by a plain rule instead: every pair can breed, and the cell is the letter of the higher of the
/// two creatures' rarities, taken from the skin design tables. C000 is not read and stays empty.
/// </summary>
public class BreedItemList : ScriptableObject
{
    public List<Breed> itemList;

    public BreedItemList()
    {
        itemList = new List<Breed>();

        // Creature ids in column order, with each one's rarity (0 common to 4 legendary). The
        // Breed fields are named after these ids.
        List<string> ids = new List<string>();
        List<int> rares = new List<int>();
        foreach (Bug_Common item in new Bug_CommonItemList().itemList) { ids.Add(item.ID); rares.Add(0); }
        foreach (Bug_Uncommon item in new Bug_UncommonItemList().itemList) { ids.Add(item.ID); rares.Add(1); }
        foreach (Bug_Rare item in new Bug_RareItemList().itemList) { ids.Add(item.ID); rares.Add(2); }
        foreach (Bug_Epic item in new Bug_EpicItemList().itemList) { ids.Add(item.ID); rares.Add(3); }
        foreach (Bug_Legendary item in new Bug_LegendaryItemList().itemList) { ids.Add(item.ID); rares.Add(4); }

        for (int row = 0; row < ids.Count; row++)
        {
            Breed breed = new Breed();
            breed.C000 = string.Empty;
            for (int col = 0; col < ids.Count; col++)
            {
                // The id of the rarer creature of the pair starts with the result's rarity letter.
                string rarer = rares[row] >= rares[col] ? ids[row] : ids[col];
                typeof(Breed).GetField(ids[col]).SetValue(breed, rarer.Substring(0, 1));
            }
            itemList.Add(breed);
        }
    }
}
