/*
 * Drives a simpler bot for the one-versus-one mode, reacting only to
 * MainCharacterController.Instance. In Idel it draws a random heading, a run duration and a jump
 * interval. In Run it either flees the main character when smaller and close or blends toward its
 * aim heading. Jumps come on a timer: the bot lunges when larger and in range, or jumps to dodge
 * when smaller and very close. MoveAction is the per-frame entry and also steers the bot back when
 * it wanders past plus or minus 120.
 */
using System;
using UnityEngine;
using Assets.scripts.Main;

/**
* #đây là bot áp dụng cho chế độ 1vs1 bot
*/
public class BOTRandom : Character
{
    private Vector3 _forceMove;
    private Vector3 _forceMoveTaget;
    private State _state;
    private float _timeDelay;
    private float _timeJump = 0;
    private float NumberJump;
    private Vector3 vector3RunforLive = Vector3.zero;

    enum State
    {
        Idel,
        Run,
        Jump,
        NoJump,
        Die
    }

    public override void Init(int bugType, int bugOnlineId = -1)
    {
        // bugOnlineId is not forwarded, so base.Init receives its own default for that parameter.
        base.Init(bugType);
    }


    /**
	   * #nếu Bot ra khỏi map thì chuyển hướng liền
	   */
    public void botOutMap()
    {
        float sizeMap = 120;
        if (transform.localPosition.x > sizeMap || transform.localPosition.y > sizeMap || transform.localPosition.x < sizeMap * -1 || transform.localPosition.y < sizeMap * -1)
        {
            // vòng lại map chơi
            this.MoveToSomeWhere(transform.position, new Vector3(UnityEngine.Random.Range(-50f, 50f), UnityEngine.Random.Range(-50f, 50f), 0f));
        }
    }

    /// <summary>
    /// Per-frame entry: random movement first, then the boundary steer, which overwrites the aim
    /// heading if the bot is outside plus or minus 120.
    /// </summary>
    public void MoveAction(bool _isMainSeeYou)
    {
        if (YouDie)
        {
            return;
        }

        MoveActionRandom(_isMainSeeYou);
        this.botOutMap();
    }

    /*
	  * #đây là hàm dùng cho việc random degre
	  */
    public void MoveActionRandom(bool _isMainSeeYou)
    {
        if (_state == State.Die || YouDie)
        {
            return;
        }

        // The argument is overwritten, so the jump logic below runs on every call regardless of
        // what the caller passed.
        _isMainSeeYou = true;

        if (_state == State.Idel)
        {
            this._timeDelay = UnityEngine.Random.Range(1f, 5f);
            _forceMove = Vector3.zero;
            // Components are drawn independently in -1..1 and not normalized here, so the starting
            // speed varies from frame to frame until the Run branch normalizes it.
            _forceMove.x = UnityEngine.Random.Range(-1f, 1f);
            _forceMove.y = UnityEngine.Random.Range(-1f, 1f);

            // The int overload excludes the upper bound, so the jump interval is 4..7 s.
            this.NumberJump = UnityEngine.Random.Range(4, 8);

            // Only a bot for which BugInTop is true, and which outweighs a living main character,
            // aims straight at the player. Otherwise _forceMoveTaget keeps whatever heading it
            // held before.
            if (_isMainSeeYou && PlayerController.Instance.BugInTop(bugPositonModel.bugID) && this.BugExp > MainCharacterController.Instance.BugExp && !MainCharacterController.Instance.YouDie)
            {
                this.MoveToSomeWhere(transform.position, MainCharacterController.Instance.transform.position);
            }

            _state = State.Run;
        }
        else if (_state == State.Run)
        {
            this._timeDelay -= Time.deltaTime;
            if (this._timeDelay <= 0)
            {
                this._state = State.Idel;
            }
            else
            {
                float sizeMap = 200;
                if (transform.localPosition.x > sizeMap || transform.localPosition.y > sizeMap || transform.localPosition.x < sizeMap * -1 || transform.localPosition.y < sizeMap * -1)
                {
                    this.OnDie((int)ObdaRio.OnDie.WorldOut);
                }
                else
                {
                    Vector2 bugPosition = new Vector2(MainCharacterController.Instance.transform.position.x, MainCharacterController.Instance.transform.position.y);
                    Vector2 mainPosition = new Vector2(transform.position.x, transform.position.y);

                    float distance = Vector2.Distance(bugPosition, mainPosition);

                    // Both radii are summed and scaled by 1/100. For example, GetR values of 120
                    // and 80 give 2, so the bot flees within 8 units, lunges within 5 and dodges
                    // within 3.
                    float ratio = MainCharacterController.Instance.GetR() / 100 + this.GetR() / 100;

                    if (this.BugExp < MainCharacterController.Instance.BugExp && !MainCharacterController.Instance.YouDie)
                    {
                        if (distance < ratio * 4)
                        {
                            // The player's jump direction is latched on the first close frame and
                            // reused, so the bot keeps running along the player's own motion. The
                            // latch clears only when the bot is no longer smaller than the player;
                            // while smaller but out of range, _forceMove stays as it was.
                            if (vector3RunforLive == Vector3.zero)
                            {
                                vector3RunforLive = MainCharacterController.Instance.vectorMoveJump;
                            }

                            _forceMove = vector3RunforLive;
                        }
                    }
                    else
                    {
                        // Normalizing first caps speed at unit length, then 10% of the gap to the
                        // aim heading is closed each frame.
                        this._forceMove.Normalize();

                        float timeChange = 0.1f;
                        Vector3 taget = this._forceMoveTaget;
                        Vector3 newForceModeX = Vector3.Lerp(this._forceMove, taget, timeChange);
                        this._forceMove.x = newForceModeX.x;
                        this._forceMove.y = newForceModeX.y;

                        vector3RunforLive = Vector3.zero;
                    }

                    this.MainMove(_forceMove, 0);
                }
            }
        }

        if (_isMainSeeYou)
        {
            this._timeJump += Time.deltaTime;

            // _timeJump resets only when a jump fires, so after the interval the range test
            // repeats every frame until one does.
            if (this._timeJump > this.NumberJump)
            {
                Vector2 bugPosition = new Vector2(MainCharacterController.Instance.transform.position.x, MainCharacterController.Instance.transform.position.y);
                Vector2 mainPosition = new Vector2(transform.position.x, transform.position.y);

                float distance = Vector2.Distance(bugPosition, mainPosition);

                float ratio = MainCharacterController.Instance.GetR() / 100 + this.GetR() / 100;

                // When the bot outweighs a living main character, it re-aims at the player before
                // jumping. Otherwise it jumps in place as a dodge at the shorter 1.5 range, and
                // this also happens when the player is dead.
                if (this.BugExp > MainCharacterController.Instance.BugExp && !MainCharacterController.Instance.YouDie)
                {
                    if (distance < ratio * 2.5f)
                    {
                        this.MoveToSomeWhere(transform.position, MainCharacterController.Instance.transform.position);
                        this.Jump();
                        this._timeJump = 0;
                    }
                }
                else
                {
                    if (distance < ratio * 1.5f)
                    {
                        this.Jump();
                        this._timeJump = 0;
                    }
                }
            }
        }
    }

    /**
    * #đâ ylà hàm dùng để xác định hướng di chuyển
    */
    public void MoveToSomeWhere(Vector3 from, Vector3 to)
    {
        // Same heading rule as in the multiplayer bot: a normalized difference with y negated, so
        // from (0,0) to (3,4) the stored heading is (0.6,-0.8).
        _forceMoveTaget.x = to.x - from.x;
        _forceMoveTaget.y = to.y - from.y;
        _forceMoveTaget.z = 0;
        _forceMoveTaget.Normalize();
        _forceMoveTaget.y = _forceMoveTaget.y * -1f;
    }
}
