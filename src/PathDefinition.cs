/*
 * Holds an ordered list of Transforms and yields them endlessly, bouncing back at each end. Editor
 * gizmos draw the path as connected lines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PathDefinition : MonoBehaviour
{
	public Transform[] Points;
	
	/// <summary>
	/// With three points the order is 0,1,2,1,0,1 and so on. One point repeats forever, and no
	/// points end the sequence at once.
	/// </summary>
	public IEnumerator<Transform> GetPathEnumerator()
	{
		if (Points == null || Points.Length < 1)
			yield break;
		
		var direction = 1;
		var index = 0;
		while(true)
		{
			yield return Points[index];
			
			if (Points.Length == 1)
				continue;
			
			if (index <= 0)
				direction = 1;
			else if (index >= Points.Length-1)
				direction = -1;
			
			index = index + direction;
		}
	}
	
	public void OnDrawGizmos()
	{
		if (Points == null || Points.Length < 2)
			return;
		
		for (int i = 1; i < Points.Length; i++) {
			Gizmos.DrawLine(Points[i-1].position, Points[i].position);
		}
	}
}
