public sealed class PendingItemWorker : BaseProcessor
{
    public override void Execute()
    {
        for (int i = 0; i < this.GetHandler().e(); i++)
        {
            base.provider.agk();
            continue;
        }
    }
}
