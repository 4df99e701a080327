/*
 * Checks each job of wr_Lib1 by a round trip, then the error codes of the file and XML jobs, with
 * xUnit. xUnit creates a new instance for each test, so the constructor gives every test its own
 * empty folder under the temp path and Dispose deletes it with all it holds. Every file a test
 * writes goes into that folder. The static constructor registers the code page provider once,
 * before any test in the class runs.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using wr_Lib1.Security;
using wr_Lib1.Xml.Serializtion;
using wr_Lib1.Zip;
using Xunit;

namespace ALLANIX.Tests
{
    /// <summary>
    ///  One test for each job of the library, then the error paths of the file and XML jobs
    /// </summary>
    public class wr_JobTests : IDisposable
    {
        /// <summary>
        /// Thai and Latin characters together, so the string jobs meet multi-byte characters as
        /// well as ASCII.
        /// </summary>
        private const string cText = "สวัสดีครับ ภาษาไทย and Latin text, 1234";
        /// <summary>
        /// Format N gives the GUID as 32 hex digits without hyphens, so each test instance gets a
        /// folder name of its own.
        /// </summary>
        private readonly string cDir = Path.Combine(Path.GetTempPath(), "wr_JobTests_" + Guid.NewGuid().ToString("N"));

        static wr_JobTests()
        {
            // Mono's own Windows-874 table drops cipher bytes: use the Windows one
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public wr_JobTests()
        {
            Directory.CreateDirectory(cDir);
        }

        public void Dispose()
        {
            Directory.Delete(cDir, true);
        }

        [Fact]
        public void EncryptBinString_DecryptBinString()
        {
            wr_Encrypt1 oEncrypt = new wr_Encrypt1();

            string cCipher = oEncrypt.EncryptBinString(cText, "key-กุญแจ");

            Assert.NotEqual(cText, cCipher);
            Assert.Equal(cText, oEncrypt.DecryptBinString(cCipher, "key-กุญแจ"));
            // Decrypting with a wrong key must not give the text back.
            Assert.NotEqual(cText, oEncrypt.DecryptBinString(cCipher, "another"));
            // An empty string must come back empty.
            Assert.Equal("", oEncrypt.DecryptBinString(oEncrypt.EncryptBinString("", "key"), "key"));
        }

        [Fact]
        public void EncryptBinFile_DecryptBinFile()
        {
            wr_Encrypt1 oEncrypt = new wr_Encrypt1();
            byte[] bData = new byte[3000];
            // A fixed seed makes the 3000 bytes the same on every run, and random bytes cover
            // values a text file would not hold.
            new Random(1).NextBytes(bData);
            string cFile = Path.Combine(cDir, "data.bin");
            File.WriteAllBytes(cFile, bData);

            Assert.Equal(0, oEncrypt.EncryptBinFile(cFile, cFile + ".enc", "key"));
            Assert.NotEqual(bData, File.ReadAllBytes(cFile + ".enc"));
            Assert.Equal(0, oEncrypt.DecryptBinFile(cFile + ".enc", cFile + ".dec", "key"));
            Assert.Equal(bData, File.ReadAllBytes(cFile + ".dec"));
        }

        [Fact]
        public void CompressString_DecompressString()
        {
            wr_Zip1 oZip = new wr_Zip1();
            // Six copies give the compressor repetition to find, so the size check below can pass;
            // one short string could come out larger once the zlib header and checksum are added.
            string cRepeat = string.Concat(cText, cText, cText, cText, cText, cText);

            byte[] bZip = oZip.CompressString(cRepeat);

            // 0x78 is the usual first byte of a zlib stream: deflate with a 32 KB window.
            Assert.Equal(0x78, bZip[0]);
            Assert.True(bZip.Length < oZip.ConvertStringToByteArray(cRepeat).Length);
            Assert.Equal(cRepeat, oZip.DecompressString(bZip));
            // The first half of the stream must make DecompressByte throw InvalidDataException
            // rather than return part of the text.
            Assert.Throws<InvalidDataException>(() => oZip.DecompressByte(bZip.Take(bZip.Length / 2).ToArray()));
        }

        [Fact]
        public void ByteArrayToString64_String64ToByteArray()
        {
            wr_Zip1 oZip = new wr_Zip1();
            byte[] bData = new byte[] { 0x00, 0xFF, 0x80, 0x7F, 0x3C, 0xC3, 0x12, 0xAB, 0xE9 };

            string cData = oZip.ByteArrayToString64(bData);

            // Nine bytes give 12 characters, four for each group of three. The input includes
            // 0x00, 0x7F, 0x80 and 0xFF to reach both ends of the range and the sign boundary.
            Assert.Equal(12, cData.Length);
            Assert.Equal(bData, oZip.String64ToByteArray(cData));
        }

        [Fact]
        public void FileToZip_ExtractToFile()
        {
            wr_Zip2 oZip = new wr_Zip2();
            string cFile = Path.Combine(cDir, "d", "report.txt");
            string cOut = Path.Combine(cDir, "out");
            Directory.CreateDirectory(Path.GetDirectoryName(cFile));
            byte[] bData = Encoding.UTF8.GetBytes(cText + cText + cText);
            File.WriteAllBytes(cFile, bData);

            Assert.True(oZip.FileToZip(Path.Combine(cDir, "report.zip"), cFile));
            Assert.True(oZip.ExtractToFile(Path.Combine(cDir, "report.zip"), cOut));
            // Only report.txt, directly under out, may appear: the subfolder d it was zipped from
            // is not recreated.
            Assert.Equal(new string[] { Path.Combine(cOut, "report.txt") }, Directory.GetFiles(cOut, "*", SearchOption.AllDirectories));
            Assert.Equal(bData, File.ReadAllBytes(Path.Combine(cOut, "report.txt")));

            // An entry named with ../ stays out of the folder's parent
            java.util.zip.ZipOutputStream oOut = new java.util.zip.ZipOutputStream(new java.io.FileOutputStream(Path.Combine(cDir, "up.zip")));
            // The entry has no data and the stream is closed without closeEntry; only its name
            // matters here.
            oOut.putNextEntry(new java.util.zip.ZipEntry("../up.txt"));
            oOut.close();
            Assert.Throws<IOException>(() => oZip.ExtractToFile(Path.Combine(cDir, "up.zip"), cOut));
            // cDir is the parent of out, where ../up.txt would have landed.
            Assert.False(File.Exists(Path.Combine(cDir, "up.txt")));
        }

        [Fact]
        public void SerialFile_DeserialFile_ByClassName()
        {
            wr_XmlSerialization oXml = new wr_XmlSerialization();
            string cFile = Path.Combine(cDir, "para.xml");

            Assert.True(oXml.SerialFile(cFile, new wr_ArrayParameter(new object[] { "ไทย", 7 })));
            wr_ArrayParameter oPara = (wr_ArrayParameter)oXml.DeserialFile(cFile, "ALLANIX.wr_ArrayParameter");

            Assert.Equal(new object[] { "ไทย", 7 }, oPara.getArray());
        }

        [Fact]
        public void ArrayParameter_Serialization_Deserialization()
        {
            wr_ArrayParameter oPara = new wr_ArrayParameter();
            oPara.setArray(new object[] { "name", 42 });
            oPara.Add(2.5);
            oPara.Add(true);

            wr_ArrayParameter oBack = new wr_ArrayParameter().Deserialization(oPara.Serialization());

            Assert.Equal(new object[] { "name", 42, 2.5, true }, oBack.getArray());
            // The 42 must come back as exactly an int, not another numeric type or a string.
            Assert.IsType<int>(oBack.getArray()[1]);
        }

        [Fact]
        public void getObject_ByClassName()
        {
            // The outer array is the argument list, holding one argument, the array {"a"}, which
            // getArray later shows as the first item.
            wr_getObject oObject = new wr_getObject("ALLANIX.wr_ArrayParameter", new object[] { new object[] { "a" } });

            oObject.runMethod("Add", new object[] { 5 });
            Assert.Equal(new object[] { "a", 5 }, (object[])oObject.runMethod("getArray"));

            // The field aPara is set and read back by name.
            oObject.setField("aPara", new ArrayList { "b" });
            Assert.Equal(new ArrayList { "b" }, oObject.getField("aPara"));
            // An unknown method name gives null instead of throwing.
            Assert.Null(oObject.runMethod("NoSuchMethod"));
            Assert.IsType<wr_Zip1>(new wr_getObject("wr_Lib1.Zip.wr_Zip1").getObject());
        }

        [Fact]
        public void ErrorPaths_GiveTheirCodes()
        {
            wr_Encrypt1 oEncrypt = new wr_Encrypt1();
            string cFile = Path.Combine(cDir, "data.txt");
            File.WriteAllText(cFile, cText);

            // EncryptBinFile, DecryptBinFile: no such source file, and a destination that can't be made
            Assert.Equal(-1, oEncrypt.EncryptBinFile(Path.Combine(cDir, "none.txt"), cFile + ".enc", "key"));
            Assert.Equal(-1, oEncrypt.DecryptBinFile(Path.Combine(cDir, "none.txt"), cFile + ".dec", "key"));
            // The source exists, so the -2 here comes from the destination, whose folder does not
            // exist.
            Assert.Equal(-2, oEncrypt.EncryptBinFile(cFile, Path.Combine(cDir, "no", "such.enc"), "key"));

            // DeserialString: malformed XML gives back no object of that class
            wr_XmlSerialization oXml = new wr_XmlSerialization();
            // The test only requires that what comes back for the unclosed XML is not a
            // wr_ArrayParameter.
            Assert.IsNotType<wr_ArrayParameter>(oXml.DeserialString("<wr_ArrayParameter><aPara>", "ALLANIX.wr_ArrayParameter"));
        }
    }
}
