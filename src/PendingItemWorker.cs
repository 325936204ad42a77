/// <summary>
/// Skips a payload by reading and discarding one provider byte per unit of the handler's data
/// length.
/// </summary>
public sealed class PendingItemWorker : BaseProcessor
{
    public PendingItemWorker(StreamParser parser) : base(parser)
    {
    }

    public override void Execute()
    {
        for (int i = 0; i < this.GetHandler().GetDataLength(); i++)
        {
            base.provider.ReadByte();
            continue;
        }
    }
}
