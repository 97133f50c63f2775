/*
 * Serializable camera bounds (left, right, down, up) tagged with a target aspect ratio.
 */
using UnityEngine;

[System.Serializable]
public class BoundsAspect
{
		public float minLeft;
		public float maxRight;
		public float minDown;
		public float maxUp;
		public type aspectTarget = type.aspect_16on9;

		/// <summary>
		/// Each value is width divided by height times 1000, rounded: 16/9 gives 1778, 4/3 gives
		/// 1333.
		/// </summary>
		public enum type
		{
				aspect_16on9 = 1778,
				aspect_4on3 = 1333,
				aspect_3on2 = 1500,
				aspect_16on10 = 1600,
				aspect_5on4 = 1250
		}

		public BoundsAspect (BoundsAspect clone)
		{
				minLeft = clone.minLeft;
				minDown = clone.minDown;
				maxRight = clone.maxRight;
				maxUp = clone.maxUp;
				aspectTarget = clone.aspectTarget;
		}

		public BoundsAspect ()
		{
		}

		public BoundsAspect (type _aspect, float _minX, float _maxX, float _minHeight, float _maxHeight)
		{
				aspectTarget = _aspect;
				minLeft = _minX;
				maxRight = _maxX;
				minDown = _minHeight;
				maxUp = _maxHeight;
		}

		/// <summary>
		/// Соотношение сторон в виде числа (ширина / высота)
		/// </summary>
		public float ValueAspect {
				// Converts the enum back to a ratio, e.g. 1778 * 0.001 = 1.778.
				get { return (int)aspectTarget * 0.001f; }
		}
}
