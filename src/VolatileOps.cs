/// <summary>
/// Each CopyVolatile overload sets the variable from the private volatile field zero, which is
/// never written and so stays 0, then stores the result in the volatile sink. ClearArray without a
/// range clears the first dimension from index 0.
/// </summary>
internal static class VolatileOps {
	private static volatile int zero;
	
	private static volatile int sink;
	
	public static void CopyVolatile(ref byte value) {
		value = ((byte)(zero));
		sink = value;
	}
	
	public static void CopyVolatile(ref int value) {
		value = zero;
		sink = value;
	}
	
	public static void CopyVolatile(ref long value) {
		value = zero;
		sink = ((int)(value));
	}
	
	public static void CopyVolatile(ref char value) {
		value = ((char)(zero));
		sink = value;
	}
	
	public static void ClearArray(System.Array array, int index, int length) {
		System.Array.Clear(array, index, length);
	}
	
	public static void ClearArray(System.Array array) {
		VolatileOps.ClearArray(array, 0, array.GetLength(0));
	}
}
