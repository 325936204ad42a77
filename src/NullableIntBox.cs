public sealed class NullableIntBox {
	private System.Nullable<int> value;
	
	public System.Nullable<int> GetValue() {
		NullableIntBox self = this;
		return self.value;
	}
	
	public void SetValue(System.Nullable<int> newValue) {
		value = newValue;
	}
}
