using System.Text;
using UnityEngine;

/// <summary>
/// Small shared helpers: string joining for storage paths and a transparent colour.
/// </summary>
public static class PineUtil
{
    /// <summary>
    /// White with zero alpha, so fading to it and back to Color.white changes only the alpha.
    /// </summary>
    public static readonly Color COLOR_ZERO_ALPHA = new Color(1f, 1f, 1f, 0f);

    /// <summary>
    /// Joins the parts in order with no separator, e.g. ("USERS", "/", "id") gives "USERS/id".
    /// </summary>
    public static string CreateStrings(params string[] strings)
    {
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < strings.Length; i++)
        {
            builder.Append(strings[i]);
        }
        return builder.ToString();
    }
}
