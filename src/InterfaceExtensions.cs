/*
 * Finds the MonoBehaviours on a GameObject, or on it and its children, whose class implements a
 * given interface. Each plural method filters all MonoBehaviours by reflection, and each singular
 * one returns the first item of the plural result. The MonoBehaviour overloads repeat the
 * GameObject ones, searching the GameObject the behaviour is attached to.
 */
using System.Linq;
using UnityEngine;

public static class InterfaceExtensions
{
    // gameObject Extensions //////////////////////////////////////////////////////////

    /// <summary>
    /// Returns the components of type T?
    /// </summary>
    public static T[] GetInterfaces<T>(this GameObject gObj)
    {
        // A class type throws before any search, so T must be an interface.
        if (!typeof(T).IsInterface) throw new System.SystemException("Specified type is not an interface!");
        var mObjs = gObj.GetComponents<MonoBehaviour>();

        // Type.GetInterfaces also lists inherited interfaces, so a class matches whether it
        // implements T directly, through a base class or through another interface. The cast goes
        // through object because C# allows no direct cast from MonoBehaviour to an unconstrained
        // T.
        return (from a in mObjs
                where a.GetType().GetInterfaces().Any(k => k == typeof(T))
                select (T) (object) a).ToArray();
    }

    public static T GetInterface<T>(this GameObject gObj)
    {
        if (!typeof(T).IsInterface) throw new System.SystemException("Specified type is not an interface!");

        // FirstOrDefault gives null when nothing matches; otherwise it gives the first match in
        // the order Unity returns the components.
        return gObj.GetInterfaces<T>().FirstOrDefault();
    }

    /// <summary>
    /// Gets the first component of type T? in the children.
    /// </summary>
    public static T GetInterfaceInChildren<T>(this GameObject gObj, bool includeInactive = false)
    {
        if (!typeof(T).IsInterface) throw new System.SystemException("Specified type is not an interface!");

		return gObj.GetInterfacesInChildren<T>(includeInactive).FirstOrDefault();
    }

    /// <summary>
    /// Returns the components of type T? in the children.
    /// </summary>
    public static T[] GetInterfacesInChildren<T>(this GameObject gObj, bool includeInactive = false) 
    {
        if (!typeof(T).IsInterface) throw new System.SystemException("Specified type is not an interface!");
        // Unity's search includes the GameObject itself, and includes inactive children only when
        // includeInactive is true.
        var mObjs = gObj.GetComponentsInChildren<MonoBehaviour>(includeInactive);

        return (from a in mObjs
                where a.GetType().GetInterfaces().Any(k => k == typeof(T))
                select (T) (object) a).ToArray();
    }

    // MonoBehaviour Extensions ///////////////////////////////////////////////////////

    /// <summary>
    /// Returns the components of type T?
    /// </summary>
    public static T[] GetInterfaces<T>(this MonoBehaviour gObj)
    {
        // Searches the GameObject this behaviour is attached to, the same as the GameObject
        // overload.
        if (!typeof(T).IsInterface) throw new System.SystemException("Specified type is not an interface!");
        var mObjs = gObj.GetComponents<MonoBehaviour>();

        return (from a in mObjs
                where a.GetType().GetInterfaces().Any(k => k == typeof(T))
                select (T) (object) a).ToArray();
    }

    public static T GetInterface<T>(this MonoBehaviour gObj)
    {
        if (!typeof(T).IsInterface) throw new System.SystemException("Specified type is not an interface!");

        return gObj.GetInterfaces<T>().FirstOrDefault();
    }

    /// <summary>
    /// Gets the first component of type T? in the children.
    /// </summary>
    public static T GetInterfaceInChildren<T>(this MonoBehaviour gObj, bool includeInactive = false)
    {
        if (!typeof(T).IsInterface) throw new System.SystemException("Specified type is not an interface!");

        // Null when no component on the object or its searched children implements T.
        return gObj.GetInterfacesInChildren<T>(includeInactive).FirstOrDefault();
    }

    /// <summary>
    /// Returns the components of type T? in the children.
    /// </summary>
    public static T[] GetInterfacesInChildren<T>(this MonoBehaviour gObj, bool includeInactive = false)
    {
        if (!typeof(T).IsInterface) throw new System.SystemException("Specified type is not an interface!");
        var mObjs = gObj.GetComponentsInChildren<MonoBehaviour>(includeInactive);

        return (from a in mObjs
                where a.GetType().GetInterfaces().Any(k => k == typeof(T))
                select (T) (object) a).ToArray();
    }
}
