/// <summary>
/// Holds an integer counter and an active flag behind plain getters and setters, with no validation
/// or locking.
/// </summary>
internal sealed class CounterState
{
    private int counter;
    private bool isActive;

    public int GetCounter() => counter;

    public void SetCounter(int value)
    {
        counter = value;
    }

    public bool IsActive() => isActive;

    public void SetIsActive(bool value)
    {
        isActive = value;
    }
}
