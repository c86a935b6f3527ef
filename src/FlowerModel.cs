/*
 * Serializable flower record with rarity, stay and skin values. A new one stamps FTime with the
 * current local time and sets FTimeCount to -1 until SetTimeCount changes it.
 */
using System;

[Serializable]
public class FlowerModel
{
	public int Id { get; set; }

	public int FRare { get; set; }

	public int FStay { get; set; }

	public int SkinId { get; set; }

	public DateTime FTime { get; set; }

	public float FTimeCount { get; set; }

	public FlowerModel(int id, int frare = -1, int fstay = 0, int skinid = 0)
	{
		Id = id;
		FRare = frare;
		FStay = fstay;
		SkinId = skinid;
		FTimeCount = -1f;
		FTime = DateTime.Now;
	}

	public void SetTime(DateTime fTime)
	{
		FTime = fTime;
	}

	public void SetTimeCount(float fTimeCount)
	{
		FTimeCount = fTimeCount;
	}
}
