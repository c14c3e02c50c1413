/*
 * Base for screen panels. A panel's layout is held both as an absolute screen point and as a
 * relative point (0..1, with y measured from the top), and setting either one updates the other.
 * Start fixes the type, reads the relative position from the transform's x and y, and then calls
 * the subclass's init followed by addListener.
 */
using UnityEngine;

/// <summary>
/// 统一界面布局
/// </summary>
public abstract class BW_Infomations : MonoBehaviour{

	public BW_INFO_TYPE infoType;	//当前界面对应的建议枚举
	protected bool isHided;			//当前是否隐藏界面

	public string infoClass;		//按钮所属的大分类名称(以便进行按钮布局)
	public string infoName;		//按钮的名称
	protected bool isPaused = false;		//当前界面是否PAUSE
	protected Vector2 _position;			//界面布局（相对坐标）
	public virtual Vector2 screenPosition {
		get {
			return _screenPosition;
		}
		set {
			// With an 800x600 screen, the screen point (400,150) gives the relative point (0.5,
			// 0.75), because y is flipped.
			_screenPosition = value;
			_position.x = _screenPosition.x / Screen.width;
			_position.y = 1 - _screenPosition.y / Screen.height;
		}
	}
	protected Vector2 _screenPosition;	//界面布局（绝对坐标）
	public Vector2 position {
		get {
			return _position;
		}
		set {
			_position = value;
			_screenPosition.x = _position.x * Screen.width;
			_screenPosition.y = (1 - _position.y)*Screen.height;
		}
	}
	public const int BW_INFO_COMMON_BUTTON_HEIGHT = 30;
	public const int BW_INFO_COMMON_BUTTON_WIDTH = 50;

	//--统一的初始化--
	void Start () {
		// Overwrites any infoType assigned before Start.
		infoType = BW_INFO_TYPE.BW_INFO;
		// Transform x and y are read as relative coordinates, so they should lie between 0 and 1.
		position = new Vector2 (transform.position.x, transform.position.y);
		isHided = isPaused = false;//最好由外部进行创建（Instantiate(go)）后手动设置
		init ();
		addListener ();
	}
	public void pause () {
		// Toggles the flag, so two calls restore the original state.
		isPaused = !isPaused;
	}
	public abstract void show ();
	public abstract void hide ();
	protected abstract void init ();
	protected abstract void addListener ();
}
