/*
 * Decrypts length-prefixed records produced by the inherited five-stage cipher, reading them
 * either from a stream or from a complete byte array. After decryption a record is a 4-byte
 * little-endian length followed by the payload, padded to a multiple of four. The stream path
 * decrypts the first four bytes alone to learn the length, reads the rest of the padded record,
 * and then decrypts the whole record again. Any length that is negative or larger than the
 * decrypted data throws InvalidDataException, and a short stream throws EndOfStreamException.
 */
using System;
using System.IO;

internal sealed class ChainedCipher : KeyDerivedCipher
{
    public ChainedCipher(byte[] password, byte[] salt) : base(password, salt)
    {
    }

    public byte[] DecryptFromStream(ByteStreamBase stream, PacketBase packet)
    {
        byte[] header = new byte[4];
        ChainedCipher.ReadFully(stream, header, 0, new int?(header.Length));
        int length = KeyDerivedCipher.ReadInt32(base.Transform(header, false), 0);
        // The upper limit keeps PaddedLength, which adds 4 and rounds up to a multiple of four,
        // from overflowing int.
        if (length < 0 || length > int.MaxValue - 8)
        {
            throw new InvalidDataException();
        }
        int paddedLength = KeyDerivedCipher.PaddedLength(length);
        // The header has already been read, so only the remainder is read. For example, length 5
        // pads to 12 bytes, so 8 more bytes are read, starting at offset 4.
        int count = paddedLength - 4;
        byte[] buffer = new byte[paddedLength];
        ChainedCipher.ReadFully(stream, buffer, 4, new int?(count));
        // The header's still-encrypted bytes go back in front, so the whole record is decrypted as
        // one unit.
        Buffer.BlockCopy(header, 0, buffer, 0, 4);
        byte[] decrypted = base.Transform(buffer, false);
        // The length is checked again against the full decryption, because the buffer came from
        // the stream and could differ from what the header promised.
        if (decrypted.Length < 4 || length > decrypted.Length - 4)
        {
            throw new InvalidDataException();
        }
        byte[] result = new byte[length];
        Buffer.BlockCopy(decrypted, 4, result, 0, length);
        return result;
    }

    public byte[] DecryptWithLength(byte[] data)
    {
        byte[] decrypted = base.Transform(data, false);
        if (decrypted.Length < 4)
        {
            throw new InvalidDataException();
        }
        int length = KeyDerivedCipher.ReadInt32(decrypted, 0);
        if (length < 0 || length > decrypted.Length - 4)
        {
            throw new InvalidDataException();
        }
        byte[] result = new byte[length];
        Buffer.BlockCopy(decrypted, 4, result, 0, length);
        return result;
    }

    private static void ReadFully(ByteStreamBase stream, byte[] buffer, int offset, int? count)
    {
        // A null count means reading to the end of the buffer. The loop stops when the stream
        // returns 0, and any bytes still missing raise EndOfStreamException.
        int remaining = count ?? buffer.Length - offset;
        int read;
        while ((read = stream.Read(buffer, offset, remaining)) > 0)
        {
            offset += read;
            remaining -= read;
        }
        if (remaining > 0)
        {
            throw new EndOfStreamException();
        }
    }
}
