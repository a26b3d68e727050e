/*
 * Which wheels are driven: front, rear, or all four.
 */
namespace UnityStandardAssets.Vehicles.Car
{
	internal enum CarDriveType
	{
		FrontWheelDrive = 0,
		RearWheelDrive = 1,
		FourWheelDrive = 2,
	}
}
