/*
 * Deep-copies an object graph by reflection: DeepCopy rejects a null root, then Process recurses,
 * returning value types and strings as they are, rebuilding arrays element by element and
 * rebuilding class instances field by field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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

		return (T)Process(obj, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
    }

    #endregion

    #region Methods

    /// <summary>
    /// Recursively clones objects.
    /// </summary>
    /// <param name="obj">The object to clone.</param>
    /// <param name="copies">The copy already made of each object reached, so a back reference
    /// points at the copy.</param>
    /// <returns>A cloned object.</returns>
    static object Process(object obj, Dictionary<object, object> copies)
    {
        if (obj == null)
        {
            return null;
        }

        if (copies.TryGetValue(obj, out object done))
        {
            return done;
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
            copies[obj] = copied;
            for (int i = 0; i < array.Length; i++)
            {
                copied.SetValue(Process(array.GetValue(i), copies), i);
            }

            // The copy is created with obj's element type and length, so it already has obj's
            // array type.
            return Convert.ChangeType(copied, obj.GetType());
        }

        if (type.IsClass)
        {
			// Needs a parameterless constructor; a class without one makes CreateInstance throw.
			object copiedObject = Activator.CreateInstance(obj.GetType());
            copies[obj] = copiedObject;
            // Public and non-public instance fields are both read, so copying never goes through
            // properties.
            FieldInfo[] fieldInfo = type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            // A base class's private fields are not among the derived type's, so each base adds its own.
            for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
            {
                fieldInfo = fieldInfo.Concat(baseType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => f.IsPrivate)).ToArray();
            }

            foreach (FieldInfo field in fieldInfo)
            {
                object fieldObject = field.GetValue(obj);
                if (fieldObject == null)
                {
                    continue;
                }

                field.SetValue(copiedObject, Process(fieldObject, copies));
            }

            return copiedObject;
        }

        throw new ArgumentException("Unknown type");
    }

    #endregion

}
