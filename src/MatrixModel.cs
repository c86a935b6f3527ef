/// <summary>
/// Holds a grid row and column, set by the constructor or afterwards.
/// </summary>
public class MatrixModel
{
	public int row { get; set; }

	public int column { get; set; }

	public MatrixModel()
	{
	}

	public MatrixModel(int Row1, int Column1)
	{
		row = Row1;
		column = Column1;
	}
}
