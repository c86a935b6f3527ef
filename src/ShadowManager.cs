/*
 * Keeps one shadow object for each entry in PlayerController.listPosition, with shadow i tied to
 * character i, and moves it to that character's position with z flattened to 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShadowManager : MonoBehaviour
{
    public static ShadowManager Instance;
    public List<ShadowModel> listShadow;
    public GameObject shadowTemple;

    private void Awake()
    {
        Instance = this;
    }
    public void Init()
    {
        listShadow = new List<ShadowModel>();
        AddShadow();
    }
    public void AddShadow()
    {
        int totalShadow = PlayerController.Instance.listPosition.Count;
        for (int i = 0; i < totalShadow; i++)
        {
            // Cloned under the template and then moved under this manager; localPosition is set
            // after reparenting, so it is relative to this transform.
            var cloneShadow = Instantiate(shadowTemple, shadowTemple.transform, false);
            cloneShadow.transform.SetParent(transform);
            cloneShadow.transform.localPosition = PlayerController.Instance.listPosition[i].character.gameObject.transform.localPosition;
            cloneShadow.transform.SetLocalPositionZ(0);
            ShadowModel sModel = cloneShadow.GetComponent<ShadowModel>();
            sModel.Init(i, cloneShadow);
            listShadow.Add(sModel);
        }
    }

    /// <summary>
    /// Re-syncs one shadow to its character; shadowID is the same index used in listPosition.
    /// </summary>
    public void GetShadow(int shadowID)
    {
        var shadow = listShadow[shadowID];
        shadow.shadowObject.transform.localPosition = PlayerController.Instance.listPosition[shadowID].character.gameObject.transform.localPosition;
        shadow.shadowObject.transform.SetLocalPositionZ(0);
    }

    public ShadowModel GetBugShadow(int bugID)
    {
        return listShadow[bugID];
    }
}
