/// <summary>
/// Chooses whether a size follows the width or the height.
/// </summary>
public enum SizeBy
{
    Width,
    Height
}
