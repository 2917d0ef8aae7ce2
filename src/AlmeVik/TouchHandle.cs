/*
 * Turns one finger's touches into press, hold, move, release and execute events on 2D colliders,
 * shared through instance. While isActive is true, each frame converts the touch to world space
 * and tests a circle of radius touchArea there. The collider hit at Began is kept in col. Moved
 * reports positions for it; Ended or Canceled fires onTouchExecute if the finger lifts over that
 * collider, then fires onTouchRelease.
 */
using UnityEngine;

namespace AlmeVik
{
	public sealed class TouchHandle : MonoBehaviour
	{
		// Singleton
		public static TouchHandle instance;

		// Delegate implementation
		public delegate void TouchChanging(GameObject go);
		public delegate void TouchProperty(Vector3 where, bool isTouchSomething);
		public delegate void TouchExecute(GameObject go);
		public delegate void TouchHolding(GameObject go, Vector3 pos);
		public delegate void TouchRelease(GameObject go);
		public delegate void TouchPress(GameObject go);
		public delegate void TouchMoving(Vector3 pos);

		// Delegate events
		public event TouchPress onTouchPress;
		public event TouchHolding onTouchHolding;
		public event TouchRelease onTouchRelease;
		public event TouchExecute onTouchExecute;
		public event TouchMoving onTouchChangePosition;
		public event TouchProperty getTouchProperty;

		// PUBLIC ATTRIBUTE
		public bool isActive = false;

		//PRIVATE ATTRIBUTE
		private Collider2D col = null;
		/// <summary>
		/// newcol is the collider under the finger when it lifts; it counts only if it is the same
		/// object as col.
		/// </summary>
		private Collider2D newcol = null;
		/// <summary>
		/// Radius, in world units, of the circle tested around the touch point.
		/// </summary>
		public float touchArea;
		private Touch[] touches;
		private Camera mainCam;
		private Vector3 converted3D;
		private Vector2 converted2D;

		private void Awake()
		{
			instance = this;
			mainCam = Camera.main;

			// Gives onTouchChangePosition a listener from the start, so invoking it in Update
			// never meets an empty event.
			onTouchChangePosition += new TouchMoving(dummyListener);
		}

		private void OldUpdate()
		{
			if (isActive)
			{
				touches = Input.touches;
				if (touches.Length > 0)
				{
					converted3D = mainCam.ScreenToWorldPoint(touches[0].position);
					onTouchChangePosition(converted3D);

					converted2D = new Vector2(converted3D.x, converted3D.y);
					switch (touches[0].phase)
					{
					case TouchPhase.Began:
						if ((col = Physics2D.OverlapCircle(converted2D, touchArea)) != null)
						{
							onTouchPress(col.gameObject);
							if (getTouchProperty != null) getTouchProperty(converted3D, true);
						}
						else
						{
							if (getTouchProperty != null) getTouchProperty(converted3D, false);
						}

						break;
					case TouchPhase.Moved:
						converted3D.z = 0;
						if (col != null) onTouchHolding(col.gameObject, converted3D);
						break;
					case TouchPhase.Canceled:
					case TouchPhase.Ended:
						if (col != null) 
						{
							onTouchRelease(col.gameObject);
							if ((newcol = Physics2D.OverlapCircle(converted2D, touchArea)) != null && newcol == col)
							{
								onTouchExecute(newcol.gameObject);
								newcol = null;
							}
							col = null;
						}
						
						break;
					}
				}
				else
				{
					if (col != null)
					{
						onTouchRelease(col.gameObject);
						col = null;
					}
				}
			}
		}

		private void Update()
		{
			if (isActive)
			{
				touches = Input.touches;
				// Exactly one touch is handled; with two or more fingers nothing fires and col
				// keeps its value.
				if (touches.Length == 1)
				{
					switch (touches[0].phase)
					{
					case TouchPhase.Began:
						converted3D = mainCam.ScreenToWorldPoint(touches[0].position);
						converted2D = new Vector2(converted3D.x, converted3D.y);
						
						// If getTouchProperty has a subscriber, it learns whether anything was hit
						// before onTouchPress fires for the hit.
						if ((col = Physics2D.OverlapCircle(converted2D, touchArea)) != null)
						{
							if (getTouchProperty != null) getTouchProperty(converted3D, true);
							onTouchPress(col.gameObject);
						}
						else
						{
							if (getTouchProperty != null) getTouchProperty(converted3D, false);
						}
						
						break;
					case TouchPhase.Moved:
						converted3D = mainCam.ScreenToWorldPoint(touches[0].position);

						converted2D = new Vector2(converted3D.x, converted3D.y);
						onTouchChangePosition(converted3D);
						
						if (col != null) onTouchHolding(col.gameObject, converted3D);
						break;
					case TouchPhase.Canceled:
					case TouchPhase.Ended:
						converted3D = mainCam.ScreenToWorldPoint(touches[0].position);
						converted2D = new Vector2(converted3D.x, converted3D.y);

						// Execute fires only when the lift point hits the very object that was
						// pressed, so dragging off a button cancels it; release fires for the
						// pressed object either way.
						if ((newcol = Physics2D.OverlapCircle(converted2D, touchArea)) != null && ReferenceEquals(newcol, col))
						{
							onTouchExecute(newcol.gameObject);
						}
						
						if (col != null)
						{
							onTouchRelease(col.gameObject);
							col = null;
						}

						break;
					}
				}
			}
		}

		/// <summary>
		/// Activates the mouse.
		/// </summary>
		/// <param name="active">If set to <c>true</c> active.</param>
		public void activeMouse(bool active)
		{
			// Turning this off only stops processing; a pressed collider stays in col until a
			// later Ended or Canceled.
			isActive = active;
		}

		public bool isMouseActive { get { return isActive; } }

		
		private void dummyListener(Vector3 pos) { return; }
	}
}
