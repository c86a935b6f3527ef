/// <summary>
/// Bot types as BOTManager gives them out (design table row + 1) and as Character.BugType holds
/// them, compared as ints. PurpleAlocasia (5) keeps its tuned search range and stays put when it
/// finds no food; BugBot (6) rolls its tuning between BOTManager's min and max models.
/// </summary>
public enum BugType
{
    PurpleAlocasia = 5,
    BugBot = 6
}
