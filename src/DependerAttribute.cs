using System;

/// <summary>
/// Names the field that depends on this one, stored exactly as given.
/// </summary>
[AttributeUsage (AttributeTargets.Field )]
public class DependerAttribute : Attribute {

    public string dependent;

    public DependerAttribute(string dependent)
    {
        this.dependent = dependent;
    }
}
