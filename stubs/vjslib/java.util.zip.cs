// Stand-in for Visual J#'s vjslib, namespace java.util.zip: only the members that wr_Lib1.Zip calls,
// handing on to SharpZipLib. Java's byte is C#'s sbyte.
using System;
using System.Collections;
using java.io;
using SharpZip = ICSharpCode.SharpZipLib.Zip;

namespace java.util.zip
{
    /// <summary>
    ///  Compress to the zlib format
    /// </summary>
    public class Deflater
    {
        private SharpZip.Compression.Deflater oDeflater;

        public Deflater(int nLevel)
        {
            oDeflater = new SharpZip.Compression.Deflater(nLevel);
        }

        public void setInput(sbyte[] aInput)
        {
            oDeflater.SetInput(wr_SByte.ToByte(aInput, 0, aInput.Length));
        }

        public void finish()
        {
            oDeflater.Finish();
        }

        public bool finished()
        {
            return oDeflater.IsFinished;
        }

        public int deflate(sbyte[] aBuffer)
        {
            byte[] bData = new byte[aBuffer.Length];
            int nCount = oDeflater.Deflate(bData);
            Buffer.BlockCopy(bData, 0, aBuffer, 0, nCount);
            return nCount;
        }
    }

    /// <summary>
    ///  Decompress from the zlib format
    /// </summary>
    public class Inflater
    {
        private SharpZip.Compression.Inflater oInflater = new SharpZip.Compression.Inflater();

        public void setInput(sbyte[] aInput)
        {
            oInflater.SetInput(wr_SByte.ToByte(aInput, 0, aInput.Length));
        }

        public bool finished()
        {
            return oInflater.IsFinished;
        }

        public bool needsInput()
        {
            return oInflater.IsNeedingInput;
        }

        public bool needsDictionary()
        {
            return oInflater.IsNeedingDictionary;
        }

        public int inflate(sbyte[] aBuffer)
        {
            byte[] bData = new byte[aBuffer.Length];
            int nCount = oInflater.Inflate(bData);
            Buffer.BlockCopy(bData, 0, aBuffer, 0, nCount);
            return nCount;
        }
    }

    public class ZipEntry
    {
        public const int DEFLATED = 8;

        internal SharpZip.ZipEntry oEntry;

        public ZipEntry(string cName)
        {
            oEntry = new SharpZip.ZipEntry(cName);
        }

        internal ZipEntry(SharpZip.ZipEntry _Entry)
        {
            oEntry = _Entry;
        }

        /// <summary>
        /// Any int is cast to a method here; Java's setMethod throws IllegalArgumentException for
        /// anything but STORED or DEFLATED.
        /// </summary>
        public void setMethod(int nMethod)
        {
            oEntry.CompressionMethod = (SharpZip.CompressionMethod)nMethod;
        }

        public bool isDirectory()
        {
            return oEntry.IsDirectory;
        }

        public string getName()
        {
            return oEntry.Name;
        }
    }

    public class ZipOutputStream : OutputStream
    {
        public ZipOutputStream(OutputStream oOut)
            : base(new SharpZip.ZipOutputStream(oOut.oStream))
        {
        }

        public void putNextEntry(ZipEntry oEntry)
        {
            ((SharpZip.ZipOutputStream)oStream).PutNextEntry(oEntry.oEntry);
        }

        public void closeEntry()
        {
            ((SharpZip.ZipOutputStream)oStream).CloseEntry();
        }
    }

    public class ZipFile
    {
        private SharpZip.ZipFile oZipFile;

        public ZipFile(string cFile)
        {
            oZipFile = new SharpZip.ZipFile(cFile);
        }

        /// <summary>
        ///  Enumeration of ZipEntry
        /// </summary>
        public Enumeration entries()
        {
            return new wr_ZipEntries(oZipFile.GetEnumerator());
        }

        public InputStream getInputStream(ZipEntry oEntry)
        {
            return new InputStream(oZipFile.GetInputStream(oEntry.oEntry));
        }

        public void close()
        {
            oZipFile.Close();
        }

        private class wr_ZipEntries : Enumeration
        {
            private IEnumerator oEntries;
            private bool lMore;

            public wr_ZipEntries(IEnumerator _Entries)
            {
                oEntries = _Entries;
                lMore = oEntries.MoveNext();
            }

            public bool hasMoreElements()
            {
                return lMore;
            }

            public object nextElement()
            {
                object oEntry = new ZipEntry((SharpZip.ZipEntry)oEntries.Current);
                lMore = oEntries.MoveNext();
                return oEntry;
            }
        }
    }
}
