/*
 * Property-only attribute that carries a float min and max given at construction.
 */
using System;

[AttributeUsage (AttributeTargets.Property )]
public class RangedPropertyAttribute : Attribute {

    public float min;
    public float max;

    public RangedPropertyAttribute(float min, float max)
    {
        this.min = min;
        this.max = max;
    }
}
