/// <summary>
/// The puzzle categories; a Category's name is the text of its value.
/// </summary>
public enum PuzzleCategory
{
    Animals,
    Nature
}
