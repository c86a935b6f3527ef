/*
 * Plays both assigned particle systems together, the first and then the second.
 */
using UnityEngine;

public class ParticalModel : MonoBehaviour
{
	public ParticleSystem _partical1;

	public ParticleSystem _partical2;

	public void PlayPartical()
	{
		_partical1.Play();
		_partical2.Play();
	}
}
