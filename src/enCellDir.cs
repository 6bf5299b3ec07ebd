/// <summary>
/// The four compass directions a cell can face.
/// </summary>
public enum enCellDir
{
    North,
    South,
    East,
    West
}
