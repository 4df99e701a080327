/*
 * Scrambles bytes with a key in three steps and undoes them in reverse order. The steps are an XOR
 * with the key read forward, five rotations of the whole buffer left by three bits, then an XOR
 * with the key read backward. The string, byte and file entry points all funnel into EncryptBin
 * and DecryptBin, converting text through the Windows-874 code page. The file methods work in 1 MB
 * chunks, each treated as its own buffer, so decrypting must use the same chunk size as
 * encrypting.
 */
using System;
using System.Text;

namespace wr_Lib1.Security
{
    public class wr_Encrypt1
    {
        /// <summary>
        /// Number of 3-bit rotations, 15 bits in all. EncryptBin and DecryptBin must use the same
        /// count.
        /// </summary>
        private int nMaxRound = 5;

        public wr_Encrypt1()
        {

        }

        /// <summary>
        ///  Encrypt Data to Binary Text
        /// </summary>
        /// 
        public string EncryptBinString(string sData, string sKey)
        {
            byte[] bRes = EncryptBin(ConvertStringToByteArray(sData), ConvertStringToByteArray(sKey));
            return ConvertByteArrayToString(bRes);
        }

        public byte[] EncryptBinByte(string sData, string sKey)
        {            
            return EncryptBin(ConvertStringToByteArray(sData), ConvertStringToByteArray(sKey));
        }

        public string EncryptBinString(byte[] bDatas,byte[] bKeys)
        {
            byte[] bRes = EncryptBin(bDatas, bKeys);
            return ConvertByteArrayToString(bRes);
        }

        public byte[] EncryptBin(byte[] bDatas, string sKey)
        {
            return EncryptBin( bDatas,ConvertStringToByteArray(sKey));
        }
        


        public byte[] EncryptBin(byte[] bDatas, byte[] bKeys)
        {
            int nC1, nC2, nC3;
            // The output has the same length as the input. The key must have at least one byte
            // whenever the data is not empty, as the loops index bKeys directly.
            int nDataLen = bDatas.Length;
            int nKeyLen = bKeys.Length;

            byte b1, b2, b3;
            byte[] rByte = new byte[nDataLen];


            // Start Round Encrypt
            // XOR Keys
            
            nC2 = 0;
            nC1 = 0;
            nC3 = 0;
            // The first pass uses key byte i mod key length, so a 3-byte key XORs data bytes
            // 0,1,2,3 with key bytes 0,1,2,0.
            for (nC1 = 0; nC1 < nDataLen; nC1++)
            {
                b2 = (byte)(bDatas[nC1] ^ bKeys[nC2]);
                rByte[nC1] = b2;

                nC2 += 1;

                if (!(nC2 < nKeyLen))
                { nC2 = 0; }
            }

            // Shift Round Bit
            for (nC3 = 0; nC3 < nMaxRound && nDataLen > 0; nC3++)
            {
                // For a single byte the inner loop is skipped and only the wrap step runs,
                // rotating the byte by 3: 0xE1 (11100001) becomes 0x0F (00001111).
                nC1 = 0;

                // Saves the top 3 bits of the first byte before it is overwritten. They wrap round
                // into the low bits of the last byte, so each round rotates the entire buffer left
                // as one bit string. The nDataLen > 0 guard keeps an empty buffer from reaching
                // rByte[0].
                b2 = (byte)((rByte[nC1] & 0xE0) >> 5 & 0x07);

                // By Round
                for (nC1 = 0; nC1 < (nDataLen - 1); nC1++)
                {                                        
                    // Shift
                    b1 = (byte)((rByte[nC1] << 3) & 0xF8);
                    // Get First 3 bit byte next
                    b3 = (byte)((rByte[nC1+1] & 0xE0) >> 5 & 0x07);
                    // Each byte keeps its low 5 bits moved up and takes the top 3 bits of the next
                    // byte, which the forward loop has not changed yet.
                    b1 = (byte)(b1 | b3);
                    // Set Data
                    rByte[nC1] = b1;
                }

                    // Shift Last
                    b1 = (byte)((rByte[nC1] << 3) & 0xF8);
                    // Add First 3 bit of First Data
                    b1 = (byte)(b1 | b2);
                    // Set Data
                    rByte[nC1] = b1;
                

            }
            // XOR Keys again

            nC2 = 0;
            nC1 = nDataLen - 1;
            // The last pass reads the key backward from its last byte, so a 3-byte key XORs data
            // bytes 0,1,2,3 with key bytes 2,1,0,2.
            nC3 = nKeyLen - 1;

            for (nC1 = 0; nC1 < nDataLen; nC1++)
            {
                b2 = (byte)(rByte[nC1] ^ bKeys[nC3]);
                rByte[nC1] = b2;

                nC3 -= 1;

                if (nC3 < 0)
                { nC3 = nKeyLen - 1; }
            }
            return rByte;
        }

        /// <summary>
        ///  Decrypt Data to Binary Text
        /// </summary>
        /// 
        public string DecryptBinString(string sData, string sKey)
        {
            byte[] bRes = DecryptBin(ConvertStringToByteArray(sData), ConvertStringToByteArray(sKey));
            return ConvertByteArrayToString(bRes);
        }

        public byte[] DecryptBinByte(string sData, string sKey)
        {            
            return DecryptBin(ConvertStringToByteArray(sData), ConvertStringToByteArray(sKey));
        }

        public string DecryptBinString(byte[] bDatas, byte[]bKeys)
        {
            byte[] bRes = DecryptBin(bDatas, bKeys);
            return ConvertByteArrayToString(bRes);
        }

        public byte[] DecryptBin(byte[] bDatas, string sKeys)
        {
            return DecryptBin(bDatas, ConvertStringToByteArray(sKeys));
        }


        public byte[] DecryptBin(byte[] bDatas, byte[] bKeys)
        {
            int nC1, nC3;
            int nDataLen = bDatas.Length;
            int nKeyLen = bKeys.Length;

            byte b1, b2, b3;
            byte[] rByte = new byte[nDataLen];


            // Start Round Decrypt            

            nC1 = 0;
            // Undoes EncryptBin's last pass first, walking the key backward from its last byte
            // exactly as that pass did.
            nC3 = nKeyLen - 1 ;
            for (nC1 = 0; nC1 < nDataLen; nC1++) 
            {
                b2 = (byte)(bDatas[nC1] ^ bKeys[nC3]);
                rByte[nC1] = b2;

                nC3 -= 1;
                if (nC3 < 0)
                { nC3 = nKeyLen - 1; }
            }

            // Un Shift Round Bit
            for (nC3 = 0; nC3 < nMaxRound && nDataLen > 0; nC3++)
            {
                
                nC1 = nDataLen-1;

                // Saves the low 3 bits of the last byte, moved to the top; they belong to the
                // first byte, reversing the wrap in EncryptBin. Example: 0x0F gives 0xE0 here and
                // 0x0F >> 3 = 0x01, so the byte returns to 0xE1.
                b2 = (byte)((rByte[nC1] & 0x7) << 5 & 0xF8);
                
                  // By Round
                for (nC1 = nDataLen - 1; nC1 > 0; nC1--)
                {
                    // UnShift
                    b1 = (byte)((rByte[nC1] >> 3) & 0x1F);
                    // Get Last 3 bit byte before
                    b3 = (byte)((rByte[nC1-1] & 0x7) << 5 & 0xF8);
                    // Recover Remain bit
                    b1 = (byte)(b1 | b3);
                    // Set Data
                    rByte[nC1] = b1;
                }

                // UnShift Last
                b1 = (byte)((rByte[nC1] >> 3) & 0x1F);
                // Add Last 3 bit of Last Data
                b1 = (byte)(b1 | b2);
                // Set Data
                rByte[nC1] = b1;
                

            }
            // XOR Keys again

            nC1 = 0;
            nC3 = 0;
            // The final pass undoes EncryptBin's first XOR, reading the key forward from index 0.
            for (nC1 = 0; nC1 < nDataLen; nC1++)
            {
                b1 = (byte)(rByte[nC1] ^ bKeys[nC3]);
                rByte[nC1] = b1;

                nC3 += 1;

                if (!(nC3 < nKeyLen))
                { nC3 = 0; }
            }

            return rByte;
        }


        /// <summary>
        ///  Conversion String -> Byte
        ///  return byte[]
        ///  use Font "Windows-874"
        /// </summary>
        /// 
        public byte[] ConvertStringToByteArray(string cStr)
        {
            // Windows-874 uses one byte per character. Characters the code page lacks are replaced
            // during encoding, so such text does not come back as it went in.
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
        ///  Encrypt Binary File
        /// </summary>
        /// 
        public int EncryptBinFile(string cSrcFile, string cDesFile, string cKey)
        {
            // Returns 0 on success, -1 when the source file does not exist, and -2 when any
            // exception occurs while reading, transforming or writing. cDesFile is created or
            // overwritten.
            int nReturn = 0;
            byte[] aByte;
            byte[] aKey = ConvertStringToByteArray(cKey);
            int nBuffer = 1024*1024;

            long nLength=0;
            long nPos=0;
            int nRead=0;
            System.IO.FileStream fSRead = null;
            System.IO.FileStream fSWrite = null;

            // Check File is Exists
            if (System.IO.File.Exists(cSrcFile))
            {
                try
                {
                    // Read File
                    fSRead = new System.IO.FileStream(cSrcFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    fSRead.Position = nPos;
                    nLength = fSRead.Length;

                    fSWrite = new System.IO.FileStream(cDesFile, System.IO.FileMode.Create);
                    while (nPos < nLength)
                    {
                        nRead = nBuffer;
                        // The last chunk is shortened to what remains, so a 2.5 MB file is read as
                        // 1 MB, 1 MB and 0.5 MB.
                        if (nLength - nPos < nBuffer) { nRead = (int)(nLength - nPos); }
                        aByte = new byte[nRead];
                        nRead = fSRead.Read(aByte, 0, nRead);

                        // Each chunk is encrypted on its own, so the key position and the bit
                        // rotation restart at every 1 MB boundary.
                        aByte = EncryptBin(aByte, aKey);

                        fSWrite.Write(aByte, 0, nRead);

                        nPos = nPos + nRead;

                    }
                    fSRead.Close();
                    fSWrite.Close();
                }
                catch
                {
                    // Error Handle

                    nReturn = -2;
                }
                finally
                {
                    // Closes the streams when an exception skipped the Close calls above. Closing
                    // a FileStream that is already closed has no effect.
                    if (fSRead != null) { fSRead.Close(); }
                    if (fSWrite != null) { fSWrite.Close(); }
                }
            }
            else 
            { 
                // File not Found

                nReturn = -1;
            }

            return nReturn;
        }

        public int DecryptBinFile(string cSrcFile, string cDesFile, string cKey)
        {
            // Mirrors EncryptBinFile with the same return codes and the same 1 MB chunk size, so
            // each chunk is reversed with the boundaries it was encrypted with.
            int nReturn = 0;
            byte[] aByte;
            byte[] aKey = ConvertStringToByteArray(cKey);
            int nBuffer = 1024 * 1024;

            long nLength = 0;
            long nPos = 0;
            int nRead = 0;
            System.IO.FileStream fSRead = null;
            System.IO.FileStream fSWrite = null;

            // Check File is Exists
            if (System.IO.File.Exists(cSrcFile))
            {
                try
                {
                    // Read File
                    fSRead = new System.IO.FileStream(cSrcFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    fSRead.Position = nPos;
                    nLength = fSRead.Length;

                    fSWrite = new System.IO.FileStream(cDesFile, System.IO.FileMode.Create);
                    while (nPos < nLength)
                    {
                        nRead = nBuffer;
                        if (nLength - nPos < nBuffer) { nRead = (int)(nLength - nPos); }
                        aByte = new byte[nRead];
                        nRead = fSRead.Read(aByte, 0, nRead);

                        aByte = DecryptBin(aByte, aKey);

                        fSWrite.Write(aByte, 0, nRead);

                        nPos = nPos + nRead;

                    }
                    fSRead.Close();
                    fSWrite.Close();
                }
                catch
                {
                    // Error Handle

                    nReturn = -2;
                }
                finally
                {
                    if (fSRead != null) { fSRead.Close(); }
                    if (fSWrite != null) { fSWrite.Close(); }
                }
            }
            else
            {
                // File not Found

                nReturn = -1;
            }

            return nReturn;
        }

    }
}
