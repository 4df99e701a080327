/*
 * Creates an object from a class name and then reads, writes and calls its public members by name
 * through reflection. The class is looked up only in the assembly that holds this code, and the
 * name must be namespace-qualified, such as ALLANIX.wr_ArrayParameter. _obj and _rType are shared
 * by every member and must describe the same object. Member access swallows all exceptions, so a
 * null return can mean either a failed lookup or a real null result.
 */
using System;
using System.Reflection;
using System.Runtime;


namespace ALLANIX
{
    public class wr_getObject
    {
        public object _obj;
        public Type _rType;

        public wr_getObject(string cClassName)
        {
            Assembly loadedAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            this._rType = loadedAssembly.GetType(cClassName);
            this._obj = Activator.CreateInstance(this._rType);
        }

        public wr_getObject(string cClassName,object[] aPara)
        {
            Assembly loadedAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            this._rType = loadedAssembly.GetType(cClassName);
            this._obj = Activator.CreateInstance(this._rType,aPara);
        }

        public object getObject()
        {
            return _obj;
        }

        public void setObject(object obj)
        {
            // Keeps _rType matched to the new object. When null is passed, the type comes from the
            // object being replaced, so later calls still know which members to look up.
            this._rType = (obj != null) ? obj.GetType() : this._obj.GetType();
            this._obj = obj;
        }

        public object runMethod(string cMethodName)
        {
            try
            {
                // GetMethod by name alone finds only public methods and fails on overloaded ones;
                // those failures come back as null.
                MethodInfo method = _rType.GetMethod(cMethodName);                
                return method.Invoke(this._obj, null);
            }
            catch { return null; }
        }

        public object runMethod(string cMethodName, object[] aPara)
        {
            try
            {
                MethodInfo method = _rType.GetMethod(cMethodName);
                return method.Invoke(this._obj, aPara);
            }
            catch { return null; }
        }

        public object getField(string cFieldName)
        {
            try
            {
                FieldInfo fieldInfo = _rType.GetField(cFieldName);
                return fieldInfo.GetValue(this._obj);
            }
            catch { return null; }
        }

        public void setField(string cFieldName, object oValue)
        {
            try
            {
                FieldInfo fieldInfo = _rType.GetField(cFieldName);
                fieldInfo.SetValue(this._obj, oValue);
            }
            catch { }
        }       
    }
}
