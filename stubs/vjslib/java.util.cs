// Stand-in for Visual J#'s vjslib, namespace java.util: only the members that wr_Lib1.Zip calls.

namespace java.util
{
    /// <summary>
    ///  Enumeration of elements (ZipFile.entries)
    /// </summary>
    public interface Enumeration
    {
        bool hasMoreElements();

        object nextElement();
    }
}
