/// <summary>
/// Holds one bot's reference text, which starts as an empty string.
/// </summary>
public class DtoGameBot
{
    public DtoGameBot()
    {
        infobotref = string.Empty;
    }

    public string infobotref { get; set; }
}
