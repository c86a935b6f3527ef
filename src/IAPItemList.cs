/*
 * Defines a nine-field store product row and a ScriptableObject listing nine products: four coin
 * packs, four sun packs and one no-ads entry. Each row repeats one product string for storeID,
 * appleID and googleID.
 */
using System.Collections.Generic;

[System.Serializable]
public class IAP
{
	public string num;
	public string storeID;
	public string appleID;
	public string googleID;
	public string typeProduct;
	public string type;
	public string value;
	public string price;
	public string name;

	public IAP()
	{

	}

	public IAP(string num, string storeID, string appleID, string googleID, string typeProduct, string type, string value, string price, string name)
	{
		this.num = num;
		this.storeID = storeID;
		this.appleID = appleID;
		this.googleID = googleID;
		this.typeProduct = typeProduct;
		this.type = type;
		this.value = value;
		this.price = price;
		this.name = name;
	}
}

public class IAPItemList : UnityEngine.ScriptableObject
{
    public List<IAP> itemList;
    public IAPItemList()
    {
      // Rows 1–8 share typeProduct "0" and split by type, "0" for the coin packs and "1" for the
      // sun packs, with value rising from 80 to 2500; row 9 alone uses typeProduct "1", type "2"
      // and value "0". Prices need a decimal parse, since ExcelToInt would turn "0.99" into 0.
      itemList = new List<IAP>();
		itemList.Add(new IAP("1","wee_coin_1","wee_coin_1","wee_coin_1","0","0","80","0.99","Coin Pack 1"));
		itemList.Add(new IAP("2","wee_coin_2","wee_coin_2","wee_coin_2","0","0","500","4.99","Coin Pack 2"));
		itemList.Add(new IAP("3","wee_coin_3","wee_coin_3","wee_coin_3","0","0","1200","9.99","Coin Pack 3"));
		itemList.Add(new IAP("4","wee_coin_4","wee_coin_4","wee_coin_4","0","0","2500","19.9","Coin Pack 4"));
		itemList.Add(new IAP("5","wee_sun_1","wee_sun_1","wee_sun_1","0","1","80","0.99","Sun Pack 1"));
		itemList.Add(new IAP("6","wee_sun_2","wee_sun_2","wee_sun_2","0","1","500","4.99","Sun Pack 2"));
		itemList.Add(new IAP("7","wee_sun_3","wee_sun_3","wee_sun_3","0","1","1200","9.99","Sun Pack 3"));
		itemList.Add(new IAP("8","wee_sun_4","wee_sun_4","wee_sun_4","0","1","2500","19.99","Sun Pack 4"));
		itemList.Add(new IAP("9","wee_noads","wee_noads","wee_noads","1","2","0","2.99","Ads"));
  }
}
