using UnityEngine;

public class DistanceWarning : MonoBehaviour {

    public UILabel DistanceShow;
    public Transform pointer;
    public float SafePosition;//安全指针的x坐标
    public float WarningPosition;//最危险死针的x坐标(指针绿色阶段)
    public const float warningDistance = 3f;//最危险距离

    // Use this for initialization
    void Start () 
    {
    
    }
	
	// Update is called once per frame
	void Update ()
    {
    
    }

    /// <summary>
    /// 显示距离标识，并将指针 指向红色方向
    /// </summary>
    /// <param name="canshow"></param>
    /// <param name="distance"></param>
    public void show(bool canshow, float distance)
    { 
        if(canshow)
        {
            gameObject.SetActive(true);
            float per = (warningDistance - distance) / warningDistance;
            Vector3 pos = pointer.localPosition;
            pointer.localPosition = new Vector3(Mathf.Lerp(SafePosition,WarningPosition,per), pos.y, pos.z); ;//计算处于变化中的红色位置
            DistanceShow.text = distance.ToString("0.00");
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
