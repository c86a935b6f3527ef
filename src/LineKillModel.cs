/// <summary>
/// Per-row state for the kill feed: the row index, its display slot order, whether it is filled
/// next, and whether it is hidden.
/// </summary>
public class LineKillModel
{
	public int line { get; set; }

	public int order { get; set; }

	public bool isBottom { get; set; }

	public bool isDelete { get; set; }

	public LineKillModel(int line, int order, bool isBottom, bool isDelete)
	{
		this.line = line;
		this.order = order;
		this.isBottom = isBottom;
		this.isDelete = isDelete;
	}
}
