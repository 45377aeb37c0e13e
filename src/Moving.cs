/*
 * Base of the characters: walks the board cell by cell (one cell = 1) along Direction at Speed
 * cells a second, tells the cell it is on, turns its model smoothly toward Direction and can play
 * its animation faster for a while.
 */
using UnityEngine;

public abstract class Moving : MonoBehaviour {
	// one step along each MoveTo: up = -z, right = -x, down = +z, left = +x, zero
	public static readonly Vector3[] StepTo = { new Vector3 (0, 0, -1), new Vector3 (-1, 0, 0), new Vector3 (0, 0, 1), new Vector3 (1, 0, 0), new Vector3 () };

	public MoveTo Direction;
	public bool Stop;
	public bool Immortality;
	protected Transform _transform;
	protected float someScale;
	protected float Speed;
	protected float StepComliting;
	float stepLast;
	bool center;
	float animTime;

	protected virtual void Awake () {
		useGUILayout = false;
	}

	void Update () {
		if (animTime > 0) {
			animTime -= Time.deltaTime;
			if (animTime <= 0) { AnimSpeed = 1; }
		}
	}

	protected void StartMoving () {
		_transform = transform;
		someScale = _transform.localScale.x;
		Direction = AngleTo (_transform.eulerAngles.y);
	}

	// a y-rotation of 0/90/180/270 faces up/right/down/left
	public static MoveTo AngleTo (float angle) {
		return (MoveTo)(Mathf.RoundToInt (angle / 90) % 4);
	}

	#region Step
	protected void Step () {
		stepLast = Speed * Time.deltaTime;
		_transform.position += StepTo [(int)Direction] * stepLast;
		StepComliting += stepLast;
	}

	protected void StepBack () {
		_transform.position -= StepTo [(int)Direction] * stepLast;
		StepComliting -= stepLast;
	}

	protected void SetSortPosition () {
		_transform.position = new Vector3 (RetX, _transform.position.y, RetZ);
	}

	protected bool ToCenter { set { center = value; } }
	protected bool Center { get { return center; } }

	protected void Turn () {
		_transform.eulerAngles = new Vector3 (0, Mathf.LerpAngle (_transform.eulerAngles.y, (int)Direction * 90, 10 * Time.deltaTime), 0);
	}
	#endregion

	#region Position
	public int RetX { get { return Mathf.RoundToInt (RetXf); } }
	public int RetZ { get { return Mathf.RoundToInt (RetZf); } }
	public float RetXf { get { return _transform.position.x; } }
	public float RetZf { get { return _transform.position.z; } }
	public Vector3 RetVector3 { get { return _transform.position; } }
	protected float LocalSize { get { return someScale; } }
	#endregion

	#region Animation
	protected void AnimTimeFast (float time, float speed) {
		animTime = time;
		AnimSpeed = speed;
	}

	float AnimSpeed { set { foreach (AnimationState s in animation) { s.speed = value; } } }
	#endregion
}
