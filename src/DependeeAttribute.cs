using System;

/// <summary>
/// Names the field that this one depends on, stored exactly as given.
/// </summary>
[AttributeUsage (AttributeTargets.Field )]
public class DependeeAttribute : Attribute {

    public string dependee;

    public DependeeAttribute(string dependee)
    {
        this.dependee = dependee;
    }
}
