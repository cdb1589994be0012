using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene that Unity would load: a GameObject for each manager, and each public field that the
/// scripts use filled with its own object, built the way the scripts look them up.
/// </summary>
public class Scene
{
    public OberstufenManager OberstufenManager = Load<OberstufenManager>();
    public SettingsManager SettingsManager = Load<SettingsManager>();
    public PDFManager PDFManager = Load<PDFManager>();

    static T Load<T>() where T : MonoBehaviour
    {
        T manager = new GameObject(typeof(T).Name).AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(manager, Screen(field.Name));
            }
            else if (field.FieldType == typeof(GameObject[]))
            {
                field.SetValue(manager, new[] { Screen("subScreen0"), Screen("subScreen1"), Screen("subScreen2"), Screen("subScreen3") });
            }
            else if (field.FieldType == typeof(Color))
            {
                field.SetValue(manager, new Color(0, 0.6f, 1, 1));
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
            {
                field.SetValue(manager, Element(field.Name, field.FieldType));
            }
        }
        return manager;
    }

    // Screens start hidden until a script shows them.
    static GameObject Screen(string name)
    {
        GameObject screen = new GameObject(name);
        screen.SetActive(false);
        return screen;
    }

    // A Button has an Image and a child with its text; a Toggle a child Image "img", hidden until
    // SelectToggle marks the toggle as chosen.
    static Component Element(string name, Type type)
    {
        GameObject element = new GameObject(name);
        if (type == typeof(Button))
        {
            element.AddComponent<Image>();
            new GameObject("Text", element).AddComponent<TextMeshProUGUI>();
        }
        if (type == typeof(Toggle))
        {
            new GameObject("img", element).AddComponent<Image>().enabled = false;
        }
        return element.AddComponent(type);
    }
}
