/*
 * Deep-copies an object graph by reflection: DeepCopy rejects a null root, then Process recurses,
 * returning value types and strings as they are, rebuilding arrays element by element and
 * rebuilding class instances field by field.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Cloner
{

    #region Public Methods

    /// <summary>
    /// Uses reflection to make a deep copy of the type.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static T DeepCopy<T>(T obj)
    {
        // Only the root is rejected; null fields and elements deeper in the graph are kept as
        // null.
        if (obj == null)
        {
            throw new ArgumentNullException("Object cannot be null");
        }

		return (T)Process(obj);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Recursively clones objects.
    /// </summary>
    /// <param name="obj">The object to clone.</param>
    /// <returns>A cloned object.</returns>
    static object Process(object obj)
    {
        if (obj == null)
        {
            return null;
        }

        Type type = obj.GetType();

        // Strings are immutable and value types are copied on assignment, so sharing them is
        // enough.
        if (type.IsValueType || type == typeof(string))
        {
            return obj;
        }

        if (type.IsArray)
        {
			Type elementType = type.GetElementType();
            Array array = obj as Array;
            Array copied = Array.CreateInstance(elementType, array.Length);
            for (int i = 0; i < array.Length; i++)
            {
                copied.SetValue(Process(array.GetValue(i)), i);
            }

            // The copy is created with obj's element type and length, so it already has obj's
            // array type.
            return Convert.ChangeType(copied, obj.GetType());
        }

        if (type.IsClass)
        {
			// Needs a parameterless constructor; a class without one makes CreateInstance throw.
			object copiedObject = Activator.CreateInstance(obj.GetType());
            // Public and non-public instance fields are both read, so copying never goes through
            // properties.
            FieldInfo[] fieldInfo = type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

            foreach (FieldInfo field in fieldInfo)
            {
                object fieldObject = field.GetValue(obj);
                if (fieldObject == null)
                {
                    continue;
                }

                field.SetValue(copiedObject, Process(fieldObject));
            }

            return copiedObject;
        }

        throw new ArgumentException("Unknown type");
    }

    #endregion

}
