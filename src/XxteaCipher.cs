/*
 * Encrypts a span of a byte array in place using the XXTEA (corrected Block TEA) round structure.
 * The span is read as little-endian 32-bit words, and the key is zero-padded to 16 bytes and read
 * the same way. The words are mixed over several full passes and written back over the same bytes.
 */
using System;

static class XxteaCipher
{
    private static uint Mix(uint sum, uint y, uint z, int p, uint e, uint[] key )
    {
        return ( ( ( z >> 5 ) ^ y << 2 ) + ( ( y >> 3 ) ^ z << 4 ) ^ ( sum ^ y ) + ( key[ ( p & 3 ) ^ e ] ^ z ) );
    }

    public static void Encrypt( byte[] inp, int pos, int inpLen, byte[] key )
    {
        if ( inp.Length == 0 || inp.Length == 0 ) {
            return;
        }
        // The span must be whole 32-bit words and at least two of them; e.g. inpLen 12 passes,
        // while 10 or 4 throws.
        if ( pos + inpLen > inp.Length || inpLen % 4 != 0 || inpLen < 8 ) {
            throw new ArgumentException( StringResources.GetString(1601133597) );
        }
        if ( key == null || key.Length > 16 ) {
            throw new ArgumentNullException( StringResources.GetString(1601133674) );
        }
        uint[] work = new uint[ inpLen / 4 ];
        XxteaCipher.ToUInt32Array( inp, pos, inpLen, work, 0 );
        uint[] fillBuff = new uint[ 4 ];
        // A key shorter than 16 bytes is padded with trailing zero bytes.
        byte[] fullKey = new byte[ 16 ];
        Buffer.BlockCopy( key, 0, fullKey, 0, key.Length );
        XxteaCipher.ToUInt32Array( fullKey, 0, fullKey.Length, fillBuff, 0 );
        XxteaCipher.EncryptBlock( work, fillBuff );
        XxteaCipher.ToByteArray( work, 0, work.Length, inp, pos );
    }

    private static void EncryptBlock( uint[] data, uint[] key )
    {
        int last = data.Length - 1;
        if ( last < 1 ) return;
        uint z = data[ last ];
        int p;
        uint y;
        // Fewer words get more passes: 2 words give 6 + 52/2 = 32 passes, and 4 words give 19.
        int rounds = 6 + 52 / ( last + 1 );
        uint sum = 0;
        while ( 0 < rounds-- ) {
            sum += 0x9E3779B9;
            uint e = ( sum >> 2 ) & 3;
            // Each word is updated from its freshly updated left neighbour z and its
            // not-yet-updated right neighbour y. The last word wraps round and uses data[0] as its
            // right neighbour, and p then equals last, which selects its key word.
            for ( p = 0; p < last; p++ ) {
                y = data[ p + 1 ];
                z = data[ p ] += XxteaCipher.Mix( sum, y, z, p, e, key );
            }
            y = data[ 0 ];

            z = data[ last ] += XxteaCipher.Mix( sum, y, z, p, e, key );
        }
    }

    private static uint[] ToUInt32Array( byte[] source, int offset, int count, uint[] target, int targetOffset )
    {
        if ( offset + count > source.Length ) {
            throw new ArgumentException();
        }
        int num = count / 4;
        if ( targetOffset + num > target.Length ) {
            throw new ArgumentException();
        }
        for ( int i = offset + count, j = offset; j < i; j += 4 ) {
            target[ targetOffset + ( j - offset ) / 4 ] = ( uint ) ( source[ j ] | ( source[ j + 1 ] << 8 ) | ( source[ j + 2 ] << 16 ) | ( source[ j + 3 ] << 24 ) );
        }
        return target;
    }

    private static void ToByteArray( uint[] source, int offset, int count, byte[] target, int targetOffset )
    {
        if ( offset + count > source.Length ) {
            throw new ArgumentException();
        }
        int num = count * 4;
        if ( targetOffset + num > target.Length ) {
            throw new ArgumentException();
        }
        for ( int i = targetOffset + num, j = targetOffset; j < i; j += 4 ) {
            uint num2 = source[ ( j - targetOffset ) / 4 + offset ];
            target[ j ] = ( byte ) num2;
            target[ j + 1 ] = ( byte ) ( num2 >> 8 );
            target[ j + 2 ] = ( byte ) ( num2 >> 16 );
            target[ j + 3 ] = ( byte ) ( num2 >> 24 );
        }
    }
}
