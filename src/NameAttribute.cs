using System;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class NameAttribute : System.Attribute
{
    public string deutsch { get; set; }
    public string englisch { get; set; }

    public NameAttribute(string deutsch, string englisch)
    {
        this.deutsch = deutsch;
        this.englisch = englisch;
    }

    public static string GetName(System.Enum value)
    {
        // Resolves the enum value to its field by name and reads the NameAttribute there; a value
        // without the attribute leaves nameAttribute null and the next line throws.
        NameAttribute nameAttribute = value.GetType().GetMember(value.GetType().GetEnumName(value))[0].GetCustomAttribute<NameAttribute>();

        return LanguageManager.SetText(nameAttribute.deutsch, nameAttribute.englisch);
    }
}
