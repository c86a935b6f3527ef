/*
 * Component that stores a shadow id and its object, both set together by Init.
 */
using UnityEngine;

public class ShadowModel : MonoBehaviour
{
	public int shadowID { get; set; }

	public GameObject shadowObject { get; set; }

	public void Init(int shadowID, GameObject shadowObject)
	{
		this.shadowID = shadowID;
		this.shadowObject = shadowObject;
	}
}
