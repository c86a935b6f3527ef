/*
 * Gives a boom object an id and a size of 84. When it collides with an object whose name parses as
 * an integer, the character at that listPosition index is pushed out.
 */
using UnityEngine;

public class BoomModel : MonoBehaviour
{
	public int boomId { get; set; }

	public GameObject boomObj { get; set; }

	public float boomSize { get; set; }

	public void Init(GameObject boomObj)
	{
		boomId = BoomManager.Instance.getBoomId();
		this.boomObj = boomObj;
		boomSize = 84f;
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (int.TryParse(coll.transform.name, out var result))
		{
			PlayerController.Instance.listPosition[result].character.PushOut();
		}
	}
}
