/*
 * Attribute that can be placed on a field several times. Each use records a function name, a name
 * and a list of arguments for code that reads PropertyAttributes from fields.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
public sealed class ButtonAttribute : PropertyAttribute
{
    public string Function { get; private set; }
    public string Name { get; private set; }
    public object[] Parameters { get; private set; }
    public ButtonAttribute( string function, string name, params object[] parameters)
    {
        Function = function;
        Name = name;
        Parameters = parameters;
    }
}
