/// <summary>
/// Every member does nothing but return false, whatever its argument, so callers always get false.
/// </summary>
public static class ImmersiveMode {

	public static bool AddCurrentActivity(){ return false; }

	public static bool RemoveCurrentActivity (){ return false; }

	public static bool Clear() { return false; }

	public static bool DeviceHasKey(int keyCode){ return false; }
	public static bool ContainsCurrentActivity (){ return false; }
}
