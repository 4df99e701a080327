// Stand-in for Visual J#'s vjslib, namespace java.io: only the members that wr_Lib1.Zip calls,
// over System.IO streams. Java's byte is C#'s sbyte.
using System;

namespace java.io
{
    /// <summary>
    ///  Conversion sbyte[] -> byte[] (Buffer.BlockCopy: Mono refuses Array.Copy between them)
    /// </summary>
    internal static class wr_SByte
    {
        public static byte[] ToByte(sbyte[] aSByte, int nOffset, int nLength)
        {
            byte[] bData = new byte[nLength];
            Buffer.BlockCopy(aSByte, nOffset, bData, 0, nLength);
            return bData;
        }
    }

    /// <summary>
    ///  Input Stream over a .NET Stream
    /// </summary>
    public class InputStream
    {
        internal System.IO.Stream oStream;

        internal InputStream(System.IO.Stream _Stream)
        {
            oStream = _Stream;
        }

        public int read(sbyte[] aBuffer)
        {
            return read(aBuffer, 0, aBuffer.Length);
        }

        /// <summary>
        ///  Read up to nLength bytes
        ///  return count read, -1 at end of stream
        /// </summary>
        public int read(sbyte[] aBuffer, int nOffset, int nLength)
        {
            byte[] bData = new byte[nLength];
            int nRead = oStream.Read(bData, 0, nLength);
            if (nRead == 0 && nLength > 0)
            {
                return -1;
            }
            Buffer.BlockCopy(bData, 0, aBuffer, nOffset, nRead);
            return nRead;
        }

        public void close()
        {
            oStream.Close();
        }
    }

    public class FileInputStream : InputStream
    {
        /// <summary>
        /// A missing file throws System.IO's FileNotFoundException or DirectoryNotFoundException
        /// here, where vjslib's FileInputStream throws java.io.FileNotFoundException.
        /// </summary>
        public FileInputStream(string cFile)
            : base(new System.IO.FileStream(cFile, System.IO.FileMode.Open, System.IO.FileAccess.Read))
        {
        }
    }

    /// <summary>
    ///  Output Stream over a .NET Stream
    /// </summary>
    public class OutputStream
    {
        internal System.IO.Stream oStream;

        internal OutputStream(System.IO.Stream _Stream)
        {
            oStream = _Stream;
        }

        public void write(sbyte[] aBuffer, int nOffset, int nLength)
        {
            oStream.Write(wr_SByte.ToByte(aBuffer, nOffset, nLength), 0, nLength);
        }

        public void close()
        {
            oStream.Close();
        }
    }

    public class FileOutputStream : OutputStream
    {
        public FileOutputStream(string cFile)
            : base(new System.IO.FileStream(cFile, System.IO.FileMode.Create))
        {
        }
    }

    public class ByteArrayOutputStream : OutputStream
    {
        public ByteArrayOutputStream(int nSize)
            : base(new System.IO.MemoryStream(nSize))
        {
        }

        public sbyte[] toByteArray()
        {
            byte[] bData = ((System.IO.MemoryStream)oStream).ToArray();
            sbyte[] aSByte = new sbyte[bData.Length];
            Buffer.BlockCopy(bData, 0, aSByte, 0, bData.Length);
            return aSByte;
        }
    }
}
