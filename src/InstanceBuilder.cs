/*
 * Creates objects of a given type through reflection and caches each ConstructorInfo it looks up.
 * The cache key comes from a hash of the type plus the argument values. The with-arguments
 * overload derives the constructor signature from each argument's runtime type. Both overloads log
 * any failure and return null instead of throwing.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;

public static class InstanceBuilder
{   
    #region PRIVATE MEMBERS
    /// <summary>
    /// The cache maps a combined hash to a constructor. The key is the hash alone, so two lookups
    /// that produce the same hash share one entry.
    /// </summary>
    private static Dictionary<int, ConstructorInfo> constructorCache = new Dictionary<int, ConstructorInfo>();
    #endregion

    #region PRIVATE METHODS
    /// <summary>
    /// Mixes the type's hash with each argument's hash in FNV style: multiply by the prime, then
    /// XOR the next hash in. A null array gives the bare type hash, and a null element contributes
    /// 0. Argument values are hashed, not their types.
    /// </summary>
    private static int GetConstructorHash(Type _newType, object[] _params)
    {
        if (_params == null)
        {
            return _newType.GetHashCode();
        }

        const int FnvPrime32 = 16777619;
        unchecked
        {
            // This is the standard 32-bit FNV offset basis. The cast and the multiplications rely
            // on the unchecked block to wrap around instead of overflowing.
            int hash = (int)2166136261;

            hash = hash * FnvPrime32;
            hash = hash ^ _newType.GetHashCode();

            for (int i = 0; i < _params.Length; i++)
            {
                hash = hash * FnvPrime32;
                hash = hash ^ (_params[i] == null ? 0 : _params[i].GetHashCode());
            }

            return hash;
        }
    }
    #endregion

    #region PUBLIC METHODS
    public static object Build<T>(object[] _params)
    {
        return Build(typeof(T), _params);
    }

    public static object Build<T>()
    {
        return Build(typeof(T));
    }

    public static object Build(Type _newType, object[] _params)
    {
        try
        {
            List<Type> paramTypes = new List<Type>();
            // A null argument is treated as type object when the constructor signature is looked
            // up.
            foreach (object o in _params)
            {
                if (o != null)
                {
                    paramTypes.Add(o.GetType());
                }
                else
                {
                    paramTypes.Add(typeof(object));
                }
            }

            int constructorHash = GetConstructorHash(_newType, _params);

            ConstructorInfo itemConstructor;
            // On a cache miss the looked-up constructor is stored, even when no constructor
            // matched. In that case Invoke then throws, and the catch block logs the error and
            // returns null.
            if (!constructorCache.TryGetValue(constructorHash, out itemConstructor))
            {
                itemConstructor = _newType.GetConstructor(paramTypes.ToArray());
                constructorCache.Add(constructorHash, itemConstructor);
            }

            return itemConstructor.Invoke(_params);
        }
        catch (System.Exception error)
        {
            if (_newType == null)
            {
                Debug.LogError("NULL TYPE PASSED TO INSTANCE BUILDER");
            }
            else
            {
                System.Text.StringBuilder errorString = new System.Text.StringBuilder("ERROR BUILDING INSTANCE OF TYPE: " + _newType + "\nPARAMS: ");
                // The log lists each argument's runtime type and value, to show which signature
                // was attempted.
                for (int i = 0; i < _params.Length; i++)
                {
                    if (i > 0)
                    {
                        errorString.Append(", ");
                    }

                    errorString.Append(_params[i] == null ? "null" : _params[i].GetType() + " " + _params[i]);
                }

                errorString.Append("\nERROR: " + error + " " + error.Message);

                if (error.InnerException != null)
                {
                    errorString.Append("\nINNER EXCEPTION: " + error.InnerException.Message);
                }

                Debug.LogError(errorString.ToString());
            }
        }
        // Reached only after an exception, so callers get null on any failure.
        return null;
    }

    public static object Build(Type _newType)
    {
        try
        {
            // The no-argument path keys on the bare type hash, the same key GetConstructorHash
            // gives for a null array.
            int constructorHash = GetConstructorHash(_newType, null);
        
            ConstructorInfo itemConstructor;
            if (!constructorCache.TryGetValue(constructorHash, out itemConstructor))
            {
                itemConstructor = _newType.GetConstructor(Type.EmptyTypes);
                constructorCache.Add(constructorHash, itemConstructor);
            }

            return itemConstructor.Invoke(new object[0]);
        }
        catch (System.Exception error)
        {
            if (_newType == null)
            {
                Debug.LogError("NULL TYPE PASSED TO INSTANCE BUILDER");
            }
            else
            {
                System.Text.StringBuilder errorString = new System.Text.StringBuilder("ERROR BUILDING INSTANCE OF TYPE (NO PARAMS): " + _newType);
                errorString.Append("\nERROR: " + error + " " + error.Message);

                if (error.InnerException != null)
                {
                    errorString.Append("\nINNER EXCEPTION: " + error.InnerException.Message);
                }
                Debug.LogError(errorString.ToString());
            }
        }
        return null;
    }
    #endregion
}
