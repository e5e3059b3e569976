/// <summary>
/// Device classes by screen ratio. HD comes first, so it is the default value.
/// </summary>
public enum DeviceResolutionTypes
{
	HD,
	HDPlus,
	NHD,
	IPad,
	Tabs,
	SD,
	iPhoneX
}
