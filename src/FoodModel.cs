/*
 * Controls one food pickup on the play field. Init makes a normal food (type 0) and InitAnimation
 * an animated one (type 1), both with exp 1 and size 84. While a collider named by an id below 100
 * overlaps the food in a running game, CheckFoodCollider lets that bug eat it if the bug is alive
 * and not jumping. The food then tweens, shrinks and turns transparent, its exp leaves its grid
 * cell's sumExp, and the bug gains foodExp. Normal food moves to a random spot in its cell and
 * comes back four seconds later. Animated food destroys itself one second after its tween ends.
 */
using MEC;
using UnityEngine;

public class FoodModel : MonoBehaviour
{
	public int foodID { get; set; }

	public int foodType { get; set; }

	public GameObject foodObj { get; set; }

	public int foodState { get; set; }

	public float foodExp { get; set; }

	public float foodSize { get; set; }

	public SpriteRenderer foodRenderer { get; set; }

	/// <summary>
	/// Stays false until Init or InitAnimation runs, so triggers that fire before setup are
	/// ignored.
	/// </summary>
	public bool _isInit;

	public int row { get; set; }

	public int column { get; set; }

	private void OnTriggerStay2D(Collider2D other)
	{
		// foodState 1 means the food is eaten and waiting to respawn or be destroyed. A stopped
		// game, or one that has not finished initialising, also blocks eating.
		if (!_isInit || foodState == 1 || PlayerController.Instance._isStopGame || !PlayerController.Instance.Inited)
		{
			return;
		}
		// Bug colliders are named by their listPosition index. Names that do not parse, or that
		// are 100 or above, are skipped.
		if (int.TryParse(other.name, out var result) && result < 100)
		{
			CheckFoodCollider(result);
		}
	}

	public void CheckFoodCollider(int bugID)
	{
		BugPositonModel bugPositonModel = PlayerController.Instance.listPosition[bugID];
		// Dead or jumping bugs cannot eat.
		if (bugPositonModel.character.YouDie || bugPositonModel.character.Jumped)
		{
			return;
		}
		if (foodType == 0)
		{
			if (bugPositonModel.character.BugType == 0)
			{
				MusicGameController.Instance.PlaySoundOneShort("sfx_food");
			}
			// AutoRandomPlace waits for the 1.5-second move to finish, so a normal food becomes
			// edible again about 5.5 seconds after it is eaten.
			LeanTween.move(foodObj, bugPositonModel.character.transform.position, 1.5f).setEaseOutExpo().setOnComplete(delegate
			{
				AutoRandomPlace();
			});
			// With the destroy effect enabled the shrink gets 0.8 instead of 0.1. Either way, its
			// callback sets the renderer's alpha to 0.
			if (GameDefineConstant.Instance.foodDestroyEff == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
			{
				Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(foodObj, 0f, 0.8f, delegate
				{
					SpriteRenderer spriteRenderer2 = foodRenderer;
					Color color = spriteRenderer2.color;
					color.a = 0f;
					spriteRenderer2.color = color;
				}));
			}
			else
			{
				Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(foodObj, 0f, 0.1f, delegate
				{
					SpriteRenderer spriteRenderer = foodRenderer;
					Color color2 = spriteRenderer.color;
					color2.a = 0f;
					spriteRenderer.color = color2;
				}));
			}
			// Setting foodState to 1 blocks further triggers, so one food feeds only one bug until
			// it comes back.
			foodState = 1;
			ExpNomalListDown();
			bugPositonModel.character.Uplevel(foodExp);
		}
		else if (foodType == 1)
		{
			if (bugPositonModel.character.BugType == 0)
			{
				MusicGameController.Instance.PlaySoundOneShort("sfx_food_big");
			}
			// Animated food never respawns: one second after its move ends, it is removed from
			// both manager lists and destroyed.
			LeanTween.move(foodObj, base.transform.position, 1.5f).setEaseOutExpo().setOnComplete(delegate
			{
				Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(1f, delegate
				{
					DestroyYouSeft();
				}));
			});
			if (GameDefineConstant.Instance.foodDestroyEff == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
			{
				Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(foodObj, 0f, 0.8f, delegate
				{
					SpriteRenderer spriteRenderer3 = foodRenderer;
					Color color3 = spriteRenderer3.color;
					color3.a = 0f;
					spriteRenderer3.color = color3;
				}));
			}
			else
			{
				Timing.RunCoroutine(GameObjectHelper.Instance.ScaleSizeDownCoro(foodObj, 0f, 0.1f, delegate
				{
					SpriteRenderer spriteRenderer2 = foodRenderer;
					Color color2 = spriteRenderer2.color;
					color2.a = 0f;
					spriteRenderer2.color = color2;
				}));
			}
			foodState = 1;
			ExpNomalListDown();
			bugPositonModel.character.Uplevel(foodExp);
		}
	}

	public void Init(GameObject foodObj)
	{
		foodID = FoodManager.Instance.getFoodId();
		foodType = 0;
		foodState = 0;
		this.foodObj = foodObj;
		foodExp = 1f;
		foodSize = 84f;
		foodRenderer = foodObj.GetComponent<SpriteRenderer>();
		_isInit = true;
	}

	public void InitAnimation(GameObject foodObj)
	{
		foodID = FoodManager.Instance.getFoodId();
		foodType = 1;
		foodState = 0;
		this.foodObj = foodObj;
		foodExp = 1f;
		foodSize = 84f;
		foodRenderer = foodObj.GetComponent<SpriteRenderer>();
		_isInit = true;
	}

	public void DestroyYouSeft()
	{
		FoodManager.Instance._listFoodAni.Remove(this);
		FoodManager.Instance._listFood.Remove(this);
		Object.Destroy(foodObj);
	}

	public void DestroyDelayTime(float timeKill = 15f)
	{
		Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(timeKill, delegate
		{
			FoodManager.Instance._listFoodAni.Remove(this);
			FoodManager.Instance._listFood.Remove(this);
			Object.Destroy(foodObj);
		}));
	}

	public void ExpNomalListDown()
	{
		// Pairs with ExpNomalListUp. A cell holding two uneaten foods of exp 1 has sumExp 2, which
		// drops to 1 while one of them is eaten and returns to 2 when it comes back.
		SearchFoodManager.Instance.MatrixSearchFood[row, column].sumExp -= foodExp;
	}

	public void ExpNomalListUp()
	{
		SearchFoodManager.Instance.MatrixSearchFood[row, column].sumExp += foodExp;
	}

	public void AutoRandomPlace()
	{
		// The food gets a new random point inside the same cell. It stays transparent with
		// foodState 1 until the 4-second delay restores alpha 1, unit scale and the cell's exp.
		base.transform.position = SearchFoodManager.Instance.MatrixSearchFood[row, column].RandomVector();
		Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(4f, delegate
		{
			foodState = 0;
			SpriteRenderer component = foodObj.GetComponent<SpriteRenderer>();
			Color color = component.color;
			color.a = 1f;
			component.color = color;
			base.transform.localScale = Vector3.one;
			ExpNomalListUp();
		}));
	}
}
