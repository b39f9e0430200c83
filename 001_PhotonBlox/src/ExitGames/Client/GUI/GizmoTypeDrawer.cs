/*
 * Draws one editor gizmo of a chosen shape and color at a point, scaled by a single size value.
 */
using UnityEngine;


namespace ExitGames.Client.GUI
{
    public class GizmoTypeDrawer
    {
        public static void Draw(Vector3 center, GizmoType type, Color color, float size)
        {
            // The color is set before the switch, so it stays changed even when the default case
            // draws nothing.
            Gizmos.color = color;
            switch (type)
            {
                case GizmoType.Cube:
                    Gizmos.DrawCube(center, Vector3.one * size);
                    break;
                case GizmoType.Sphere:
                    // Spheres use half the size as their radius, so they fit inside the matching
                    // cube. With size 2, the cube's edges are 2 and the sphere's radius is 1.
                    Gizmos.DrawSphere(center, size * 0.5f);
                    break;
                case GizmoType.WireCube:
                    Gizmos.DrawWireCube(center, Vector3.one * size);
                    break;
                case GizmoType.WireSphere:
                    Gizmos.DrawWireSphere(center, size * 0.5f);
                    break;
                default:
                    break;
            }
        }
    }
}
