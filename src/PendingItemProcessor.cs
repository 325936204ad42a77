public sealed class PendingItemProcessor : BaseProcessor
{
    public override void Execute()
    {
        // Calls agk once per item count reported by the handler.
        for (int i = 0; i < this.GetHandler().e(); i++)
        {
            base.provider.agk();
            continue;
        }
    }
}
