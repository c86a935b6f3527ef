using UnityEngine;

/// <summary>
/// Transform extensions that set one component of a position, scale or rotation and keep the
/// others. They take a Transform, so a RectTransform works too.
/// </summary>
public static class ExtensionHelper
{
    #region Position
    public static void SetLocalPositionX(this Transform transform, float x)
    {
        Vector3 pos = transform.localPosition;
        pos.x = x;
        transform.localPosition = pos;
    }

    public static void SetLocalPositionY(this Transform transform, float y)
    {
        Vector3 pos = transform.localPosition;
        pos.y = y;
        transform.localPosition = pos;
    }

    public static void SetLocalPositionZ(this Transform transform, float z)
    {
        Vector3 pos = transform.localPosition;
        pos.z = z;
        transform.localPosition = pos;
    }

    public static void SetPositionX(this Transform transform, float x)
    {
        Vector3 pos = transform.position;
        pos.x = x;
        transform.position = pos;
    }

    public static void SetPositionY(this Transform transform, float y)
    {
        Vector3 pos = transform.position;
        pos.y = y;
        transform.position = pos;
    }

    public static void SetPositionZ(this Transform transform, float z)
    {
        Vector3 pos = transform.position;
        pos.z = z;
        transform.position = pos;
    }
    #endregion

    #region Scale
    public static void SetLocalScaleX(this Transform transform, float x)
    {
        Vector3 scale = transform.localScale;
        scale.x = x;
        transform.localScale = scale;
    }

    public static void SetLocalScaleY(this Transform transform, float y)
    {
        Vector3 scale = transform.localScale;
        scale.y = y;
        transform.localScale = scale;
    }
    #endregion

    #region Rotation
    /// <summary>
    /// Sets the x angle of the local rotation, in degrees.
    /// </summary>
    public static void SetLocalRotationX(this Transform transform, float x)
    {
        Vector3 euler = transform.localEulerAngles;
        euler.x = x;
        transform.localEulerAngles = euler;
    }

    /// <summary>
    /// Sets the z angle of the world rotation, in degrees.
    /// </summary>
    public static void SetEulerZ(this Transform transform, float z)
    {
        Vector3 euler = transform.eulerAngles;
        euler.z = z;
        transform.eulerAngles = euler;
    }
    #endregion
}
