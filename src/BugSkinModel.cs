/*
 * Serializable record of a skin id, a bugRare value and a number, all set by its only constructor.
 */
using System;

[Serializable]
public class BugSkinModel
{
	public int skinId { get; set; }

	public int bugRare { get; set; }

	public int number { get; set; }

	public BugSkinModel(int skinId, int bugRare, int number)
	{
		this.skinId = skinId;
		this.bugRare = bugRare;
		this.number = number;
	}
}
