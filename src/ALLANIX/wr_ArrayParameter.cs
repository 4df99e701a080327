/*
 * Wraps an ArrayList of parameter values so that a set of arguments can travel as one object and
 * be turned to and from XML through wr_XmlSerialization. The public list field is what
 * XmlSerializer writes and reads.
 */
using System.Collections;

namespace ALLANIX
{
    public class wr_ArrayParameter
    {
        public ArrayList aPara;
        
        public wr_ArrayParameter()
        {
            aPara = new ArrayList();
        }

        public wr_ArrayParameter(ArrayList _AList)
        {
            aPara = _AList;
        }

        public wr_ArrayParameter(object[] _AObject)
        {
            aPara = new ArrayList();
            setArray(_AObject);
        }

        public void setObject(ArrayList _AList)
        {
            aPara = _AList;
        }

        public void setArray(object[] _AObject)
        {
            aPara.Clear();
            for (int i = 0; i < _AObject.Length; i++)
            {
                aPara.Add(_AObject[i]);
            }
        }

        public ArrayList getObject() { return aPara; }

        public object[] getArray() { return aPara.ToArray(); }

        public void Add(object _Obj) { aPara.Add(_Obj); }

        public void Clear() { aPara.Clear(); }

        public string Serialization()
        {
            return new wr_Lib1.Xml.Serializtion.wr_XmlSerialization().SerialString(this);
        }

        /// <summary>
        /// Returns a new instance read from xData. This object only supplies the type and is left
        /// unchanged.
        /// </summary>
        public wr_ArrayParameter Deserialization(string xData)
        {
            return (wr_ArrayParameter)new wr_Lib1.Xml.Serializtion.wr_XmlSerialization().DeserialString(xData, this);
        }
    }
}
