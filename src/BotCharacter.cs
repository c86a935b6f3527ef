/*
 * Wraps one spawned bot and routes each movement step to one of two components picked by its type:
 * below 99 a BOTKiller, otherwise a BOTOnline.
 */
using UnityEngine;
using MEC;

public class BotCharacter : MonoBehaviour
{
    public static BotCharacter Instance;

    public int BugType;
    public int BugUserID;
    BOTKiller botKiller;
    BOTOnline botOnline;
    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Must run before FixedUpdateObject, since the component is looked up only here; BugUserID is
    /// copied from that component's bugID.
    /// </summary>
    public void Init(int bugType, int bugOnlineId = -1)
    {
        BugType = bugType;
        if (bugType < 99)
        {
            botKiller = GetComponent<BOTKiller>();
            botKiller.Init(bugType, -1);
            BugUserID = botKiller.bugPositonModel.bugID;
        }
        else
        {
            botOnline = GetComponent<BOTOnline>();
            botOnline.Init(BugType, bugOnlineId);
            BugUserID = botOnline.bugPositonModel.bugID;
        }
    }

    private float _timeUpdate = 10;
    float offSetMain = 50;
    bool _isMainSeeYou = false;

    public void FixedUpdateObject()
    {
        _isMainSeeYou = true;
        BugMoveAction();
    }

    public void BugMoveAction()
    {
        if (BugType < 99)
        {
            botKiller.MoveAction(_isMainSeeYou);
        }
        else
        {
            botOnline.MoveAction(_isMainSeeYou);
        }
    }
    /// <summary>
    /// Null for bots initialised with a type of 99 or above.
    /// </summary>
    public BOTKiller getKiller() {
        return botKiller;
    }
}
