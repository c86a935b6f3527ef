/// <summary>
/// Holds tuning values for bug AI behaviour: search, dodge and avoid areas, accuracy, dodge
/// percent, food multiplier and default experience.
/// </summary>
public class BugAIModel
{
	public float SearchArea { get; set; }

	public int NomalFoodArea { get; set; }

	public float BugArea { get; set; }

	public float numberFoodBug { get; set; }

	public float Accuracy { get; set; }

	public int DodgePersent { get; set; }

	public float DodgeArea { get; set; }

	public float AvoidArea { get; set; }

	public float FoodMultiply { get; set; }

	public float ExpDefault { get; set; }
}
