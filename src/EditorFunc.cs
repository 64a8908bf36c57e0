/*
 * Declares ExampleAttribute, a PropertyAttribute that carries only one info string, and a
 * component whose two int fields are tagged with it. The attribute may appear once per target and
 * is inherited.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public class ExampleAttribute : PropertyAttribute
{
    public string info;

    public ExampleAttribute(string input)
    {
        info = input;
    }
}

public class EditorFunc : MonoBehaviour
{

    public ExampleProp propCustom;
    [Example("TryUse[ExampleAttribute1]")]
    public int exampleValue = 2;
    [Example("TryUse[ExampleAttribute2]")]
    public int exampleValue2 = 2;
    public int[] rList;
}
