using System.Collections.Generic;
using UnityEngine;

public static class myTools {
	const int stepsFlight = 20;

	/// <summary>Flight paths of count bonuses thrown from center onto the ground within radius; [0] is the start point.</summary>
	public static HashSet<Vector3[]> InstantMoney(Vector3 center, float radius, int count) {
		HashSet<Vector3[]> paths = new HashSet<Vector3[]>();
		for (int i = 0; i < count; i++) {
			float angle = Random.Range(0f, Mathf.PI * 2f);
			float distance = Random.Range(radius * 0.5f, radius);
			Vector3 end = center + new Vector3(Mathf.Cos(angle) * distance, 0, Mathf.Sin(angle) * distance);
			Vector3[] path = new Vector3[stepsFlight + 1];
			for (int s = 0; s <= stepsFlight; s++) {
				float t = s / (float)stepsFlight;
				Vector3 point = Vector3.Lerp(center, end, t);
				point.y += 4f * radius * t * (1f - t);
				path[s] = point;
			}
			paths.Add(path);
		}
		return paths;
	}
}
