/*
 * Creates and tracks the food pieces that bugs eat. Init reads the scale, speed, camera and size
 * values from the first FoodValueItemList entry and sets the food count. AddFood then scatters map
 * food from the tagged templates, while FoodDieAction and FoodJumpAction spawn food at a bug and
 * fling it outward. Every piece is appended to _listFood, and FoodDieAction reads IDs as indexes
 * into that list, so a piece's ID must match its position there. Pieces spawned from bugs are also
 * kept in _listFoodAni, start in state 1 and are switched to state 0 once they settle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MEC;
using System.Globalization;

public class FoodManager : MonoBehaviour
{
    public static FoodManager Instance;
    FoodValueItemList foodValueItemList;
    public FoodValue foodValue;
    public FoodValueModel foodValueModel;
    public GameObject FoodTemp;
    public GameObject FoodAni;
    public GameObject[] listFoodTemp;
    public List<FoodModel> _listFood;
    public int _totalFood;
    float MaxRandomPlace;
    float MinRandomPlace;
    float placeNumber=8;

    public List<FoodModel> _listFoodAni = new List<FoodModel>();

    private void Awake()
    {
        Instance = this;
    }
    public void Init() {
        // AddFood picks indexes 0 to 9 from this array, so at least ten objects must carry the
        // tag.
        listFoodTemp = GameObject.FindGameObjectsWithTag("foodTemp");
        foodValueItemList = new FoodValueItemList();
        foodValue = foodValueItemList.itemList[0];
        foodValueModel = new FoodValueModel();
        foodValueModel.Scale = float.Parse(foodValue.Scale, CultureInfo.InvariantCulture);
        foodValueModel.Speed = float.Parse(foodValue.Speed, CultureInfo.InvariantCulture);
        foodValueModel.Camera = float.Parse(foodValue.Camera, CultureInfo.InvariantCulture);
        foodValueModel.FoodSize = float.Parse(foodValue.FoodSize, CultureInfo.InvariantCulture);

        _listFood = new List<FoodModel>();
        _listFoodAni = new List<FoodModel>();
        // The remote limit replaces _totalFood only when online is disabled. Either way, the count
        // is then raised to at least 50.
        if (QualitySettingManager.Instance.IsDisableOnline()){
            _totalFood = FirebaseRemoteController.Instance.Get_Optimize_LimitFood();
        }
        if (_totalFood < 50)
        {
            _totalFood = 50;
        }
    }

    /// <summary>
    /// Spawns foodOneBug hidden pieces parented to the bug at its origin and appends their IDs to
    /// ListFoodId, so FoodDieAction can later show and scatter them.
    /// </summary>
    public void AddFoodForBug(Transform transformBug,ref List<int> ListFoodId,int foodOneBug=10,int levelBug = 0) {
        for (int i = 0; i < foodOneBug; i++)
        {
            GameObject temp = Instantiate(FoodAni, transformBug.position, FoodAni.transform.rotation);
            temp.transform.SetParent(transformBug);

            temp.name = "FoodAni " + i;
            temp.transform.SetLocalPositionZ(0f);
            temp.transform.SetLocalPositionX(0f);
            temp.transform.SetLocalPositionY(0f);
            FoodModel item = temp.transform.GetComponent<FoodModel>();
            item.Init(temp);
            item.foodState = 1;
            item.foodType = 1;
            _listFoodAni.Add( item);
            _listFood.Add(item);
            ListFoodId.Add(item.foodID);

            // Stays hidden until FoodDieAction activates it.
            item.foodObj.SetActive(false);
            
        }


    }

    public void AddFood()
    {
        // _totalFood becomes the target list length. For example, with 50 pieces listed and
        // _totalFood at 50, the loop adds indexes 50 to 99. Each call raises the target again by
        // the current count.
        _totalFood = _totalFood +_listFood.Count;
        System.Random r = new System.Random();
        for (int i = _listFood.Count; i < _totalFood; i++)
        {
            
            // Next(0,10) returns 0 to 9, which is the template index.
            int typeFoodTemp = r.Next(0,10);
            FoodTemp = listFoodTemp[typeFoodTemp];
            // x and y are drawn separately, so the food is spread over the map. It keeps that
            // position after the Z reset.
            GameObject temp = Instantiate(FoodTemp, new Vector3(r.Next(-1000, 1000), r.Next(-1000, 1000), 0f), FoodTemp.transform.rotation);
            temp.transform.SetParent(transform);

            temp.name = "FoodNomal " + i;
            temp.transform.SetLocalPositionZ(0f);
            FoodModel item = temp.transform.GetComponent<FoodModel>();
            item.Init(temp);
            _listFood.Add(item);
        }
    }

    public int getFoodId() {
        return _listFood.Count;
    }
    public void FoodDieAction(Character Bugcharacter )
    {
        // The count is dieFood plus the integer part of the scale, minus 1. For example, dieFood
        // 10 and scale 2.5 give 10 + 2 - 1 = 11.
        int foodOnebug = Bugcharacter.dieFood + ((int)Bugcharacter.GetScale() - 1);

        AddFoodForBug(Bugcharacter.transform, ref Bugcharacter.ListFoodId, foodOnebug, 0);

        // Covers every ID the bug holds, including ones added by earlier AddFoodForBug calls, so
        // all of them are shown and scattered here.
        foreach (int FoodId in Bugcharacter.ListFoodId)
        {
            FoodModel foodmodel = _listFood[FoodId];
            foodmodel.foodObj.SetActive(true);
            // Each piece gets an equal share of the bug's exp.
            foodmodel.foodExp = Bugcharacter.BugExp / foodOnebug;
            foodmodel.foodSize = foodmodel.foodSize * Bugcharacter.GetScale();
            FoodStartColor(foodmodel.foodObj);
            // Pieces land up to four times the bug's scale away on each axis.
            float addRandomPlace =  Bugcharacter.GetScale()* 4;
            float RandomPlaceX = UnityEngine.Random.Range(-addRandomPlace, addRandomPlace);
            float RandomPlaceY = UnityEngine.Random.Range(-addRandomPlace, addRandomPlace);
            foodmodel.foodObj.transform.SetLocalPositionZ(0);
            // Reparented to this manager, keeping the world position, so the piece no longer
            // follows the bug.
            foodmodel.foodObj.transform.SetParent(transform);
            Vector2 target = new Vector2(foodmodel.foodObj.transform.position.x + RandomPlaceX, foodmodel.foodObj.transform.position.y+ RandomPlaceY);
            foodmodel.foodObj.transform.localScale = Vector3.one * Bugcharacter.GetScaleDieFood();
            foodmodel.foodObj.transform.SetLocalPositionZ(0f);
            // State 0 is set after 0.1 seconds, while the move tween below runs for a full second.
            Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(0.1f, () => {
                foodmodel.foodState = 0;
            }));


            // After the one-second ease-out move, DestroyDelayTime(15f) is called on the piece.
            LeanTween.move(foodmodel.foodObj, target, 1f).setEaseOutExpo().setOnComplete(()=> {
                foodmodel.DestroyDelayTime(15f);
            });
        }

    }


    /// <summary>
    /// These pieces get no parent. The local X and Y copied from the bug are therefore world
    /// coordinates for them.
    /// </summary>
    public List<FoodModel> GetListFoodForJump(Character Bugcharacter ,int CountFood) {
        List<FoodModel> listFoodJump = new List<FoodModel>();
        for (int i = 0; i < CountFood; i++)
        {
            FoodModel foodmodel;
            
            GameObject temp = Instantiate(FoodAni, Bugcharacter.transform.position, FoodAni.transform.rotation);
            temp.transform.SetLocalPositionZ(0f);
            temp.transform.SetLocalPositionX(Bugcharacter.transform.localPosition.x);
            temp.transform.SetLocalPositionY(Bugcharacter.transform.localPosition.y);
            foodmodel = temp.transform.GetComponent<FoodModel>();
            foodmodel.Init(temp);
            foodmodel.foodState = 1;
            foodmodel.foodType = 1;
            _listFood.Add(foodmodel);
            listFoodJump.Add(foodmodel);
            _listFoodAni.Add(foodmodel);
        }
        return listFoodJump;
    }
    public void FoodJumpAction(Character Bugcharacter) {
        // A jump needs at least 40 exp and a living bug.
        if (Bugcharacter.BugExp < 40 || Bugcharacter.YouDie)
        {
            return;
        }
        // A jump costs 20% of exp, split over 6 + int(scale) pieces. For example, 100 exp at scale
        // 2 gives 20 exp over 8 pieces (2.5 each) with a size factor of 1.4.
        float ExpJump = Bugcharacter.BugExp * 0.2f;
        
        int DieFoodJump =  6 + (int)Bugcharacter.GetScale();
        float ScaleFoodJump = 1 + (Bugcharacter.GetScale()/5) ;

        // Gives one direction per piece, spaced evenly round a circle.
        var listVector = GetVectorCircle(DieFoodJump, Bugcharacter.GetR());
        float timeStopMove = 0.5f;
        List<FoodModel> listFoodJump = GetListFoodForJump(Bugcharacter, DieFoodJump);
        for (int i = 0; i < DieFoodJump; i++)
        {
            FoodModel foodmodel = listFoodJump[i];
            
            foodmodel.foodObj.SetActive(true);
            foodmodel.foodExp = ExpJump / DieFoodJump;
            foodmodel.foodSize = foodmodel.foodSize * ScaleFoodJump;
            FoodStartColor(foodmodel.foodObj);
            
            foodmodel.foodObj.transform.SetLocalPositionZ(0);


            // Each piece travels scale + 4 to scale + 6 along its direction, plus a jitter of up
            // to ±scale on each axis.
            float offRandomPlace = UnityEngine.Random.Range(Bugcharacter.GetScale()+4, Bugcharacter.GetScale() + 6);
            Vector2 vectorCir = listVector[i];
            vectorCir.Normalize();
            Vector2 point = foodmodel.transform.localPosition;



            point = new Vector2((point.x + (vectorCir.x * offRandomPlace)+ (UnityEngine.Random.Range(-1f, 1f)* Bugcharacter.GetScale())),(point.y + (vectorCir.y * offRandomPlace) + (UnityEngine.Random.Range(-1f, 1f) * Bugcharacter.GetScale())));
            foodmodel.foodObj.transform.localScale = Vector3.one * ScaleFoodJump;
            LeanTween.moveLocal(foodmodel.foodObj, point, timeStopMove).setEaseOutExpo().setOnComplete(() => {
                foodmodel.foodState = 0;
                foodmodel.DestroyDelayTime(15f);
            });
        }

        // The exp is taken from the bug after the food is launched, by passing the negative amount
        // to Uplevel.
        Bugcharacter.Uplevel(ExpJump * -1);
    }

    public List<Vector2> GetVectorCircle(int DieFood, float BugR)
    {
        List<Vector2> vectorecircle = new List<Vector2>();
        // Splits the full circle evenly. For example, 8 pieces give 45° steps, which are turned
        // into radians below.
        float angle = 360f / DieFood;
        for (int i = 0; i < DieFood; i++)
        {
            float angleRadian = angle * i * 3.14f / 180;
            float TempX = (Mathf.Cos(angleRadian) * BugR);
            float TempY = (Mathf.Sin(angleRadian) * BugR);
            Vector2 vector = new Vector2(TempX, TempY);
            vectorecircle.Add(vector);
            
        }
        return vectorecircle;
    }
    /// <summary>
    /// Returns sqrt((65536 + 7056 * (BugExp - BugExpDown)) / (DieFoodJump + int(bugScale) - 1) /
    /// 7056). For example, with a difference of 0, DieFoodJump 8 and scale 1, 65536 / 8 = 8192,
    /// then 8192 / 7056 ≈ 1.161, and the square root is about 1.078.
    /// </summary>
    public float GetScaleDieFood(int BugExp,float BugExpDown,int DieFoodJump,float bugScale)
    {
        float dif = BugExp - BugExpDown;
        float m = (65536 + (7056 * dif))/(DieFoodJump + ((int)bugScale -1));
        float m2 = Mathf.Sqrt(m / 7056);
        return m2;
    }


    //Color animation
    public void FoodStartColor(GameObject gameObject) {
        // Restarts the current state of layer 0 at a random normalized time, so pieces that share
        // one animation run out of step.
        Animator foodAnimator = gameObject.GetComponent<Animator>();
        AnimatorStateInfo stateInfo = foodAnimator.GetCurrentAnimatorStateInfo(0);

        foodAnimator.Play(stateInfo.fullPathHash, -1, UnityEngine.Random.Range(0.0f, 1.0f));
    }

}
