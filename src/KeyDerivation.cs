/*
 * Turns a secret value into key bytes: it serializes the value to big-endian bytes, pads it to
 * whole cipher input blocks, scrambles the buffer with XxteaCipher using the length bytes, then
 * passes each block through the supplied CipherBase. DeriveKey uses ToBytes and the byte-order
 * helpers and hands off to DeriveKeyBlocks, where the CipherBase sets both block sizes.
 */
using System;
using System.Linq;
using System.Text;

using System.IO;
using System.Security.Cryptography;

internal static class KeyDerivation
{
    public static byte[] DeriveKey(object sk, ulong clen, CipherBase R, RandomNumberGenerator rng)
    {
        // clen always becomes eight big-endian bytes through the ulong overload.
        byte[] x=ToBytes(sk);
        byte[] xx=LongToBytes(clen);
        return DeriveKeyBlocks(x,xx,R,rng);
    }
    public static byte[] DeriveKeyBlocks(byte[] sk, byte[] clen, CipherBase R, RandomNumberGenerator rng)
    {
        
        int slen=sk.Length;
        if(slen==0) throw new ArgumentException();
        
        int outlen=R.GetInputBlockSize();
        int outlenuint=R.GetOutputBlockSize();
        int modOut=slen % outlen;

        // Ceiling division: with outlen 16, a 20-byte secret needs 2 blocks and a 16-byte one
        // needs 1.
        int len_div_outlen=(slen + (outlen - 1)) / outlen;
        byte[] buf;
        if (modOut==0){
                buf=new byte[slen];
                System.Buffer.BlockCopy(sk,0,buf,0,slen);
        }else {
            // A partial last block is filled from FallbackDeriveBytes, given 1 as third argument
            // when 8 or more secret bytes spill into that block and 200 otherwise.
            int off=GetIterationCount(modOut);    
            FallbackDeriveBytes f=new FallbackDeriveBytes(sk,clen,off);
            byte[] derived=f.GetBytes(outlen);
            if(len_div_outlen==1){
                buf=derived;
            }else{
                buf=new byte[outlen * len_div_outlen] ;
                // Derived bytes fill the last block, then the secret is copied over the front:
                // with outlen 16 and 20 secret bytes, buf positions 20 to 31 keep derived bytes 4
                // to 15.
                System.Buffer.BlockCopy(derived,0,buf,outlen * (len_div_outlen - 1),outlen);
            }
            System.Buffer.BlockCopy(sk,0,buf,0,sk.Length);

        }
                // Only whole 4-byte words are encrypted; any 1 to 3 trailing bytes stay unchanged.
                XxteaCipher.Encrypt(buf, 0, buf.Length / 4 * 4, clen);
       
        byte[] tail=new byte[R.GetOutputBlockSize() * len_div_outlen];
        for(int i=0;i<len_div_outlen;i++)
            R.TransformBlock(buf,outlen*i,outlen,tail,outlenuint*i,rng);
        return tail;
    }


    static int GetIterationCount(int a){
        if(a>=8){
            return 1;
        }else{
            return 200;
        }
    }
    /// <summary>
    /// Integers become big-endian bytes of their own width, a byte[] comes back as the same array,
    /// other arrays are flattened by recursion, and any other type, null included, throws
    /// InvalidOperationException.
    /// </summary>
    public static byte[] ToBytes(object y){
        
        if(y is sbyte){ 
            
            sbyte value=(sbyte)y;
            return new byte[1] {(byte) value}; 
         }
            
        if(y is byte){
            byte value=(byte)y;
            return new byte[1]{value};
        }
            

            
        if(y is int){
                
                int value=(int)y;
                  return  IntToBytes(value);
              }
            
        if(y is uint){
            uint value=(uint)y;
           return UIntToBytes(value);

         }
            
        if(y is long){
            long value=(long)y;
            return  LongToBytes(value);
        }
            
        if(y is ulong){
            ulong value=(ulong)y;
            return LongToBytes(value);
        }
           
        if(y is byte[])
            return (byte[]) y;
        

        if(y is Array){
            var array=y as Array;
            MemoryStream ms= new MemoryStream() ;
            foreach(object a in array) {
                byte [] bytes=ToBytes(a);
                ms.Write(bytes,0,bytes.Length);   
            }                
                return ms.ToArray();
            
        }
           
        throw new InvalidOperationException();
    }


    
    
    
    static byte[] IntToBytes(int a){
        byte [] s= new byte [4];
        s[3]=(byte) (a);
        s[2]=(byte) (a>>8) ;
        s[1]=(byte) (a>>16) ;
        s[0]=(byte) (a>>16>>8) ;

        return s;
    }
    static byte[] UIntToBytes(uint a){
        byte [] s=new byte [4];
        s[3]=(byte) (a);
        s[2]=(byte) (a>>8) ;
        s[1]=(byte) (a>>16) ;
        s[0]=(byte) (a>>16>>8) ;

        return s;
    }
    static byte[] LongToBytes(long a){
         byte [] s=new byte [8];
        s[7]=(byte) (a);
        s[6]=(byte) (a>>8);
        s[5]=(byte) (a>>16);
        s[4]=(byte)  (a>>24);
        s[3]=(byte) (a>>32);
        s[2]=(byte) (a>>40);
        s[1]=(byte) (a>>48);
        s[0]=(byte) (a>>56);


        return s;
    }
  
    static byte[] LongToBytes(ulong a){
         byte [] s=new byte [8];
        s[7]=(byte) (a);
        s[6]=(byte) (a>>8);
        s[5]=(byte) (a>>16);
        s[4]=(byte)  (a>>24);
        s[3]=(byte) (a>>32);
        s[2]=(byte) (a>>40);
        s[1]=(byte) (a>>48);
        s[0]=(byte) (a>>56);

        return s;
    }


}
