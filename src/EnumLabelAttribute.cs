/*
 * Marks an enum field for a Unity property drawer and stores the enum's member names when the
 * attribute is constructed.
 */
using System;

using UnityEngine;

/// <summary>
/// EnumLabelAttribute
/// Inspectorに表示されるEnum要素を自由に変更するためのエディタ拡張
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumLabelAttribute : PropertyAttribute
{
    public string[] EnumNames { get; private set; }

    public EnumLabelAttribute(Type enumType)
    {
        EnumNames = Enum.GetNames(enumType);
    }
}
