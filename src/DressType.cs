/// <summary>
/// The nine garment categories of a Dress. A Dress of type 10 is "no dress".
/// </summary>
public enum DressType
{
	Accessories = 1,
	LongShoes = 2,
	ShortShoes = 3,
	LongBottoms = 4,
	ShortBottoms = 5,
	Necklace = 6,
	LongTops = 7,
	MediumTops = 8,
	ShortTops = 9
}
