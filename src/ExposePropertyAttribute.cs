/*
 * Marker attribute, allowed only on properties, that holds no data.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{
    public ExposePropertyAttribute()
    {
    }
}
