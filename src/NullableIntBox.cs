/// <summary>
/// Mutable holder for a nullable int, read and replaced through a getter and a setter.
/// </summary>
public sealed class NullableIntBox {
	private System.Nullable<int> value;
	
	public System.Nullable<int> GetValue() {
		return value;
	}
	
	public void SetValue(System.Nullable<int> newValue) {
		value = newValue;
	}
}
