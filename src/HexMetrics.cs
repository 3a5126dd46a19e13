/*
 * Holds the hexagon sizes and seven corner offsets, with the first corner repeated at the end so
 * corners[i + 1] is valid for i = 5.
 */
using UnityEngine;



public static class HexMetrics
{
    public const float outerRadius = 10f;
    /// <summary>
    /// The distance from the center to the midpoint of the edge between corners 1 and 2, about
    /// 8.66.
    /// </summary>
    public const float innerRadius = outerRadius * 0.866025404f;

    public static Vector3[] corners = {
        new Vector3(0f, 0f, outerRadius),
        new Vector3(innerRadius, 0f, 0.5f * outerRadius),
        new Vector3(innerRadius, 0f, -0.5f * outerRadius),
        new Vector3(0f, 0f, -outerRadius),
        new Vector3(-innerRadius, 0f, -0.5f * outerRadius),
        new Vector3(-innerRadius, 0f, 0.5f * outerRadius),
        new Vector3(0f, 0f, outerRadius)
    };
}
