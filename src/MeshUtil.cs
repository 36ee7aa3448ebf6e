/*
 * Tests whether a point lies inside a polygon given by its vertices, using only x and y. It counts
 * crossings between a horizontal ray from the point and the polygon's edges; each crossing flips
 * the result, so an odd count means inside.
 */
using UnityEngine;

public class MeshUtil
{
    public static bool containsPoint(Vector3 localCoord, Vector3[] points)
    {
        bool result = false;
        if (points == null)
        {
            return false;
        }
        Vector3 previousPt = points[points.Length - 1];
        foreach (Vector3 pt in points)
        {
            // The sign of side1 - side2 is the cross product of the edge from pt to previousPt
            // with pt-to-point, so it tells which side of the edge the point is on.
            double side1 = (localCoord.y - pt.y) * (previousPt.x - pt.x);
            double side2 = (localCoord.x - pt.x) * (previousPt.y - pt.y);
            if (localCoord.y < previousPt.y)
            {
                if (pt.y <= localCoord.y && side1 > side2)
                {
                    result = !result;

                }
            }
            else
            {
                if (localCoord.y < pt.y && side1 < side2)
                {
                    result = !result;
                    
                }
            }
                
            previousPt = pt;
        }
        return result;
    }
    
}
