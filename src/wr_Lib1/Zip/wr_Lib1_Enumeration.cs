/*
 * Lets C# foreach walk a java.util.Enumeration, such as the entries of a java.util.zip ZipFile.
 * wr_Zip2 uses this to write one file into a new zip archive or to extract every file of an
 * archive into a folder. EnumerationAdapter holds a delegate rather than an enumeration, so each
 * GetEnumerator call gets its own wrapper that asks the delegate for a fresh enumeration.
 * Extraction checks each entry's resolved path against the target folder before writing.
 */
using System;

namespace wr_Lib1.Zip
{
	using System;
	using System.Collections;
	using System.IO;
	using java.io;
	using java.util;
	using java.util.zip;

	/// <summary>
	///  Method Return java.util.Enumeration (ZipFile.entries)
	/// </summary>
	public delegate Enumeration EnumerationMethod();

	public class EnumerationAdapter : IEnumerable
	{
		/// <summary>
		/// A null delegate throws ArgumentException here, so the wrapper can call m_Method without
		/// checking.
		/// </summary>
		public EnumerationAdapter (EnumerationMethod method) {
			if (null == method)
			{
				throw new ArgumentException();
			}
			m_Method = method;
		}

		public IEnumerator GetEnumerator () {
			return new EnumerationWrapper(m_Method);
		}
    
		private class EnumerationWrapper : IEnumerator
		{
			/// <summary>
			/// The enumeration is not fetched here; MoveNext fetches it through Reset on first use.
			/// </summary>
			public EnumerationWrapper(EnumerationMethod method) {
				m_Method = method;
			}

			/// <summary>
			/// Holds the last element MoveNext returned and is null before the first call. It stays
			/// unchanged once the enumeration is exhausted.
			/// </summary>
			public Object Current {
				get {
					return m_Current;
				}
			}

			public void Reset () {
				// Starts over by asking the delegate for a new enumeration; a null result throws
				// InvalidOperationException.
				m_Wrapped = m_Method();

				if (null == m_Wrapped) {
					throw new InvalidOperationException();
				}
			}

			public bool MoveNext () {
				if (null == m_Wrapped) {
					Reset();
				}

				// hasMoreElements is checked first, so nextElement is never called on an exhausted
				// enumeration.
				bool bRet = m_Wrapped.hasMoreElements();
                        
				if (bRet) {
					m_Current = m_Wrapped.nextElement();
				}

				return bRet;
			}
    
			private EnumerationMethod m_Method;
			private Enumeration m_Wrapped;
			private Object m_Current;
		}
    
		private EnumerationMethod m_Method;
	}
}

namespace wr_Lib1.Zip
{
    using System;
    using System.Collections;
    using System.IO;
    using java.io;
    using java.util;
    using java.util.zip;

    public class wr_Zip2
    {
        public bool FileToZip(string cZipFile,string cFileName)
        {
            bool lReturn = false;
            // get file name
            string cPathFile = cFileName;
            // Only the last path segment becomes the entry name, so a path ending in a.txt is
            // stored as a.txt with no folders.
            string[] aFName = cPathFile.Split(Path.DirectorySeparatorChar);
            string cFile = aFName[aFName.Length-1];
                        

            // FileOutputStream creates or truncates cZipFile, so an existing archive there is
            // replaced rather than added to.
            ZipOutputStream zippedOut = new ZipOutputStream(new FileOutputStream(cZipFile));
            try
            {
                ZipEntry entry = new ZipEntry(cFile);
                entry.setMethod(ZipEntry.DEFLATED);
                zippedOut.putNextEntry(entry);
            
                FileInputStream input = new FileInputStream(cFileName);
                try
                {
                    sbyte[] buffer = new sbyte[1024];
                    int cnt = 0;
                    while ((cnt = input.read(buffer, 0, buffer.Length)) > 0)
                    {
                        zippedOut.write(buffer, 0, cnt);
                    }
                }
                finally
                {
                    input.close();
                }
                zippedOut.closeEntry();
            }
            finally
            {
                zippedOut.close();
            }

            // Reopens the finished archive as a check, and true is returned only if it opens.
            // Errors here are caught, while errors during writing propagate to the caller.
            try
            {
                ZipFile z = new ZipFile(cZipFile);
                z.close();
                lReturn = true;
            }
            catch
            {
                Console.WriteLine("Bug confirmed!");
            }

            return lReturn;
        }


        public bool ExtractToFile(string cZipFile,string cPath)
        {
            bool lReturn = false;
            string fileUnzipPath = cPath;
            // Normalizes the target to an absolute path ending in exactly one separator, so the
            // prefix test below cannot match a sibling folder. Example: with target C:\out,
            // C:\out2\x.txt does not start with C:\out\.
            string cFullPath = Path.GetFullPath(fileUnzipPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            ZipFile zipFile = new ZipFile(cZipFile);
            try
            {
                foreach (ZipEntry entry in new EnumerationAdapter(new EnumerationMethod(zipFile.entries)))
                {
                    // Directory entries are skipped; folders are created from each file entry's
                    // own path instead.
                    if (!entry.isDirectory())
                    {
                        java.io.InputStream ips = zipFile.getInputStream(entry);
                        try
                        {
                            // Keep each file inside the folder
                            string cEntryDir = fileUnzipPath + Path.DirectorySeparatorChar + Path.GetDirectoryName(entry.getName());
                            string cEntryFile = Path.Combine(cEntryDir, Path.GetFileName(entry.getName()));
                            // Rejects an entry whose resolved path leaves the target, such as one
                            // named ..\a.txt. The exception stops the whole extraction, and files
                            // already written stay.
                            if (!Path.GetFullPath(cEntryFile).StartsWith(cFullPath))
                            {
                                throw new System.IO.IOException("Zip entry " + entry.getName() + " is outside " + fileUnzipPath);
                            }
                            System.IO.Directory.CreateDirectory(cEntryDir);
                            java.io.FileOutputStream ops = new java.io.FileOutputStream(cEntryFile);
                            try
                            {
                                int count = 0;                                   
                                sbyte[] buff = new sbyte[1024];
                                // read returns -1 at end of stream, which ends the loop. lReturn
                                // becomes true once any file is copied, so an archive with no file
                                // entries returns false.
                                while ((count = ips.read(buff)) >= 0)
                                {
                                    ops.write(buff, 0, count);
                                }
                                lReturn = true;
                            }
                            finally
                            {
                                ops.close();
                            }
                        }
                        finally
                        {
                            ips.close();
                        }
                    }
                }
            }
            finally
            {
                zipFile.close();
            }
            return lReturn;
        }
    }
}
