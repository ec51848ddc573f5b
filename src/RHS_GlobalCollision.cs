/*
 * Planar geometry tests built on one cross product: a point-on-segment test, a segment-crossing
 * test, and a ray-casting point-in-polygon test that combines them.
 */
using UnityEngine;

public class RHS_GlobalCollision : MonoBehaviour {
	
	private static float ESP = 0.00001f;  
	
	/// <summary>
	/// Cross product of p1-p0 and p2-p0, positive when p2 lies counterclockwise of p1 around p0;
	/// for example, p0=(0,0), p1=(1,0), p2=(0,1) gives 1.
	/// </summary>
	public static float crossMultiply(Vector2 p1, Vector2 p2, Vector2 p0) 
	{ 
		return (p1.x - p0.x) * (p2.y - p0.y) - (p2.x - p0.x) * (p1.y - p0.y);
	} 
	
	/// <summary>
	/// Collinear within ESP and inside the segment's bounding box, endpoints included.
	/// </summary>
	public static bool isPointInSegment(Vector2 point, Vector2 pt1, Vector2 pt2) 
	{
		return Mathf.Abs(crossMultiply(pt1, pt2, point)) < ESP && (point.x - pt1.x) * (point.x - pt2.x) <= 0
			    && (point.y - pt1.y) * (point.y - pt2.y) <= 0;
	}
	
	/// <summary>
	/// The bounding boxes must overlap, then each segment must straddle or touch the other's line.
	/// </summary>
	public static bool isSegmentIntersect(Vector2 pt1, Vector2 pt2, Vector2 pt3, Vector2 pt4)
	{
		return Mathf.Max(pt1.x, pt2.x) >= Mathf.Min(pt3.x, pt4.x) && Mathf.Max(pt3.x, pt4.x) >= Mathf.Min(pt1.x, pt2.x) 
			&& Mathf.Max(pt1.y, pt2.y) >= Mathf.Min(pt3.y, pt4.y) && Mathf.Max(pt3.y, pt4.y) >= Mathf.Min(pt1.y, pt2.y) 
			&& crossMultiply(pt3, pt2, pt1) * crossMultiply(pt2, pt4, pt1) >= 0 && crossMultiply(pt1, pt4, pt3) * crossMultiply(pt4, pt2, pt3) >= 0; 
	}

	/// <summary>
	/// Casts a ray from point toward +x and counts crossings: returns 0 on the boundary, 1 inside
	/// (odd count) and -1 outside. Horizontal edges are skipped, and a vertex on the ray counts
	/// only as the upper end of its edge. So a ray through a peak vertex counts twice, through a
	/// valley zero times, and through a side vertex once.
	/// </summary>
	public static int isPointInPolygon(Vector2[] polygon, Vector2 point) 
	{
		int n = polygon.Length;		//多边形定点数
		int countX = 0;				//X轴焦点个数
		Vector2 p1 = point;
		Vector2 p2 = point;
		p2.x = float.MaxValue;		// finite, so a vertex on the ray gives 0 and not NaN in the cross product
		for (int i = 0; i < n; ++i) 
		{
			Vector2 q1 = polygon[i];
			Vector2 q2 = polygon[(i + 1) % n];
			if (isPointInSegment(point, q1, q2)) 
			{    
				Debug.Log("在多边形上");
				return 0;
			}
			
			if (Mathf.Abs(q1.y - q2.y) < ESP)		//平行则不相交
				continue;
			
			if (isPointInSegment(q1, p1, p2))		//端点相交
			{
				if (q1.y > q2.y)					//只保留上端点
					countX++;
			}
			else if (isPointInSegment(q2, p1, p2))		//端点相交
			{
				if (q2.y > q1.y)					//只保留上端点
					countX++;
			}
			else if (isSegmentIntersect(q1, q2, p1, p2))//相交且不是端点
			{
				countX++;
			}    
		}
		if (countX % 2 == 1) 
		{
			return 1;            
		}
		else 
		{
			return -1;
		} 
	}
}
