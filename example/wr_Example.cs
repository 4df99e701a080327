/*
 * Runs each job of wr_Lib1 once on the file and key given on the command line and prints one line
 * per job. Most lines end with whether the round trip gave back the input. The file is read once
 * as text and once as raw bytes: text jobs are checked against the text, and byte and file jobs
 * against the bytes. The file jobs leave their output beside the input as FILE.enc, FILE.dec,
 * FILE.zip, the folder FILE_out and FILE.xml.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using wr_Lib1.Security;
using wr_Lib1.Xml.Serializtion;
using wr_Lib1.Zip;

namespace ALLANIX.Example
{
    /// <summary>
    ///  Example: each job of the library once on a file and a key, one line each
    /// </summary>
    public class wr_Example
    {
        /// <summary>
        /// Returns 1 without running any job unless there are exactly two arguments, else 0 after
        /// the last job.
        /// </summary>
        public static int Main(string[] aArgs)
        {
            if (aArgs.Length != 2)
            {
                Console.WriteLine("usage: mono wr_Example.exe FILE KEY");
                return 1;
            }
            // Mono's own Windows-874 table drops cipher bytes: use the Windows one
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            string cFile = aArgs[0];
            string cKey = aArgs[1];
            // ReadAllText decodes by byte order mark or else as UTF-8, so for a file in another
            // encoding the text and the bytes below need not match; each check compares against
            // the one its job started from.
            string cText = File.ReadAllText(cFile);
            byte[] bData = File.ReadAllBytes(cFile);

            wr_Encrypt1 oEncrypt = new wr_Encrypt1();
            string cCipher = oEncrypt.EncryptBinString(cText, cKey);
            Console.WriteLine("Text encrypted to {0} characters, decrypted: {1}", cCipher.Length, Same(oEncrypt.DecryptBinString(cCipher, cKey) == cText));

            // The codes are printed as returned; the tests expect 0 for success, -1 for a missing
            // source and -2 for a destination that can't be created.
            int nEncrypt = oEncrypt.EncryptBinFile(cFile, cFile + ".enc", cKey);
            int nDecrypt = oEncrypt.DecryptBinFile(cFile + ".enc", cFile + ".dec", cKey);
            Console.WriteLine("File encrypted to {0}.enc ({1}), decrypted to {0}.dec ({2}): {3}", cFile, nEncrypt, nDecrypt, Same(File.ReadAllBytes(cFile + ".dec").SequenceEqual(bData)));

            wr_Zip1 oZip1 = new wr_Zip1();
            byte[] bZip = oZip1.CompressString(cText);
            Console.WriteLine("Text of {0} bytes compressed to {1} bytes, decompressed: {2}", oZip1.ConvertStringToByteArray(cText).Length, bZip.Length, Same(oZip1.DecompressString(bZip) == cText));

            byte[] bHead = bData.Take(30).ToArray();
            string cData64 = oZip1.ByteArrayToString64(bHead);
            Console.WriteLine("First {0} bytes as String64 {1}, back: {2}", bHead.Length, cData64, Same(oZip1.String64ToByteArray(cData64).SequenceEqual(bHead)));

            wr_Zip2 oZip2 = new wr_Zip2();
            bool lZip = oZip2.FileToZip(cFile + ".zip", cFile);
            bool lExtract = oZip2.ExtractToFile(cFile + ".zip", cFile + "_out");
            // The extracted copy is looked for under the bare file name, directly in the output
            // folder, as the tests show for a file zipped from a subfolder.
            string cOut = Path.Combine(cFile + "_out", Path.GetFileName(cFile));
            Console.WriteLine("Zipped to {0}.zip ({1}), extracted to {2} ({3}): {4}", cFile, lZip, cOut, lExtract, Same(File.ReadAllBytes(cOut).SequenceEqual(bData)));

            wr_ArrayParameter oPara = new wr_ArrayParameter(new object[] { Path.GetFileName(cFile), bData.Length, cKey });
            wr_ArrayParameter oBack = new wr_ArrayParameter().Deserialization(oPara.Serialization());
            Console.WriteLine("Parameters through XML: {0}", string.Join(", ", oBack.getArray()));

            wr_XmlSerialization oXml = new wr_XmlSerialization();
            oXml.SerialFile(cFile + ".xml", oPara);
            // ALLANIX.wr_ArrayParameter is the full name of the class used unqualified above,
            // which resolves from inside ALLANIX.Example.
            oBack = (wr_ArrayParameter)oXml.DeserialFile(cFile + ".xml", "ALLANIX.wr_ArrayParameter");
            Console.WriteLine("Parameters written to {0}.xml, read back by class name: {1}", cFile, string.Join(", ", oBack.getArray()));

            // The object is built from its class name alone, and its result is decompressed by
            // oZip1, so the check shows the two instances agree on the format.
            wr_getObject oObject = new wr_getObject("wr_Lib1.Zip.wr_Zip1");
            bZip = (byte[])oObject.runMethod("CompressString", new object[] { cText });
            Console.WriteLine("wr_Lib1.Zip.wr_Zip1 made by name compressed the text to {0} bytes: {1}", bZip.Length, Same(oZip1.DecompressString(bZip) == cText));
            return 0;
        }

        private static string Same(bool lSame)
        {
            return lSame ? "same as the input" : "DIFFERS from the input";
        }
    }
}
