/*
 * Converts objects to and from XML text or XML files with XmlSerializer. The serializer is built
 * either for the runtime type of a sample object or for a type looked up by name. Every method
 * catches all exceptions: the readers then return a bare System.Object, SerialString returns an
 * empty string and SerialFile returns false. Callers must tell success by the returned type or
 * value.
 */
namespace wr_Lib1.Xml.Serializtion
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Serialization;

    public class wr_XmlSerialization
    {
        public wr_XmlSerialization()
        {
        }

        public object DeserialString(string xData, string cClassName)
        {
            object o = new object();
            try
            {
                // The name is resolved only in the assembly that contains this class and must be
                // namespace-qualified. An unknown name yields a null type, the XmlSerializer
                // constructor throws, and the bare object is returned.
                Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                Type type = executingAssembly.GetType(cClassName);

                XmlSerializer serializer = new XmlSerializer(type);
                StringReader xReader = new StringReader(xData);

                o = serializer.Deserialize(xReader);
                xReader.Close();
            }
            catch { }
            return o;
        }

        /// <summary>
        /// obj is used only for its type; the result is a new instance read from xData, and obj is
        /// left unchanged.
        /// </summary>
        public object DeserialString(string xData, object obj)
        {
            object o = new object();
            try
            {
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                StringReader xReader = new StringReader(xData);
                o = serializer.Deserialize(xReader);
                xReader.Close();
            }
            catch { }
            return o;
        }

        public object DeserialFile(string cFile, string cClassName)
        {
            object o = new object();
            try
            {
                Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();                
                Type type = executingAssembly.GetType(cClassName);

                XmlSerializer serializer = new XmlSerializer(type);
                StreamReader xReader = new StreamReader(cFile);
                // The inner finally closes the file even when the XML is invalid, and the outer
                // catch then turns the error into the bare-object result.
                try
                {
                    o = serializer.Deserialize(xReader);
                }
                finally
                {
                    xReader.Close();
                }
            }
            catch { }
            return o;
        }

        public object DeserialFile(string cFile, object obj)
        {
            object o = new object();
            try
            {
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                StreamReader xReader = new StreamReader(cFile);
                try
                {
                    o = serializer.Deserialize(xReader);
                }
                finally
                {
                    xReader.Close();
                }
            }
            catch { }
            return o;
        }

        public string SerialString(object obj)
        {
            string cStr = "";
            try
            {
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                StringWriter stringWriter = new StringWriter();
                serializer.Serialize(stringWriter, obj);
                cStr = stringWriter.ToString();
                stringWriter.Close();
            }
            catch { }
            return cStr;
        }

        public bool SerialFile(string cFile,object obj)
        {
            bool lReturn = false;
            try
            {
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                StreamWriter writer = new StreamWriter(cFile);
                try
                {
                    serializer.Serialize(writer, obj);
                }
                finally
                {
                    writer.Close(); 
                }
                // Reached only after Serialize and Close both succeed, so true means the file was
                // fully written. StreamWriter creates or overwrites cFile.
                lReturn = true;
            }
            catch { }
            return lReturn;
        }   
    }
}
