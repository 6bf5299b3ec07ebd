/// <summary>
/// Cell kinds, stored in stCell.CellType.
/// </summary>
public enum enCellType
{
    Normal,
    ChavBash
}
