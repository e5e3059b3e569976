/// <summary>
/// The closet's scroll categories, passed as int by the category buttons.
/// </summary>
public enum DressTypes
{
	Accessories,
	Head,
	LongBottom,
	LongTop,
	Necklaces,
	Shoes,
	ShortBottom,
	ShortTop
}
