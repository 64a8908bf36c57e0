/*
 * Declares inspector attributes that name another field, as a string, whose value decides whether
 * the tagged field is hidden. The base holds an info text and an invert flag. The subclasses add a
 * bool field name, an enum field name with a value, or one float or int field name with a check
 * string. HandleDelay, for example, tags its delay fields with the name of its DelayWithRandom
 * bool.
 */
using System;
using UnityEngine;

/// <summary>
/// AllowMultiple lets several conditions be stacked on one field.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
public class ConditionHideAttributeBase : PropertyAttribute
{
    public string info;
    public bool invert;
    public ConditionHideAttributeBase(string info, bool invert)
    {
        this.info = info;
        this.invert = invert;
    }
}
public class ConditionHideBoolAttribute : ConditionHideAttributeBase
{
    public string boolConditionName;
    public ConditionHideBoolAttribute(string boolConditionName, bool invert = false, string info = null) : base(info, invert)
    {
        this.boolConditionName = boolConditionName;
    }
}
public class ConditionHideEnumAttribute : ConditionHideAttributeBase
{
    public string enumConditionName;
    public string enumConditionValue;
    public ConditionHideEnumAttribute(string enumConditionName, string enumConditionValue, bool invert = false, string info = null) : base(info, invert)
    {
        this.enumConditionName = enumConditionName;
        this.enumConditionValue = enumConditionValue;
    }
}

public class ConditionHide1ParaAttribute : ConditionHideAttributeBase
{
    public string para1;
    public string check;
    public ConditionHide1ParaAttribute(string Float_Int_Para1, string check, bool invert = false, string info = null) : base(info, invert)
    {
        this.para1 = Float_Int_Para1;
        this.check = check;
    }
}
