/*
 * Draws the path of the first touch as a translucent line over the camera's image. Update records
 * touch positions into a ring buffer of screen points, clearing it whenever a new touch begins.
 * OnPostRender maps each stored point onto a world-space rectangle just beyond the near clip plane
 * and draws straight segments between consecutive points with GL lines. initDrawPlane must run
 * before drawing, because the mapping uses the corners it computes. Start sets this up and turns
 * on both drawing and input.
 */
using UnityEngine;
public class BW_Info_Screen_Path : MonoBehaviour {

	/// <summary>
	/// Ring buffer of 128 slots that holds at most 127 points, since head == tail means empty; when
	/// a push catches up with head, head advances and the oldest point is dropped.
	/// </summary>
	private class ScreenPoints {//记录绘制的曲线数据(往上压入数据会导致不均匀)
		public const int POINTS_COUNT = 128;
		private const float MIN_POINTS_STEP = 10;
		public Vector2[] points = new Vector2[POINTS_COUNT];
		private int _head, _tail;
		public int head { get { return _head; } }
		public int tail { get { return _tail; } }
		public void clear () {
			_head = _tail = 0;
		}
		public void init () {
			clear ();
		}
		public bool isEmpty () {
			return _head == _tail;
		}
		public bool isFull () {
			return _head == next (_tail);
		}
		public int next (int num) {
			return (num + 1) % POINTS_COUNT;
		}
		public void push (Vector2 point) {
			// The slot before tail is the last point pushed, so a new point is kept only if it
			// lies at least 10 pixels from it; a stationary finger adds nothing.
			if(isEmpty () || Vector2.Distance (point, points[(_tail + POINTS_COUNT - 1) % POINTS_COUNT]) >= MIN_POINTS_STEP) {
				points[_tail] = point;
				_tail = next(_tail);
				if (_tail == _head) {
					_head = next (_head);
				}
			}
		}
	}

	ScreenPoints screenPoints = new ScreenPoints ();
	public bool isDrawing = false;
	public bool isInputing = false;
	public Color lineColor = new Color (1, 1, 1, 0.5f);
	/// <summary>
	/// Static, so every instance shares the distance set by the last initDrawPlane call.
	/// </summary>
	static float drawPlaneDistance;
	private float drawPlaneHeight;
	private Vector3 drawPlaneRight;
	private Vector3 drawPlaneTopBottom;
	private Vector3 drawPlaneUp;
	private float drawPlaneWidth;


	private Material lineMaterial;

	void CreateLineMaterial () {
		if (lineMaterial == null) {
			// Alpha-blended, no depth writes and no culling, so the line draws over the scene in
			// both winding directions.
			lineMaterial = new Material ("Shader \"Lines/Colored Blended\" {SubShader { Pass {  Blend SrcAlpha OneMinusSrcAlpha  ZWrite Off Cull Off Fog { Mode Off }  BindChannels { Bind \"vertex\", vertex Bind \"color\", color }} } }");
			lineMaterial.hideFlags = HideFlags.HideAndDontSave;
			lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		}
	}
	void OnDestroy () {//HideAndDontSave的材质不会随场景释放
		if (lineMaterial != null) {
			Destroy (lineMaterial);
		}
	}
	public void initDrawPlane () {
		drawPlaneDistance = this.GetComponent<Camera> ().nearClipPlane+1;
		// Height of the view frustum at that distance; for example, fieldOfView 60 and
		// nearClipPlane 0.3 give distance 1.3 and height 2*tan(30°)*1.3 ≈ 1.50.
		drawPlaneHeight = 2 * Mathf.Tan (this.GetComponent<Camera> ().fieldOfView / 2 * Mathf.Deg2Rad) * drawPlaneDistance;
		drawPlaneWidth = drawPlaneHeight * Screen.width / Screen.height;
		// Bottom-left corner of the plane in world space, taken from the transform at this moment,
		// so the plane must be recomputed after the camera moves or the screen is resized.
		drawPlaneTopBottom = transform.forward * drawPlaneDistance - transform.up * drawPlaneHeight / 2 - transform.right * drawPlaneWidth / 2;
		drawPlaneTopBottom += this.transform.position;
		drawPlaneRight = transform.right * drawPlaneWidth;
		drawPlaneUp = transform.up * drawPlaneHeight;
	}
	void OnPostRender () {
		if (isDrawing && !screenPoints.isEmpty()) {
			CreateLineMaterial ();
			lineMaterial.SetPass (0);
			GL.Begin (GL.LINES);
			GL.Color (lineColor);
			// Each step emits a pair of vertices for GL.LINES, so n stored points give n-1
			// segments and a single point draws nothing.
			for (int i = screenPoints.head; screenPoints.next (i) != screenPoints.tail; i = screenPoints.next (i)) {
				GL.Vertex (screenPointToWorld_CameraNearPlan (screenPoints.points [i]));
				GL.Vertex (screenPointToWorld_CameraNearPlan (screenPoints.points [screenPoints.next (i)]));
			}
			GL.End ();
		}
	}
	public Vector3 screenPointToWorld_CameraNearPlan(Vector2 screenPoint){
		// Screen (0,0) maps to the bottom-left corner and (Screen.width, Screen.height) maps to
		// the top-right corner.
		return drawPlaneTopBottom + drawPlaneRight * screenPoint.x / Screen.width + drawPlaneUp * screenPoint.y / Screen.height;
	}
	// Use this for initialization
	void Start () {
		isDrawing = isInputing = true;
		initDrawPlane ();
		screenPoints.init ();
	}

	// Update is called once per frame
	void Update () {
		if (isInputing && Input.touchCount > 0) {
			Touch touch = Input.touches [0];
			if (touch.phase == TouchPhase.Began) {
				// A new touch starts a fresh stroke, so only the current path is shown.
				screenPoints.clear ();
			}
			screenPoints.push (touch.position);
		}
	}
}
