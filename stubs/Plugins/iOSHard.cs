// Stand-in for the native iOS device table: the device type constants the game compares with.
public class iOSHard
{
	public const int DEVICE_IPHONE4 = 1;
	public const int DEVICE_IPHONE4S = 2;
	public const int DEVICE_IPHONE5 = 3;
	public const int DEVICE_IPHONE5S = 4;
	public const int DEVICE_IPHONE_ANOTHER = 5;
	public const int DEVICE_TOUCH4 = 6;
	public const int DEVICE_TOUCH5 = 7;
	public const int DEVICE_TOUCH_ANOTHER = 8;
	public const int DEVICE_IPAD3 = 9;
	public const int DEVICE_IPAD4 = 10;
	public const int DEVICE_IPAD_ANOTHER = 11;
}
