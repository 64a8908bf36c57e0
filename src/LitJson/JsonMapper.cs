/*
 * PropertyMetadata holds a reflected member, its type and a field flag; WrapperFactory produces
 * IJsonWrapper instances.
 */
using System;
using System.Reflection;


namespace LitJson
{
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }

    public delegate IJsonWrapper WrapperFactory ();

}
