/// <summary>
/// Closet box shapes; the number is the box's cell count.
/// </summary>
public enum BoxModels
{
	One = 1,
	Two = 2,
	Four = 4,
	Six = 6,
	Eight = 8
}
