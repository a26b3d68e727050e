/*
 * Speed display unit: miles or kilometres per hour, MPH zero, KPH one.
 */
namespace UnityStandardAssets.Vehicles.Car
{
	internal enum SpeedType
	{
		MPH = 0,
		KPH = 1,
	}
}
