using UnityEngine;

/// <summary>
/// One curved piece of the pipe: an arc of radius CurveRadius about the local z axis that starts at
/// local (0, CurveRadius, 0), CurveAngle degrees long, with CurveSegmentCount segments along it and
/// pipeSegmentCount around it. No mesh is built, since nothing draws here.
/// </summary>
public class Pipe : MonoBehaviour
{
	/// <summary>Length of one segment along the curve.</summary>
	public const float SEGMENT_LENGTH = 1.5f;

	public int pipeSegmentCount = 20;
	public float minCurveRadius = 6f, maxCurveRadius = 12f;
	public int minCurveSegmentCount = 10, maxCurveSegmentCount = 14;
	public PipeItem item;
	public bool withItems;

	float curveRadius;
	float curveAngle;
	float relativeRotation;
	int curveSegmentCount;

	public float CurveRadius
	{
		get { return curveRadius; }
	}

	public float CurveAngle
	{
		get { return curveAngle; }
	}

	public float RelativeRotation
	{
		get { return relativeRotation; }
	}

	public int CurveSegmentCount
	{
		get { return curveSegmentCount; }
	}

	/// <summary>New random shape; the items of the pipe's last use go back to the pool.</summary>
	public void Generate()
	{
		curveRadius = Random.Range(minCurveRadius, maxCurveRadius);
		curveSegmentCount = Random.Range(minCurveSegmentCount, maxCurveSegmentCount + 1);
		curveAngle = curveSegmentCount * SEGMENT_LENGTH / curveRadius * Mathf.Rad2Deg;
		relativeRotation = Random.Range(0, pipeSegmentCount) * 360f / pipeSegmentCount;
		withItems = false;
		item = null;
		foreach (Component c in GetComponentsInChildren(typeof(PipeItem), true))
		{
			c.gameObject.SetActive(false);
		}
	}

	/// <summary>Places this pipe where the given one ends, turned about its own axis by RelativeRotation.</summary>
	public void AlignWith(Pipe pipe)
	{
		Transform system = pipe.transform.parent;
		transform.SetParent(pipe.transform, false);
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.Euler(0f, 0f, -pipe.CurveAngle);
		transform.Translate(0f, pipe.CurveRadius, 0f);
		transform.Rotate(relativeRotation, 0f, 0f);
		transform.Translate(0f, -curveRadius, 0f);
		transform.SetParent(system);
	}
}
