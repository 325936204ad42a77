/// <summary>
/// One opcode of the virtualizer: its code and the type of its operand.
/// </summary>
internal struct Handle
{
    public readonly int Code;

    public readonly byte OperandType;

    public Handle(int code, byte operandType)
    {
        Code = code;
        OperandType = operandType;
    }
}
