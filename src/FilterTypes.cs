/// <summary>
/// The design studio board's filters.
/// </summary>
public enum FilterTypes
{
	AllWhites,
	LongWhiteBottoms,
	LongWhiteTops,
	ShortWhiteSkirts,
	ShortWhiteTops,
	WhiteAccessories,
	Accessories,
	AllDress,
	LongBottoms,
	LongTops,
	ShortSkirts,
	ShortTops
}
