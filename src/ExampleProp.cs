using System;

/// <summary>
/// Custom property type shown by EditorFunc.propCustom in the inspector.
/// </summary>
[Serializable]
public class ExampleProp
{
}
