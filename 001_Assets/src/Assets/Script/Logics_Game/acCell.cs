/*
 * A map cell whose path label and flags are derived from status and cached. Each getter reruns
 * Init when status differs from the value last derived, so assigning the public field is enough to
 * update them.
 */
using UnityEngine;

[System.Serializable]
public class acCell
{
		public Status status;
		public enum Status
		{
				None = -1,
				Free = 0,
				Walk = 1,
				Lock = 2,
				PlaceBuild = 3,
				PerimetrBuild = 4
		}
		/// <summary>
		/// Возвращает расчетный label
		/// </summary>
		public int label {
				get { 
						if (_lastStatus != status) 
								Init ();
						return _label;
				}
		}
		/// <summary>
		/// Ходовая ячейка
		/// </summary>
		public bool isWalk {
				get {
						if (_lastStatus != status)
								Init ();
						return _isWalk;
				}
		}
		/// <summary>
		/// Ячейка, свободная для строительства
		/// </summary>
		public bool isFree {
				get { 
						if (_lastStatus != status) 
								Init ();
						return _isFree;
				}
		}
		/// <summary>
		/// Ячейка свободна либо входит в периметр постройки
		/// </summary>
		public bool isDragged {
				get { 
						if (_lastStatus != status) 
								Init ();
						return _isDragged;
				}
		}
		
		private bool _isFree, _isWalk, _isDragged;
		private int _label = -3;
		private Status _lastStatus = Status.None;

		public acCell (acCell clone)
		{
				status = clone.status;
				Init ();
		}

		public acCell ()
		{
		}

		private void Init ()
		{
				_lastStatus = status;
				int tempStatus = (int)status;
				// None, Free, Walk and PerimetrBuild map to AllowMark; Lock and PlaceBuild map to
				// DisallowMark, the two values Find and GetGrid test.
				_label = tempStatus <= (int)Status.Walk || tempStatus == (int)Status.PerimetrBuild ? PathMove.Find.AllowMark : PathMove.Find.DisallowMark;
				_isWalk = _label == PathMove.Find.AllowMark;
				_isFree = tempStatus == (int)Status.Free;
				// A cell can be dragged over when free or on a building's perimeter.
				_isDragged = _isFree || tempStatus == (int)Status.PerimetrBuild;
		}
}
