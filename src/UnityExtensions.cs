using UnityEngine;

/// <summary>
/// Extender component adds extender methods to extend basic Unity type components. 
/// </summary>
public static class UnityExtensions
{
    /// <summary>
    /// Get a component that is of the specified interface type.
    /// </summary>
    /// <typeparam name="I">The interface of the component you are looking for.</typeparam>
    /// <param name="obj">This GameObject.</param>
    /// <returns>The Component of the Unity interface.</returns>
    public static I GetInterfaceComponent<I>(this GameObject obj) where I : class
    {
        // GetComponent(Type) returns a Component; the as cast gives null both when none is found
        // and when it is not an I.
        return obj.GetComponent(typeof(I)) as I;
    }

    /// <summary>
    /// Get a collection of components that match the specified interface type.
    /// </summary>
    /// <typeparam name="I">The interface of the components you are looking for.</typeparam>
    /// <param name="obj">This GameObject.</param>
    /// <returns>A collection of Components of the Unity interface.</returns>
    public static I[] GetInterfaceComponents<I>(this GameObject obj) where I : class
    {
        return System.Array.ConvertAll(obj.GetComponents(typeof(I)), c => c as I);
    }

    /// <summary>
    /// Require a specific Unity type component or logs an error message if the return equals null.
    /// </summary>
    /// <typeparam name="C">The type of Unity Type Component to require for this component.</typeparam>
    /// <param name="mono">This Component.</param>
    /// <returns>The Unity Type Component you require.</returns>
    public static C RequireComponent<C>(this MonoBehaviour mono) where C : Component
    {
        C c = mono.GetComponent<C>();

        // Only logs; the null is still returned, so callers must check it or fail later on a null
        // reference.
        if( c == null ) {
            string msg = "UnityExtensions::RequireComponent: ";
            msg += mono + " requires component of type '";
            msg += typeof(C).Name + "' on GameObject '";
            // mono.name is the GameObject's name, so the message names both the component and its
            // object.
            msg += mono.name + "', but it is missing.";

            Debug.LogError( msg );
        }

        return c;
    }

    public static void SetLocalX(this Transform t, float x)
    {
        Vector3 p = t.localPosition;
        p.x = x;
        t.localPosition = p;
    }

    public static void SetLocalY(this Transform t, float y)
    {
        Vector3 p = t.localPosition;
        p.y = y;
        t.localPosition = p;
    }

    /// <summary>
    /// The smallest rect holding both.
    /// </summary>
    public static Rect Encapsulate(this Rect a, Rect b)
    {
        return Rect.MinMaxRect(Mathf.Min(a.xMin, b.xMin), Mathf.Min(a.yMin, b.yMin), Mathf.Max(a.xMax, b.xMax), Mathf.Max(a.yMax, b.yMax));
    }

    /// <summary>
    /// The part of a inside bounds; a rect outside them shrinks onto their nearest edge.
    /// </summary>
    public static Rect Clip(this Rect a, Rect bounds)
    {
        return Rect.MinMaxRect(Mathf.Clamp(a.xMin, bounds.xMin, bounds.xMax), Mathf.Clamp(a.yMin, bounds.yMin, bounds.yMax),
                               Mathf.Clamp(a.xMax, bounds.xMin, bounds.xMax), Mathf.Clamp(a.yMax, bounds.yMin, bounds.yMax));
    }

    /// <summary>
    /// Grows each side by the amount (shrinks when negative).
    /// </summary>
    public static Rect Expand(this Rect r, float amount)
    {
        return r.Expand(amount, amount);
    }

    public static Rect Expand(this Rect r, float horizontal, float vertical)
    {
        return Rect.MinMaxRect(r.xMin - horizontal, r.yMin - vertical, r.xMax + horizontal, r.yMax + vertical);
    }
}
