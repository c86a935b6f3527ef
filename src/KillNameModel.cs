/// <summary>
/// Pairs a killer's name with the name of the bug it killed.
/// </summary>
public class KillNameModel
{
	public string nameKill { get; set; }

	public string nameDie { get; set; }

	public KillNameModel(string nameKill, string nameDie)
	{
		this.nameKill = nameKill;
		this.nameDie = nameDie;
	}
}
