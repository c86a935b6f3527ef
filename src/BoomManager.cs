/*
 * Spawns, tracks and moves boom objects under this transform. Init must run before any add, since
 * it creates _listBoom. AddBoomOffLine places _totalBoom copies of tempBoom at random points, and
 * AddBoomOnLine places them at points that splitInfoBoom parses from a text. Each spawned
 * BoomModel is appended to _listBoom, so a boom's ID is its index there, and getBoomId returns the
 * index the next one will get. The two push coroutines look up a boom by that index and move it
 * over several frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class BoomManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no duplicate check, so the last instance to wake is the one kept.
    /// </summary>
    public static BoomManager Instance;
    public GameObject tempBoom;
    public List<BoomModel> _listBoom;


    /// <summary>
    /// Number of booms each add method spawns.
    /// </summary>
    public int _totalBoom;
    /// <summary>
    /// Both x and y are drawn from MinRandomPlace to MaxRandomPlace, so offline booms fall inside a
    /// square.
    /// </summary>
    public float MaxRandomPlace;
    public float MinRandomPlace;

    private void Awake()
    {
        Instance = this;
    }
    public void Init() {
        _listBoom = new List<BoomModel>();
    }
    /// <summary>
    /// Destroys every spawned object and then starts a new list, so IDs begin again at 0.
    /// </summary>
    public void RemoveAllBoom() {
        foreach (BoomModel m in _listBoom) {
            Destroy(m.gameObject);
        }
        _listBoom = new List<BoomModel>();
    }
    public void AddBoomOffLine()
    {
        for (int i = 0; i < _totalBoom; i++)
        {
            float x = Random.Range(MinRandomPlace, MaxRandomPlace);
            float y = Random.Range(MinRandomPlace, MaxRandomPlace);
            Vector2 VectorTemp = new Vector2(x, y);
            GameObject temp = Instantiate(tempBoom, VectorTemp, transform.rotation);
            // SetParent keeps the world position by default, and only the local Z is then reset.
            temp.transform.SetParent(transform);
            temp.transform.SetLocalPositionZ(0f);
            BoomModel item = temp.transform.GetComponent<BoomModel>();
            item.Init(temp);
            _listBoom.Add(item);
        }
    }




    public void AddBoomOnLine(string InfoBoom)
    {
        // boomInfo must hold at least _totalBoom points. A shorter list, as from an empty text,
        // makes boomInfo[i] throw.
        List<Vector2> boomInfo = splitInfoBoom(InfoBoom);
        for (int i = 0; i < _totalBoom; i++)
        {

            GameObject temp = Instantiate(tempBoom, new Vector3(boomInfo[i].x, boomInfo[i].y, 0), transform.rotation);
            temp.transform.SetParent(transform);
            temp.transform.SetLocalPositionZ(0f);
            BoomModel item = temp.transform.GetComponent<BoomModel>();
            item.Init(temp);
            _listBoom.Add(item);
        }
    }

    /// <summary>
    /// Parses "x;y;x;y;...;" into points. The last split element is skipped, so the text is
    /// expected to end with a ';'. "1;2;3;4;" gives (1,2) and (3,4). An odd trailing value without
    /// its partner is dropped. float.Parse uses the invariant culture and throws on text it cannot
    /// read.
    /// </summary>
    public List<Vector2> splitInfoBoom(string InfoBoom)
    {
        List<Vector2> _temp = new List<Vector2>();
        if (InfoBoom == string.Empty)
        {
            return _temp;
        }
        Vector2 vector;

        vector = new Vector2();
        char splitChar = ';';
        string[] x_y_vector;
        x_y_vector = InfoBoom.Split(splitChar);
        int coordIndex = 0;
        for (int i = 0; i < x_y_vector.Length - 1; i++)
        {
            switch (coordIndex)
            {
                case 0:
                    vector.x = float.Parse(x_y_vector[i], CultureInfo.InvariantCulture);
                    break;
                case 1:
                    vector.y = float.Parse(x_y_vector[i], CultureInfo.InvariantCulture);
                    break;
                default:
                    break;
            }
            coordIndex++;
            if (coordIndex == 2)
            {
                coordIndex = 0;
                Vector2 newAdd = new Vector2(vector.x, vector.y);
                _temp.Add(newAdd);
            }
        }



        return _temp;
    }
    public int getBoomId()
    {
        return _listBoom.Count;
    }

    public void PushOut(Vector2 vectorMove, int BoomID)
    {
        vectorMove = new Vector2(vectorMove.x, vectorMove.y * -1);
     }
    public IEnumerator RotationPush2(Vector2 vectorMove, int BoomID)
    {

        // BoomID is an index into _listBoom, so it must come from getBoomId at spawn time, and the
        // list must not have been rebuilt since.
        GameObject boomObject = _listBoom[BoomID].boomObj;
        float timeDone = 0;

        Vector2 vectorPositon = new Vector2(boomObject.transform.localPosition.x, boomObject.transform.localPosition.y);
        // The target is six times vectorMove away from the starting local position. For example,
        // start (2,3) and move (1,0) give (8,3).
        Vector2 vectorMoveTaget = vectorPositon + (vectorMove * 6f);
        while (true)
        {
            // timeDone grows by 1.5 per second, so the loop ends after about 0.67 seconds.
            timeDone += Time.deltaTime * 1.5f;
            if (timeDone > 1) {
                break;
            }
            Vector2 desiredPosition = vectorMoveTaget;
            // The lerp starts from the current position rather than the start, with a growing t,
            // so each frame covers a larger share of the distance left.
            Vector2 smoothedPositon = Vector2.Lerp(boomObject.transform.localPosition, desiredPosition, timeDone);
            boomObject.transform.SetLocalPositionX(smoothedPositon.x);
            boomObject.transform.SetLocalPositionY(smoothedPositon.y);
            yield return null;
        }
    }
    public IEnumerator RotationPush(Vector2 vectorMove, int BoomID)
    {
        int count = 0;
        float speedOut = 0.4f;
        int LoopCount = 20;

        GameObject boomObject = _listBoom[BoomID].boomObj;

        // Runs 20 steps. Each step waits 0.01 seconds, and WaitForSeconds still resumes no sooner
        // than the next frame.
        for (int i = 0; i < LoopCount; i++)
        {
            

            yield return new WaitForSeconds(0.01f);
            count++;

            // speedOut shrinks by a tenth each step because LoopCount * 0.5 is 10. It goes 0.4,
            // 0.36, 0.324 and so on, so the push slows down.
            speedOut -= speedOut / (LoopCount * 0.5f);
            Vector2 desiredPosition = new Vector2(boomObject.transform.position.x + vectorMove.x, boomObject.transform.position.y + vectorMove.y);
            // Lerping toward position plus vectorMove with t = speedOut moves the object by
            // speedOut times vectorMove in world space each step.
            Vector2 smoothedPositon = Vector2.Lerp(boomObject.transform.position, desiredPosition, speedOut);
            boomObject.transform.SetPositionX(smoothedPositon.x);
            boomObject.transform.SetPositionY(smoothedPositon.y);

        }

    }

}
