// Stand-in for the spline plug-in (global namespace): the spline's child transforms, in order, are its
// nodes, joined by straight segments of equal share of the parameter (0 to 1).
using System;
using UnityEngine;

public class Spline : MonoBehaviour
{
	int Segment (float param, out float along)
	{
		int last = transform.children.Count - 1;
		float scaled = Mathf.Clamp(param, 0, 1) * last;
		int segment = Math.Max(0, Math.Min((int)scaled, last - 1));
		along = scaled - segment;
		return segment;
	}

	public Vector3 GetPositionOnSpline (float param)
	{
		int i = Segment(param, out float along);
		var nodes = transform.children;
		return nodes.Count == 1 ? nodes[0].position : nodes[i].position + (nodes[i + 1].position - nodes[i].position) * along;
	}

	/// <summary>Looks along the segment at param.</summary>
	public Quaternion GetOrientationOnSpline (float param)
	{
		int i = Segment(param, out float along);
		var nodes = transform.children;
		return nodes.Count == 1 ? nodes[0].rotation : Quaternion.LookRotation(nodes[i + 1].position - nodes[i].position);
	}
}
