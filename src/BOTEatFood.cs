/*
 * Drives a computer-controlled bug that either flees from nearby bugs with equal or greater BugExp
 * or steers toward food. MoveAction chooses the mode each call. When CheckBugBig reports danger, a
 * small Idel/Run state machine moves the bug along a randomized direction from GetNewRunWay.
 * Otherwise getBestList or CheckFoodAni choose a target point in vectorTo. That target becomes
 * motion in steps: vectorToUnreal eases toward vectorTo, MoveToSomeWhere turns the gap into a unit
 * direction in _forceMoveTaget, UpdateVectorMove eases _forceMove toward that, and MainMove
 * applies it.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Main;
using UnityEngine;

public class BOTEatFood : Character
{
    private Vector3 _forceMove = Vector3.zero;
    private Vector3 _forceMoveTaget = Vector3.zero;

    /// <summary>
    /// When true, the food branch of MoveAction returns before moving. Each retarget sets it and
    /// getBestList clears it, so it only stays set after getBestList takes its world-out branch.
    /// </summary>
    bool _isStop = false;
    /// <summary>
    /// False until the first food target is chosen; a dead bug resets it so the next live call
    /// picks a target again.
    /// </summary>
    private bool _isSeted = false;
    /// <summary>
    /// vectorTo is the chosen target, vectorToUnreal a lagging aim point that eases toward it,
    /// vectorFrom the current position with z zeroed, and vectorRunAway the flee direction.
    /// </summary>
    Vector3 vectorFrom, vectorTo, vectorToUnreal, vectorRunAway;
    private SearchFoodModel[,] MatrixSearchFood;
    private List<Vector3> _listCircle = new List<Vector3>();
    /// <summary>
    /// Number of directions in _listCircle. The wrap arithmetic in GetNewRunWay hardcodes 36 slots
    /// (31 and 26), so changing this also needs those constants changed.
    /// </summary>
    private int angleNumber = 36;
    private List<MatrixModel> listSearchSight = new List<MatrixModel>();
    bool _isRunForLive;
    float _timeDelay;
    public int percentPro = 100;
    BugPositonModel MainChar;
    bool _isFoodAni;
	/// <summary>
	/// Seconds left in the current Run state.
	/// </summary>
	float _timeRunAway;
	/// <summary>
	/// Jump cooldown; it only counts down while MoveAction is chasing animated food.
	/// </summary>
	float _timeDelayJumpFoodAni;
	/// <summary>
	/// Extra seconds CheckBugBig keeps reporting danger once no threat is in range; starting at 2
	/// means a new bot flees for about its first two seconds.
	/// </summary>
	float _timeBlockEatFood = 2;

    private enum State
    {
        Idel,
        Run,
        Jump,
        NoJump,
        Die,
    }
	/// <summary>
	/// The state persists across calls where CheckBugBig is false, so a later flee resumes Run with
	/// whatever time is left.
	/// </summary>
	State _state;

    bool _isCheckFoodDone = true;
    /// <summary>
    /// Must run before MoveAction, since it sets MainChar, which GetNewRunWay reads, and the
    /// direction circle.
    /// </summary>
    public override void Init(int bugType, int bugOnlineId = -1)
    {
        base.Init(bugType);
        percentPro = 100;
        this.MainChar = MainCharacterController.Instance.bugPositonModel;
        _listCircle = GameObjectHelper.GetVectorCircle(angleNumber, 100);
    }
    private Vector3 vector3RunforLive = Vector3.zero;
    /// <summary>
    /// Picks the circle slot closest to the direction from the main character's vectorMoveJump to
    /// this bot, then randomizes it by about five slots either way, wrapping around 36.
    /// </summary>
    public void GetNewRunWay()
    {
        int mySelect = 0;
        Vector3 origin = this.transform.localPosition - MainChar.character.vectorMoveJump;
        origin.Normalize();
        float angle = Vector3.Angle(_listCircle[mySelect], origin);
        for (int i = 1; i < angleNumber; i++)
        {
            var newAngle = Vector3.Angle(_listCircle[i], origin);
            if (newAngle < angle)
            {
                angle = newAngle;
                mySelect = i;
            }
        }
        int newMySe = mySelect;
        int diff = 5;
        // Near slot 0 the range crosses the wrap: for mySelect 2, Range gives 2..11; 2..4 map to
        // 33..35 and 5..11 map to 0..6, covering offsets -5..+4.
        if (mySelect < diff)
        {
            newMySe = UnityEngine.Random.Range(mySelect, mySelect + diff * 2);
            if (newMySe < 5)
            {
                newMySe = 31 + newMySe;
            }
            else
            {
                newMySe = newMySe - diff;
            }
        }
        else if (mySelect > 30)
        {
            newMySe = UnityEngine.Random.Range(mySelect - (31), diff * 2 + (mySelect - 31));
            if (newMySe < 10)
            {
                newMySe = (36 - 10) + newMySe;
            }
            else
            {
                newMySe = newMySe - diff * 2;
            }
        }
        else
        {
            // Integer Random.Range excludes its maximum, so this yields mySelect-5 through
            // mySelect+4; for 30 the top is 34, still inside the circle.
            newMySe = UnityEngine.Random.Range(mySelect - diff, mySelect + diff);
        }

        vectorRunAway = _listCircle[newMySe];
    }

    /// <summary>
    /// Beyond ±120 on either axis it picks a fresh target and aims at it immediately; getBestList
    /// itself kills the bug only beyond ±190.
    /// </summary>
    public void botOutMapFood()
    {
        float mapLimitX = 120;
        if (transform.localPosition.x > mapLimitX || transform.localPosition.y > mapLimitX || transform.localPosition.x < mapLimitX * -1 || transform.localPosition.y < mapLimitX * -1)
        {
            _isStop = true;
            getBestList();
            MoveToSomeWhere(vectorFrom, vectorTo);
            _isStop = false;
        }
    }

	public override void Jump()
	{
		// While the cooldown is running there is no jump, and the timer is not restarted.
		if (_timeDelayJumpFoodAni > 0) {
			return;
		}
        // Random.Range(0,100) yields 0..99, and 20 of those are multiples of 5, so a jump happens
        // 20% of the time; the 4-second cooldown starts either way.
        var isjump = UnityEngine.Random.Range(0, 100) % 5  ==0? true:false;
        if (isjump)
		{
			base.Jump();
		}
		_timeDelayJumpFoodAni = 4;
	}

    /// <summary>
    /// Its timers subtract Time.deltaTime, so it is meant to run once per frame.
    /// </summary>
    public void MoveAction(bool _isMainSeeYou)
    {
        if (YouDie)
        {
            _isSeted = false;
            _isStop = false;
            return;
        }
        botOutMapFood();
        if (CheckBugBig())
        {
            // Idel here means no flee is in progress, so a new one starts, lasting 3 to 5 seconds
            // in a fresh direction.
            if (_state == State.Idel)
            {
				_timeRunAway = UnityEngine.Random.Range(3f, 5f);
                int a = UnityEngine.Random.Range(0, angleNumber);
                GetNewRunWay();
                _state = State.Run;

            }
            else
            {
                if (_state == State.Run)
                {
                    _timeRunAway -= Time.deltaTime;
                    // When time runs out the state returns to Idel, so the next fleeing frame
                    // picks a new direction; this frame still moves.
                    if (_timeRunAway <= 0)
                    {
                        _state = State.Idel;
                    }
                    float timeChange = 0.2f;
                    Vector3 taget = vectorRunAway;
                    // Eases _forceMove 20% of the way toward the flee direction each frame,
                    // leaving z untouched.
                    Vector3 newForceModeX = Vector3.Lerp(this._forceMove, taget, timeChange);
                    this._forceMove.x = newForceModeX.x;
                    this._forceMove.y = newForceModeX.y;
                    //run action bug
                    MainMove(_forceMove);
                }
            }
        }
        else
        {
            if (_isStop)
            {
                return;
            }
            //move
            vectorFrom = new Vector3(transform.position.x, transform.position.y, 0);
            if (!_isSeted)
            {
                _isSeted = true;
                getBestList();
                MoveToSomeWhere(vectorFrom, vectorTo);
            }
            else
            {
                // Nearby animated food overrides the grid target, because CheckFoodAni writes
                // vectorTo itself.
                _isFoodAni = CheckFoodAni();
                if (_isFoodAni)
				{
					//jump 
					_timeDelayJumpFoodAni -= Time.deltaTime;
					float timeChange = 0.5f;
					Vector3 taget = vectorTo;
					Vector3 newForceModeX = Vector3.Lerp(this.vectorToUnreal, taget, timeChange);
					this.vectorToUnreal.x = newForceModeX.x;
					this.vectorToUnreal.y = newForceModeX.y;
					// Jumps once within 2.5 radii: with GetR() at 200, R is 2 and the threshold is
					// 5 units.
					float disForJumpHover = 2.5f * (this.GetR() / 100);
					float _dis = Vector3.Distance(this.transform.localPosition, vectorTo);
					if (_dis < disForJumpHover)
					{
						Jump();
					}
				}
				else
                {
                    vectorFrom = new Vector3(transform.position.x, transform.position.y, 0);
                    float dis = Vector3.Distance(vectorFrom, vectorTo);
                    // Retargets when the target is reached (under 1 unit) or lost (over 30). The
                    // new aim point is offset by up to 20% of each target coordinate.
                    if (dis < 1f || dis > 30)
                    {
                        _isStop = true;
                        getBestList();
                        vectorToUnreal.x = vectorTo.x + UnityEngine.Random.Range(0, vectorTo.x * 0.2f);
                        vectorToUnreal.y = vectorTo.y + UnityEngine.Random.Range(0, vectorTo.y * 0.2f);
                    }
                    // The ease factor is the inverse of the distance: at 10 units the aim point
                    // moves 10% of the way per frame; under 1 unit t exceeds 1 and Lerp clamps it
                    // to 1. dis still refers to the target from before any retarget.
                    float timeChange = 1 / dis;
                    Vector3 taget = vectorTo;
                    Vector3 newForceModeX = Vector3.Lerp(this.vectorToUnreal, taget, timeChange);
                    this.vectorToUnreal.x = newForceModeX.x;
                    this.vectorToUnreal.y = newForceModeX.y;
                }

                // The direction is recomputed every frame from the aim point, then smoothed and
                // applied.
                MoveToSomeWhere(vectorFrom, vectorToUnreal);
                //end
                UpdateVectorMove();
                MainMove(_forceMove);
            }
        }
    }



    /// <summary>
    /// Sets _forceMoveTaget to the unit x/y direction from from to to, then negates y: from (0,0)
    /// to (3,4) gives (0.6,-0.8). Equal points give a zero direction.
    /// </summary>
    public void MoveToSomeWhere(Vector3 from, Vector3 to)
    {
        _forceMoveTaget.x = to.x - from.x;
        _forceMoveTaget.y = to.y - from.y;
        _forceMoveTaget.z = 0;
        _forceMoveTaget.Normalize();
        _forceMoveTaget.y = _forceMoveTaget.y * -1;
    }

    /// <summary>
    /// Moves _forceMove 10% of the remaining way toward _forceMoveTaget per call: from (0,0) toward
    /// (1,0) it goes to 0.1, then 0.19.
    /// </summary>
    public void UpdateVectorMove()
    {
        float timeChange = 0.1f;
        Vector3 taget = _forceMoveTaget;
        Vector3 newForceModeX = Vector3.Lerp(this._forceMove, taget, timeChange);
        this._forceMove.x = newForceModeX.x;
        this._forceMove.y = newForceModeX.y;
    }

    /// <summary>
    /// Scans animated food from the end of the list and takes the first item with foodState 0
    /// within 10 radii, aiming at its position plus one offset in [0, R] added to both axes.
    /// </summary>
    public bool CheckFoodAni()
    {
        if (FoodManager.Instance._listFoodAni.Count < 1)
        {
            return false;
        }
        var listto = FoodManager.Instance._listFoodAni;
        for (int i = listto.Count - 1; i > -1; i--)
        {
            var item = listto[i];
            if (item.foodState == 0)
            {
                float dis = Vector3.Distance(item.foodObj.transform.localPosition, this.transform.position);
                float R = this.GetR() / 100;
                if (dis < R * 10)
                {
                    var point = item.foodObj.transform.localPosition;
                    float orderPoint = this.GetR() / 100;
                    float rate = orderPoint - orderPoint * UnityEngine.Random.Range(0f, 1.0f);
                    vectorTo = new Vector3(point.x + rate, point.y + rate);
                    _isStop = false;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Outside ±190 the bug dies instead of retargeting, and _isStop is left as it was. Otherwise
    /// it takes the grid cell near the bug with the highest sumExp and aims at a random food in it,
    /// or at a random point within ±50 when that cell yields none.
    /// </summary>
    public void getBestList()
    {
        float mapLimitX = 190;
        if (transform.localPosition.x > mapLimitX || transform.localPosition.y > mapLimitX || transform.localPosition.x < mapLimitX * -1 || transform.localPosition.y < mapLimitX * -1)
        {
            OnDie((int)ObdaRio.OnDie.WorldOut);
        }
        else
        {
            MatrixSearchFood = SearchFoodManager.Instance.MatrixSearchFood;
            setSearchSight();
            int bestRow = 0;
            int bestColumn = 0;
            float bestSumExp = -1;
            for (int i = 0; i < listSearchSight.Count; i++)
            {
                var list = listSearchSight[i];
                int x = list.row;
                int y = list.column;
                // The grid is treated as 40 by 40, and cells outside it are skipped.
                if (x < 0 || y < 0 || x > 39 || y > 39)
                {
                    continue;
                }
                // bestSumExp starts at -1, so any non-negative sumExp can win. Ties keep the earlier
                // cell, and if every cell is skipped, [0,0] is used.
                if (MatrixSearchFood[x, y].sumExp > bestSumExp)
                {
                    bestRow = x;
                    bestColumn = y;
                    bestSumExp = MatrixSearchFood[bestRow, bestColumn].sumExp;
                }
            }
            int r = MatrixSearchFood[bestRow, bestColumn].RandomIdFoodInListSearch();
            if (r > -1)
            {
                var p = FoodManager.Instance._listFood[r].transform.localPosition;
                float orderPoint = this.GetR() / 100;
                // One random offset in [-R, R] is added to both axes, so the target shifts along a
                // diagonal.
                float rate = UnityEngine.Random.Range(-orderPoint, orderPoint);
                vectorTo = new Vector3(p.x + rate, p.y + rate);
            }
            else
            {
                vectorTo = new Vector3(
                    UnityEngine.Random.Range(-50f, 50),
                    UnityEngine.Random.Range(-50f, 50),
                    0);
                // Only this branch refreshes the direction itself; for food targets the callers do
                // it.
                MoveToSomeWhere(vectorFrom, vectorTo);
            }
            _isStop = false;
        }
    }

    /// <summary>
    /// Maps the position to a cell by subtracting it from the roof corner and dividing by the cell
    /// size, truncating: roofPlaceX 200, x 50 and number 10 give row 15. Lists that cell and its
    /// eight neighbours, plus further cells two steps out when GetScale() exceeds 3. Indexes may
    /// fall outside the grid; getBestList skips them.
    /// </summary>
    public void setSearchSight()
    {
        float roofPlaceX = SearchFoodManager.Instance.roofPlaceX;
        float roofPlaceY = SearchFoodManager.Instance.roofPlaceY;
        float number = SearchFoodManager.Instance.number;
        int point_x = (int)((roofPlaceX - transform.localPosition.x) / number);
        int point_y = (int)((roofPlaceY - transform.localPosition.y) / number);

        //set
        listSearchSight = new List<MatrixModel>();
        MatrixModel a = new MatrixModel(point_x - 1, point_y - 1);
        MatrixModel b = new MatrixModel(point_x - 1, point_y);
        MatrixModel c = new MatrixModel(point_x - 1, point_y + 1);

        MatrixModel d = new MatrixModel(point_x, point_y - 1);
        MatrixModel e = new MatrixModel(point_x, point_y + 1);

        MatrixModel f = new MatrixModel(point_x + 1, point_y - 1);
        MatrixModel g = new MatrixModel(point_x + 1, point_y);
        MatrixModel h = new MatrixModel(point_x + 1, point_y + 1);

        MatrixModel i = new MatrixModel(point_x, point_y);

        listSearchSight.Add(a);
        listSearchSight.Add(b);
        listSearchSight.Add(c);
        listSearchSight.Add(d);
        listSearchSight.Add(e);
        listSearchSight.Add(f);
        listSearchSight.Add(g);
        listSearchSight.Add(h);
        listSearchSight.Add(i);

        if (GetScale() > 3f)
        {
            MatrixModel aa = new MatrixModel(point_x - 2, point_y - 2);
            MatrixModel bb = new MatrixModel(point_x - 2, point_y - 1);
            MatrixModel cc = new MatrixModel(point_x - 2, point_y);
            MatrixModel dd = new MatrixModel(point_x - 2, point_y + 1);
            MatrixModel ee = new MatrixModel(point_x - 2, point_y + 2);
            MatrixModel ff = new MatrixModel(point_x - 1, point_y - 2);
            MatrixModel gg = new MatrixModel(point_x - 1, point_y + 2);
            MatrixModel hh = new MatrixModel(point_x - 2, point_y - 2);
            MatrixModel ii = new MatrixModel(point_x - 2, point_y + 2);
            MatrixModel jj = new MatrixModel(point_x + 1, point_y - 2);
            MatrixModel kk = new MatrixModel(point_x + 1, point_y + 2);
            MatrixModel ll = new MatrixModel(point_x + 2, point_y - 2);
            MatrixModel nn = new MatrixModel(point_x + 2, point_y - 1);
            MatrixModel oo = new MatrixModel(point_x + 2, point_y);
            MatrixModel pp = new MatrixModel(point_x + 2, point_y + 1);
            MatrixModel qq = new MatrixModel(point_x + 2, point_y + 2);

            listSearchSight.Add(aa);
            listSearchSight.Add(bb);
            listSearchSight.Add(cc);
            listSearchSight.Add(dd);
            listSearchSight.Add(ee);
            listSearchSight.Add(ff);
            listSearchSight.Add(gg);
            listSearchSight.Add(hh);
            listSearchSight.Add(ii);
            listSearchSight.Add(jj);
            listSearchSight.Add(kk);
            listSearchSight.Add(ll);
            listSearchSight.Add(nn);
            listSearchSight.Add(oo);
            listSearchSight.Add(pp);
            listSearchSight.Add(qq);
        }
    }

    /// <summary>
    /// True when a living other bug with at least this bug's BugExp is within 8 radii. After that
    /// it keeps returning true until _timeBlockEatFood, which counts down only on calls with no
    /// such bug, drops below zero.
    /// </summary>
    public bool CheckBugBig()
    {
        if (YouDie)
        {
            return false;
        }
        var listPositionAll = PlayerController.Instance.listPosition;
        foreach (var item in listPositionAll)
        {
            if (item.bugID == bugPositonModel.bugID || item.character.YouDie)
            {
                continue;
            }
            else
            {
                if (this.BugExp <= item.character.BugExp)
                {
                    if (YouDie || item.character.YouDie)
                    {
                        continue;
                    }
                    float dis = PlayerController.Instance.BugDistance(this.transform.position, item.character.transform.position);
                    float R = this.GetR() / 100;
                    if (dis < R * 8)
                    {
						// Only an expired timer is refilled, to between 0.5 and 2 seconds, so a
						// threat never extends a linger time that is still running.
						if (_timeBlockEatFood < 0) 
						{
							_timeBlockEatFood = UnityEngine.Random.Range(.5f,2);
						}
                        return true;
                    }
                }
            }
        }
		// With 1.2 seconds left when the threat leaves, the bug keeps fleeing for about 1.2
		// seconds of frames.
		_timeBlockEatFood -= Time.deltaTime;
		if (_timeBlockEatFood < 0) 
		{
			return false;
		}
		return true;
    }

}
