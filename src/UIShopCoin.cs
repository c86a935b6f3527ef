/*
 * Runs the coin shop screen. It reads the in-app product list from remote config and sorts the
 * entries by type into a bit-coin page, a sun-coin page and a no-ads item. It then writes each
 * entry's price, amount and name into fixed UI slots. Init must run before ResetUIShopCoin or any
 * button animation, because it builds the ordered button list those methods index into. A buy
 * press waits for the loading overlay and then asks the IAP controller to buy. On success,
 * BuyIAPProduct credits the currency, animates the balance text, saves and closes the overlay.
 * Restored purchases go through the same crediting path, one product at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DoozyUI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class UIShopCoin : MonoBehaviour
{
    #region class Reciept

	/// <summary>
	/// Holds a store name, a transaction id and a payload. The parameterless constructor fills all
	/// three with empty strings rather than leaving them null.
	/// </summary>
	public class Receipt
	{
		public String Store;

		public string TransactionID;

		public string Payload;

		public Receipt()
		{
			this.Store = (this.TransactionID = (this.Payload = string.Empty));
		}

		public Receipt(string store, string transactionID, string payload)
		{
			this.Store = store;
			this.TransactionID = transactionID;
			this.Payload = payload;
		}
	}

	#endregion
    

	/// <summary>
	/// Assigned in Awake, so other code can reach the shop only after this object has awoken; a
	/// later instance replaces an earlier one.
	/// </summary>
	public static UIShopCoin Instance;

	public Text txtBitCoin;

	public Text txtSunCoin;

	public GameObject ContentView;

	public Button btnBuyCoin;

	public Button btnBuyCoin1;

	public Button btnBuyCoin2;

	public Button btnBuyCoin3;

	public Button btnBuySun;

	public Button btnBuySun1;

	public Button btnBuySun2;

	public Button btnBuySun3;

	public GameObject ItemSingCoin;

	public GameObject ItemSingCoin1;

	public GameObject ItemSingCoin2;

	public GameObject ItemSingCoin3;

	public GameObject ItemSun;

	public GameObject ItemSun1;

	public GameObject ItemSun2;

	public GameObject ItemSun3;

	public Button btnBitCoin;

	public Button btnSunCoin;

	public Button btnBack;

	public GameObject ItemRemoveAds;

	public Button btnRemoveAds;

	public Button btnRestore;

	/// <summary>
	/// Type "0" entries from the remote list, rebuilt by both Init and ResetUIShopCoin;
	/// _listSunCoin holds type "1" entries the same way.
	/// </summary>
	public List<IAP> _listBitCoin;

	public List<IAP> _listSunCoin;

	/// <summary>
	/// Store id of the type "2" entry; if several type "2" entries exist, the last one in the list
	/// wins.
	/// </summary>
	public string _NoAdsID;

	public string _NoAdsValue;

	private bool _isActive;

	/// <summary>
	/// Order is fixed by Init: 0 back, 1 sun tab, 2 bit-coin tab, then the buy buttons actually
	/// filled, then remove-ads and restore. The Ani* methods treat the index as a position in this
	/// list.
	/// </summary>
	private List<Button> _listButton;

	private IAPItemList APItemList;

	/// <summary>
	/// Gates that drop new press or release tweens while the previous one of the same kind is still
	/// running.
	/// </summary>
	private bool _isBtnUpDone = true;

	private bool _isBtnDownDone = true;

	/// <summary>
	/// Duration in seconds of the press and release scale tweens.
	/// </summary>
	private float timetool = 0.2f;

	private GameObject interfaceCoin;

	private GameObject btnBackOb;

	public UIElement ThisUiElement;

	private void Awake()
	{
		UIShopCoin.Instance = this;
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
		ThisUiElement.Show(false);
	}

	public void Hide()
	{
		this.ThisUiElement.Hide(false);
	}

	public void Init()
	{
		this._listButton = new List<Button> ();
		this.APItemList = FirebaseRemoteController.Instance.GetAPItemListFromFireBase();
		this._listBitCoin = new List<IAP> ();
		this._listSunCoin = new List<IAP> ();
		for (int i = 0; i < this.APItemList.itemList.Count; i++)
		{
			// Type codes: "0" goes to the bit-coin page, "1" to the sun page, "2" is the no-ads
			// product.
			if (this.APItemList.itemList [i].type == "0") {
				this._listBitCoin.Add (this.APItemList.itemList [i]);
			}
			if (this.APItemList.itemList [i].type == "1") {
				this._listSunCoin.Add (this.APItemList.itemList [i]);
			}
			if (this.APItemList.itemList [i].type == "2") {
				this._NoAdsID = this.APItemList.itemList [i].storeID;
				// Falls back to the remote price plus a dollar sign, for example "0.99$". The
				// store's localized price replaces it whenever the IAP controller returns one.
				string text = this.APItemList.itemList [i].price + "$";
				string localizedPrice = UnityIAPController.Instance.GetLocalizedPrice (this._NoAdsID);
				if (localizedPrice != null) {
					text = localizedPrice;
				}
                this._NoAdsValue = text;
			}
		}
        // Index 0 animates the back button's first child rather than the button itself, so that
        // child's scale is reset here.
        btnBack.transform.GetChild(0).gameObject.transform.localScale = Vector3.one;
		this._listButton.Add (btnBack);
		this._listButton.Add (btnSunCoin);
		this._listButton.Add (btnBitCoin);
        // Child 1 of each buy button is its price label; child 1 and child 2 of each item are its
        // amount and name labels.
        btnRemoveAds.transform.GetChild(1).gameObject.GetComponent<Text>().text = this._NoAdsValue;
		for (int j = 0; j < this._listBitCoin.Count; j++)
		{
			string text2 = this._listBitCoin [j].price + "$";
			string localizedPrice2 = UnityIAPController.Instance.GetLocalizedPrice (this._listBitCoin [j].storeID);
			if (localizedPrice2 != null) {
				text2 = localizedPrice2;
			}
			// Formats the amount with group separators, for example "1500" becomes "1,500" in an
			// English culture. int.Parse throws if the remote value is not a whole number.
			string text3 = int.Parse (this._listBitCoin [j].value).ToString("n0");
			// Only the first four entries reach a slot, and later entries are ignored. With three
			// coin and four sun entries, the coin buys take indexes 3 to 5, the sun buys 6 to 9,
			// remove-ads 10 and restore 11.
			switch (j)
			{
			case 0:
				this.btnBuyCoin.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text2;
				this.ItemSingCoin.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text3;
				this.ItemSingCoin.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listBitCoin [j].name;
				this._listButton.Add (this.btnBuyCoin);
				break;
			case 1:
				this.btnBuyCoin1.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text2;
				this.ItemSingCoin1.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text3;
				this.ItemSingCoin1.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listBitCoin [j].name;
				this._listButton.Add (this.btnBuyCoin1);
				break;
			case 2:
				this.btnBuyCoin2.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text2;
				this.ItemSingCoin2.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text3;
				this.ItemSingCoin2.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listBitCoin [j].name;
				this._listButton.Add (this.btnBuyCoin2);
				break;
			case 3:
				// The fourth coin buy button is switched on here, only when a fourth coin entry
				// exists.
				this.btnBuyCoin3.gameObject.SetActive (true);
				this.btnBuyCoin3.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text2;
				this.ItemSingCoin3.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text3;
				this.ItemSingCoin3.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listBitCoin [j].name;
				this._listButton.Add (this.btnBuyCoin3);
				break;
			}
		}
		for (int k = 0; k < this._listSunCoin.Count; k++)
		{
			string text4 = this._listSunCoin [k].price + "$";
			string localizedPrice3 = UnityIAPController.Instance.GetLocalizedPrice (this._listSunCoin [k].storeID);
			if (localizedPrice3 != null) {
				text4 = localizedPrice3;
			}
			string text5 = int.Parse (this._listSunCoin [k].value).ToString("n0");
			switch (k)
			{
			case 0:
				this.btnBuySun.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text4;
				this.ItemSun.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text5;
				this.ItemSun.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listSunCoin [k].name;
				this._listButton.Add (this.btnBuySun);
				break;
			case 1:
				this.btnBuySun1.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text4;
				this.ItemSun1.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text5;
				this.ItemSun1.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listSunCoin [k].name;
				this._listButton.Add (this.btnBuySun1);
				break;
			case 2:
				this.btnBuySun2.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text4;
				this.ItemSun2.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text5;
				this.ItemSun2.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listSunCoin [k].name;
				this._listButton.Add (this.btnBuySun2);
				break;
			case 3:
				this.btnBuySun3.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text4;
				this.ItemSun3.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text5;
				this.ItemSun3.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listSunCoin [k].name;
				this._listButton.Add (this.btnBuySun3);
				break;
			}
		}
		// Appended after the variable-length buy buttons, so their indexes depend on how many
		// entries of each type arrived.
		this._listButton.Add (this.btnRemoveAds);
		this._listButton.Add (this.btnRestore);

		//Fix Offsetposition
		this.interfaceCoin = this.gameObject.transform.GetChild(0).gameObject;
		// Shifts the panel right and, two lines below, the back button left, each by 0.4 of the
		// start-game offset. Every extra call to Init shifts them again and appends the buttons
		// again.
		this.interfaceCoin.transform.SetLocalPositionX(this.interfaceCoin.transform.localPosition.x + StartGameManager.Instance.offsetPos.x * 0.4f);

		// The back button object is reached by position: the third child of this object, then that
		// child's third child.
		this.btnBackOb = this.gameObject.transform.GetChild(2).gameObject.transform.GetChild(2).gameObject;
		this.btnBackOb.transform.SetLocalPositionX(this.btnBackOb.transform.localPosition.x - StartGameManager.Instance.offsetPos.x * 0.4f);
	}

	/// <summary>
	/// Refreshes every label from freshly fetched remote data without touching _listButton. It also
	/// restores button scales and reopens both tween gates.
	/// </summary>
	public void ResetUIShopCoin()
	{
		foreach (Button current in this._listButton) {
			current.transform.localScale = Vector3.one;
		}
		// Index 0 is the back button, whose first child is the part the press animation scales.
		this._listButton [0].transform.GetChild (0).gameObject.transform.localScale = Vector3.one;
		this.UpdateTextCoin ();
		this._isBtnUpDone = true;
		this._isBtnDownDone = true;
		this._isActive = true;
		this.APItemList = FirebaseRemoteController.Instance.GetAPItemListFromFireBase();
		this._listBitCoin = new List<IAP> ();
		this._listSunCoin = new List<IAP> ();
		for (int i = 0; i < this.APItemList.itemList.Count; i++)
		{
			if (this.APItemList.itemList [i].type == "0") {
				this._listBitCoin.Add (this.APItemList.itemList [i]);
			}
			if (this.APItemList.itemList [i].type == "2") {
				this._NoAdsID = this.APItemList.itemList [i].storeID;
				string text = this.APItemList.itemList [i].price + "$";
				string localizedPrice = UnityIAPController.Instance.GetLocalizedPrice (this._NoAdsID);
				if (localizedPrice != null) {
					text = localizedPrice;
				}
				this._NoAdsValue = text;
                btnRemoveAds.transform.GetChild(1).gameObject.GetComponent<Text>().text = this._NoAdsValue;
			}
		}
		// Sun entries are gathered in a separate pass, but they keep the same relative order as in
		// Init, so slots match the buttons Init added.
		for (int j = 0; j < this.APItemList.itemList.Count; j++)
		{
			if (this.APItemList.itemList [j].type == "1") {
				this._listSunCoin.Add (this.APItemList.itemList [j]);
			}
		}
		for (int k = 0; k < this._listBitCoin.Count; k++)
		{
			string text2 = this._listBitCoin [k].price + "$";
			string localizedPrice2 = UnityIAPController.Instance.GetLocalizedPrice (this._listBitCoin [k].storeID);
			if (localizedPrice2 != null) {
				text2 = localizedPrice2;
			}
			string text3 = int.Parse (this._listBitCoin [k].value).ToString("n0");
			switch (k)
			{
			case 0:
				this.btnBuyCoin.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text2;
				this.ItemSingCoin.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text3;
				this.ItemSingCoin.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listBitCoin [k].name;
				break;
			case 1:
				this.btnBuyCoin1.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text2;
				this.ItemSingCoin1.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text3;
				this.ItemSingCoin1.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listBitCoin [k].name;
				break;
			case 2:
				this.btnBuyCoin2.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text2;
				this.ItemSingCoin2.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text3;
				this.ItemSingCoin2.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listBitCoin [k].name;
				break;
			case 3:
				this.btnBuyCoin3.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text2;
				this.ItemSingCoin3.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text3;
				this.ItemSingCoin3.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listBitCoin [k].name;
				break;
			}
		}
		for (int l = 0; l < this._listSunCoin.Count; l++)
		{
			string text4 = this._listSunCoin [l].price + "$";
			string localizedPrice3 = UnityIAPController.Instance.GetLocalizedPrice (this._listSunCoin [l].storeID);
			if (localizedPrice3 != null) {
				text4 = localizedPrice3;
			}
			string text5 = int.Parse (this._listSunCoin [l].value).ToString("n0");
			switch (l)
			{
			case 0:
				this.btnBuySun.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text4;
				this.ItemSun.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text5;
				this.ItemSun.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listSunCoin [l].name;
				break;
			case 1:
				this.btnBuySun1.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text4;
				this.ItemSun1.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text5;
				this.ItemSun1.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listSunCoin [l].name;
				break;
			case 2:
				this.btnBuySun2.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text4;
				this.ItemSun2.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text5;
				this.ItemSun2.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listSunCoin [l].name;
				break;
			case 3:
				this.btnBuySun3.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text4;
				this.ItemSun3.transform.GetChild (1).gameObject.GetComponent<Text> ().text = text5;
				this.ItemSun3.transform.GetChild (2).gameObject.GetComponent<Text> ().text = this._listSunCoin [l].name;
				break;
			}
		}
	}

	/// <summary>
	/// Both labels show the same balance from PanelButton, formatted with group separators.
	/// </summary>
	public void UpdateTextCoin()
	{
        txtBitCoin.text = PanelButton.Instance.GetCurrentC().ToString("n0");
        txtSunCoin.text = PanelButton.Instance.GetCurrentC().ToString("n0");
	}

	public void OnIAPPremiumBuyCallback(string iapID)
	{
		
	}

	/// <summary>
	/// Marks the shop inactive and halts every running tween before handing control to panel button
	/// 0.
	/// </summary>
	public void ButtonBack()
	{
		this._isActive = false;
		StartGameManager.Instance.ForceStopAllLeanTween ();
		PanelButton.Instance.onClickButton(0);
	}

	public void ButtonBitCoin()
	{
		// Slides the content strip to x 0 to show the bit-coin page; ButtonSunCoin slides it to
		// -1600 for the sun page, each in 0.1 seconds.
		LeanTween.moveLocalX (this.ContentView, 0f, 0.1f);
	}

	public void ButtonSunCoin()
	{
		LeanTween.moveLocalX (this.ContentView, -1600f, 0.1f);
	}

	/// <summary>
	/// btnNumber indexes the full remote item list, not _listButton or a per-type list. With
	/// entries [coin A, coin B, sun A], a value of 2 buys sun A.
	/// </summary>
	public void ButtonBuy(int btnNumber)
	{
		StartGameManager.Instance.skipShowAdsPopUp = true;
		StartCoroutine(StartIAPPurchase(this.APItemList.itemList[btnNumber].storeID));
		
	}

	/// <summary>
	/// Plays the tap sound and shrinks the pressed button to 0.8 of its size. A second press is
	/// ignored until the tween's completion callback sets the flag back.
	/// </summary>
	public void AniButtonDown(int btnNumber)
	{
		if (this._isBtnDownDone == false) {
			return;
		}
		this._isBtnDownDone = false;
		MusicGameController.Instance.PlaySoundOneShort ("sfx_button_tap", 1f);
		if (btnNumber != 0) {
			LeanTween.scale (this._listButton [btnNumber].gameObject, Vector3.one * 0.8f, this.timetool).setEaseOutQuart ().setOnComplete (delegate {
				this._isBtnDownDone = true;
			});
		} else {
			LeanTween.scale (this._listButton [btnNumber].gameObject.transform.GetChild (0).gameObject, Vector3.one * 0.8f, this.timetool).setEaseOutQuart ().setOnComplete (delegate {
				this._isBtnDownDone = true;
			});
		}
		// The two tab buttons, at indexes 1 and 2, also switch pages on press.
		switch (btnNumber)
		{
		case 1:
			this.ButtonSunCoin ();
			break;
		case 2:
			this.ButtonBitCoin ();
			break;
		}
	}

	/// <summary>
	/// Scales the button back to full size under its own gate, mirroring AniButtonDown.
	/// </summary>
	public void AniButtonUp(int btnNumber)
	{
		if (this._isBtnUpDone == false) {
			return;
		}
		if (btnNumber != 0) {
			this._isBtnUpDone = false;
			LeanTween.scale (this._listButton [btnNumber].gameObject, Vector3.one, this.timetool).setEaseOutQuart ().setOnComplete (delegate {
				this._isBtnUpDone = true;
			});
		} else {
			this._isBtnUpDone = false;
			LeanTween.scale (this._listButton [btnNumber].gameObject.transform.GetChild (0).gameObject, Vector3.one, this.timetool).setEaseOutQuart ().setOnComplete (delegate {
				this._isBtnUpDone = true;
			});
		}
	}

	/// <summary>
	/// Applies a restored purchase without crediting coins; only a match with the no-ads id changes
	/// anything, by removing the no-ads button.
	/// </summary>
	public void AutoRestore(string id) {

		Product product = UnityIAPController.Instance.GetProduct(id);
		string transactionRecipt = product.receipt;
		string text = product.metadata.isoCurrencyCode;
		// Converts the localized price to hundredths, truncating toward zero, so 0.99 becomes 99.
		int iapPricePoint = Decimal.ToInt32(product.metadata.localizedPrice * 100m);

		if (_NoAdsID == id) {
			PanelButton.Instance.RemoveBtnNoAds();
		}
	}


	/// <summary>
	/// Credits a completed purchase. The no-ads id sets the saved flag and removes its button. Any
	/// other id credits the value of every remote entry with that store id. Then it saves and
	/// closes the loading overlay.
	/// </summary>
	public void BuyIAPProduct(string id) {

		Product product = UnityIAPController.Instance.GetProduct(id);

		string transactionRecipt = product.receipt;

		string text = product.metadata.isoCurrencyCode;

		int iapPricePoint = Decimal.ToInt32(product.metadata.localizedPrice * 100m);

		Debug.Log("<=====##### BuyIAPProduct : " + _NoAdsID + "/" + id);

		float time = 0.5f;

		if (_NoAdsID == id) {
			SaveGameManager.SaveDataGame._IsNoAds = true;
			if (SaveGameManager.SaveDataGame._IsNoAds) {
				PanelButton.Instance.RemoveBtnNoAds ();
			}
		} else {
			for (int i = 0; i < this.APItemList.itemList.Count; i++) {
				if (this.APItemList.itemList [i].storeID.Equals (id)) {
					if (this.APItemList.itemList [i].type.Equals ("0")) {
						// A type "0" purchase animates the sun label instead of the bit-coin label
						// when the sun cost feature is enabled.
						if (GameDefineConstant.Instance.currentCostIsSun == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE) {
							PanelButton.Instance.AddcurrentC (DesignHelper.ExcelToInt (this.APItemList.itemList [i].value));
							// The tween starts from the number currently shown and runs linearly
							// for 0.5 seconds to the new balance. For example, 1,000 plus 500
							// counts up to 1500, and the purchase sound plays on each update step.
							float b = float.Parse (this.txtSunCoin.text);
							LeanTween.value (b, PanelButton.Instance.GetCurrentC (), time).setEaseLinear ().setOnUpdate (delegate(float value) {
								float num = value;
								
								this.txtSunCoin.text = ((int)num).ToString ();
								MusicGameController.Instance.PlaySoundOneShort ("sfx_purchase_done", 1f);
								
							});

						} else {
							PanelButton.Instance.AddcurrentC (DesignHelper.ExcelToInt (this.APItemList.itemList [i].value));
							float a = float.Parse (this.txtBitCoin.text);
							LeanTween.value (a, PanelButton.Instance.GetCurrentC (), time).setEaseLinear ().setOnUpdate (delegate(float value) {
								float num = value;
								
								this.txtBitCoin.text = ((int)num).ToString ();
								MusicGameController.Instance.PlaySoundOneShort ("sfx_purchase_done", 1f);
								
							});
						}
					} else if (this.APItemList.itemList [i].type.Equals ("1")) {
						PanelButton.Instance.AddcurrentC (DesignHelper.ExcelToInt (this.APItemList.itemList [i].value));
						float c = float.Parse (this.txtSunCoin.text);
						LeanTween.value (c, PanelButton.Instance.GetCurrentC (), time).setEaseLinear ().setOnUpdate (delegate(float value) {
							float num = value;
							
							this.txtSunCoin.text = ((int)num).ToString ();
							MusicGameController.Instance.PlaySoundOneShort ("sfx_purchase_done", 1f);
							
						});

					}
				}
			}
		}
		Debug.Log("<=====##### Out EndWaiting EndWaiting: ");
		// Saving happens before the overlay closes, so the credited balance and no-ads flag are
		// stored even if nothing else follows.
		SaveGameManager.SaveGame ();
		LoadingWaiting.Instance.EndWaiting ();
	}

	/// <summary>
	/// Starts the loading overlay and waits, one frame at a time, until it stops playing, then
	/// starts the purchase. Success routes to BuyIAPProduct, which closes the overlay. Failure
	/// closes the overlay directly.
	/// </summary>
	private IEnumerator StartIAPPurchase(string productId)
	{
		
		LoadingWaiting.Instance.StartWaiting ();
		while (LoadingWaiting.Instance._playing) {
			yield return null;
		}
		UnityIAPController.Instance.BuyProductID(productId,(string suscess) => {
			Debug.Log("<-- StartIAPPurchase -->" + productId);
			BuyIAPProduct(productId);
		}, (string suscess, string reason) => {
			LoadingWaiting.Instance.EndWaiting ();
		});
		// Hides the no-coins popup right after the purchase request is made, without waiting for
		// its result.
		if (UINoCoins.Instance._isActive) {
			UINoCoins.Instance.MoveOutUI ();
		}
		yield return null;
	
	}

	/// <summary>
	/// Restores past purchases: each restored product goes through BuyIAPProduct, while per-product
	/// failures are ignored. Both the finish callback and the error callback close the loading
	/// overlay.
	/// </summary>
	private IEnumerator StartIAPRestore()
	{
		LoadingWaiting.Instance.StartWaiting ();
		while (LoadingWaiting.Instance._playing) {
			yield return null;
		}
		UnityIAPController.Instance.RestorePurchases((string productId) => {
			BuyIAPProduct(productId);
		}, (string productId, string reason) => {
		},(bool result) => {
			LoadingWaiting.Instance.EndWaiting();
		}, (string errorMessage) =>{
			LoadingWaiting.Instance.EndWaiting();
		});
		// Hides the no-coins popup if either it or the in-game panel is active.
		if (UINoCoins.Instance._isActive || PanelInGame.Instance._isActive) {
			UINoCoins.Instance.MoveOutUI ();
		}
	}
}
