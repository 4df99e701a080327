/*
 * Compresses and decompresses byte arrays with java.util.zip Deflater and Inflater. String input
 * and output go through Windows-874, and arrays are copied between .NET byte and Java sbyte around
 * each call. It also has its own six-bits-per-character text encoding in ByteArrayToString64 and
 * String64ToByteArray. That encoding is not standard Base64, since its characters and bit order
 * differ, so its text must be read back only by String64ToByteArray.
 */
using System;
using System.Text;
using java.io;
using java.util.zip;


namespace wr_Lib1.Zip
{
    public class wr_Zip1
    {
        /// <summary>
        ///  Compress String Return Byte[]
        /// </summary>
        /// 
        public byte[] CompressString(string sData)
        {       
            byte[] bData = ConvertStringToByteArray(sData);

            return CompressByte(bData);
        }

        /// <summary>
        ///  Compress Byte[] Return Byte[]
        /// </summary>
        /// 
        public byte[] CompressByte(byte[] bData)
        {
            sbyte[] sData;

            sData = ConvertBytetoSByte(bData);

            // Level 9 is the highest compression. finish() marks all input as given, so deflate
            // runs 1024 bytes at a time until finished() reports that the whole stream is out.
            Deflater compressor = new Deflater(9);
            compressor.setInput(sData);
            compressor.finish();
            // The length given is only the starting capacity; the stream grows as output is
            // written.
            ByteArrayOutputStream bos = new ByteArrayOutputStream(sData.Length);
            try
            {
                sbyte[] buf = new sbyte[1024];
                while (!compressor.finished())
                {
                    int count = compressor.deflate(buf);
                    bos.write(buf, 0, count);
                }
            }
            finally
            {
                bos.close();
            }

            return ConvertSBytetoByte(bos.toByteArray());
        }


        /// <summary>
        ///  Decompress Byte[] Return String
        /// </summary>
        /// 
        public string DecompressString(byte[] bData)
        {
            byte[] bDesc;
            bDesc = DecompressByte(bData);
            return ConvertByteArrayToString(bDesc);
        }
        
        /// <summary>
        ///  Decompress Byte[] Return Byte[]
        /// </summary>
        /// 
        public byte[] DecompressByte(byte[] bData)
        {
            sbyte[] sData;

            sData = ConvertBytetoSByte(bData);

            // A default Inflater expects the zlib wrapper that the default Deflater in
            // CompressByte writes, so the two methods pair up.
            Inflater decompressor = new Inflater();
            decompressor.setInput(sData);
            ByteArrayOutputStream bos = new ByteArrayOutputStream(sData.Length);
            try
            {
                sbyte[] buf = new sbyte[1024];
                while (!decompressor.finished())
                {
                    int count = decompressor.inflate(buf);
                    // If no bytes come out and the stream needs more input or a dictionary, no
                    // further call can progress. Truncated data therefore throws
                    // InvalidDataException instead of looping forever.
                    if (count == 0 && !decompressor.finished() && (decompressor.needsInput() || decompressor.needsDictionary()))
                    {
                        throw new System.IO.InvalidDataException("Compressed data is incomplete");
                    }
                    bos.write(buf, 0, count);
                }
            }
            finally
            {
                bos.close();
            }

            return ConvertSBytetoByte(bos.toByteArray());
        }



        /// <summary>
        ///  Conversion String -> Byte
        ///  return byte[]
        ///  use Font "Windows-874"
        /// </summary>
        /// 
        public byte[] ConvertStringToByteArray(string cStr)
        {
            System.Text.Encoding enc = System.Text.Encoding.GetEncoding("Windows-874");
            return enc.GetBytes(cStr);
        }

        /// <summary>
        ///  Conversion Byte -> String
        ///  return string
        ///  use Font "Windows-874"
        /// </summary>
        /// 
        public string ConvertByteArrayToString(byte[] bByte)
        {
            return System.Text.Encoding.GetEncoding("Windows-874").GetString(bByte);
        }

        /// <summary>
        ///  Conversion Byte[] To Base 64 
        ///  Inparameter
        ///  buffer	:	byte[]	:	File Binary Data
        ///  return string
        ///  use Font "Windows-874"
        /// </summary>
        /// 
        public string ByteArrayToString64(byte[] buffer) 
        {
		    // Create Base64 encoded string from the byte array			 
            int i, j;
        
		    int nLength, nResult;


            nLength = buffer.Length;

            // Four characters for every three bytes, rounded up: 3 bytes give 4, 1 byte gives 8/6
            // = 1 plus 1 = 2, and 2 bytes give 16/6 = 2 plus 1 = 3.
            nResult = nLength * 8 / 6;

            if (nLength % 3 > 0)
            {
                nResult++;
            }

            byte b1, b2, b3, b4, b5, b6, b7;

            byte[] rByte = new byte[nResult];

            i = 0;

            j = 0;

            while( !(i >= nLength) & !(j >= nResult) )
            {
                b1 = buffer[i];

                // Bytes past the end count as zero, and only the characters that fit in nResult
                // are stored.
                b2 = 0;

                b3 = 0;

                if (! (i+1 >= nLength ) )
                {
                    b2 = buffer[i + 1];
                }

                if (!(i + 2 >= nLength))
                {
                    b3 = buffer[i + 2];
                }

                // Bits are interleaved, not taken in sequence: b4 gets bits 7-6 of each of the
                // three bytes, b5 bits 5-4, b6 bits 3-2 and b7 bits 1-0. Example: 0xFF,0x00,0x00
                // gives 0x30 four times, which becomes 0x70 after the offset below.
                b4 = (byte)((((((b1 & 0xc0) >> 2) & 0x30) | ((b2 & 0xC0) >> 4) & 0x0C) | ((b3 & 0xC0) >> 6) & 0x03));

                b5 = (byte)((b1 & 0x30) | ((b2 & 0x30) >> 2) & 0x0c | ((b3 & 0x30) >> 4) & 0x03);

                b6 = (byte)((((((b1 & 0x0C) << 2) & 0x30) | (b2 & 0x0C)) | ((b3 & 0x0C) >> 2) & 0x03));

                b7 = (byte)((((((b1 & 0x03) << 4) & 0x30) | ((b2 & 0x03) << 2) & 0x0C) | (b3 & 0x03)));


                // Setting bit 6 puts every character in 0x40 to 0x7F, the ASCII part of
                // Windows-874, so the bytes convert to a string and back unchanged.
                b4 = (byte)((b4 & 0x3F) | 0x40);

                b5 = (byte)((b5 & 0x3F) | 0x40);

                b6 = (byte)((b6 & 0x3F) | 0x40);

                b7 = (byte)((b7 & 0x3F) | 0x40);


                rByte[j] = b4;

                if (!(j + 1 >= nResult))
                {
                    rByte[j + 1] = b5;
                }

                if (!(j + 2 >= nResult))
                {
                    rByte[j + 2] = b6;
                }

                if (!(j + 3 >= nResult))
                {
                    rByte[j + 3] = b7;
                }
              
                i = i + 3;

                j = j + 4;
            }

            return ConvertByteArrayToString(rByte);
        }


        public byte[] String64ToByteArray(string cData)
        {
            int i, j;

            int nLength, nResult;            

            // แปลง String to byte 
            byte[] bByte =ConvertStringToByteArray(cData);

            nLength = bByte.Length;

            // Three bytes for every four characters, rounded down: 4 give 3, 2 give 12/8 = 1 and 3
            // give 18/8 = 2. These match the lengths ByteArrayToString64 produces.
            nResult = nLength * 6 /8;

            byte b1, b2, b3, b4, b5, b6, b7;

            byte[] rByte = new byte[nResult];

            i = 0;

            j = 0;

            while (!(i >= nLength) & !(j >= nResult))
            {
                b4 = bByte[i];

                b5 = 0;

                b6 = 0;

                b7 = 0;

                if (!(i + 1 >= nLength))
                {
                    b5 = bByte[i + 1];
                }

                if (!(i + 2 >= nLength))
                {
                    b6 = bByte[i + 2];
                }

                if (!(i + 3 >= nLength))
                {
                    b7 = bByte[i + 3];
                }

                // Reverses the interleave after masking off the 0x40 offset. b1 collects bits 5-4
                // of the four characters, b2 bits 3-2 and b3 bits 1-0, rebuilding each byte two
                // bits at a time.
                b1 = (byte)(((((b4 & 0x3f) << 2) & 0xc0) | (((b5 & 0x3f)) & 0x30) | (((b6 & 0x3f)>>2) & 0x0c) | (((b7 & 0x3f) >> 4) & 0x03)));
                
                b2 = (byte)(((((b4 & 0x3f) << 4) & 0xc0) | (((b5 & 0x3f) <<2 ) & 0x30 )| (((b6 & 0x3f)) & 0x0c) |(((b7 & 0x3f) >> 2) & 0x03)));
                
                b3 = (byte)(((((b4 & 0x3f) << 6) & 0xc0) | (((b5 & 0x3f) << 4) & 0x30) | (((b6 & 0x3f) << 2) & 0x0c) | (((b7 & 0x3f)) & 0x03)));


                rByte[j] = b1;

                if (!(j + 1 >= nResult))
                {
                    rByte[j + 1] = b2;
                }

                if (!(j + 2 >= nResult))
                {
                    rByte[j + 2] = b3;
                }

               i = i + 4;

                j = j + 3;
            }            
            return rByte;
        }



        public byte[] ConvertSBytetoByte(sbyte[] aSByte)
        {
            int count = aSByte.Length;
            byte[] newBytes = new byte[count];
            // BlockCopy copies raw bits, so byte 0xFF becomes sbyte -1 and back with no range
            // check or change.
            Buffer.BlockCopy(aSByte, 0, newBytes, 0, count);
            return newBytes;
        }


        public sbyte[] ConvertBytetoSByte(byte[] aByte)
        {
            int count = aByte.Length;
            sbyte[] newBytes = new sbyte[count];
            Buffer.BlockCopy(aByte, 0, newBytes, 0, count);
            return newBytes;
        }
    }
}
