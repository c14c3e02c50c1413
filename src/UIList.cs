/*
 * Vertical scrolling list run by a state machine in Update. While dragged (Hand) the list follows
 * the mouse or touch and stores per-frame velocities in a ring buffer. On release their average
 * becomes a fling velocity. InScreen slows the fling at a constant rate. If an edge crosses the
 * screen edge, the list enters OutScreen_SlowVelocity, which brakes within a set time, then
 * OutScreen_Return, which eases the edge back into line. topList and bottomList hold the list
 * edges in pixels and change only through moveAll, which keeps them in step with the transform. A
 * list no taller than the camera is CanNotMove and ignores input.
 */
using UnityEngine;

public class UIList : MonoBehaviour
{
    public GUITexture bottomItem;
    public Camera listCamera;
    public GUITexture topItem;
    /// <summary>
    /// The length of velocityQueue; the ring index wraps by this value.
    /// </summary>
    private const int velocityQueueCount = 8;
    /// <summary>
    /// bottomScreen is never assigned in this class, so it stays 0, the bottom pixel row, while
    /// topScreen is the camera's pixel height.
    /// </summary>
    private float bottomList;
    private float bottomScreen;
    private bool isInit;
    private Vector2 lastPos;
    private float lastRealTime;
    private float limitSpeed = 2000f;
    private Vector2 offset;
    private float preAllOfVelocities;
    private float preReturnPos;
    private float realDeltaTime;
    private float returnLength;
    private float returnTimeFlag;
    private float returnTimeOutScreen = 0.2f;
    private float slowAccelerationInScreen = 1500f;
    private float slowTimeOutScreen = 0.1f;
    private float startVelocityOutScreen;
    private ListState state;
    private float topList;
    private float topScreen;
    private int velocityQueueIndex;
    private int velocitySign;
    private float velocityY;
    /// <summary>
    /// Ring buffer of the last velocityQueueCount drag velocities, in pixels per second.
    /// </summary>
    private float[] velocityQueue = new float[velocityQueueCount];

    void dampMoveInScreen()
    {
        // Slows the list by 1500 px/s² against the fling direction and stops it once speed is at
        // most 0.01 or its sign has flipped. Example: 1000 px/s with a frame of 0.02 s becomes
        // 970, then the list moves 19.4 px.
        if ((Mathf.Abs(velocityY) > 0.01f) && (velocityY*velocitySign > 0)) {
            velocityY -= realDeltaTime*(slowAccelerationInScreen*velocitySign);
        }
        else {
            velocityY = 0f;
        }
        moveAll(velocityY*realDeltaTime);
    }

    private void forceToBottom()
    {
        float deltaY = bottomScreen - bottomList;
        moveAll(deltaY);
    }

    private void forceToTop()
    {
        float deltaY = topScreen - topList;
        moveAll(deltaY);
    }

    private ListState getHandNextState()
    {
        // At release, the list keeps coasting only if it still covers both screen edges. Otherwise
        // it goes straight to the return ease and skips the braking phase.
        if ((topList >= topScreen) && (bottomList <= bottomScreen)) {
            return ListState.InScreen;
        }
        return ListState.OutScreen_Return;
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    private void init()
    {
        if (!isInit) {
            // topList is the gap between the top and bottom items times the pixel height, plus the
            // top item's inset height. GUITexture positions are in viewport units. Example: gap
            // 1.5, height 800 and inset 60 give 1260, which is above 800, so the list can scroll.
            topScreen = listCamera.pixelHeight;
            bottomList = bottomScreen;
            topList =
                ((topItem.transform.position.y - bottomItem.transform.position.y)*listCamera.pixelHeight) +
                topItem.pixelInset.height;
            if (topList <= listCamera.pixelHeight) {
                setState(ListState.CanNotMove);
            }
            // Aligns the top edge with the top of the screen, so the first items show.
            forceToTop();
            for (int i = 0; i < velocityQueue.Length; i++) {
                velocityQueue[i] = 0f;
            }
            velocityQueueIndex = 0;
            isInit = true;
        }
    }

    private void moveAll(float deltaY)
    {
        // The transform is in viewport units, so the pixel delta is divided by the pixel height,
        // while the edge fields stay in pixels.
        transform.position += new Vector3(0f, deltaY/listCamera.pixelHeight, 0f);
        topList += deltaY;
        bottomList += deltaY;
    }

    private void onStateEnter(ListState newState)
    {
        switch (newState) {
            case ListState.OutScreen_SlowVelocity:
                // The speed at the moment of crossing is stored so slowVeloctiyOutScreen can
                // remove it linearly over slowTimeOutScreen.
                startVelocityOutScreen = velocityY;
                break;

            case ListState.OutScreen_Return:
                // returnLength is the signed distance to travel, and a gap at the top is checked
                // first. Example: topList 780 with topScreen 800 gives 20.
                if (topList < topScreen) {
                    returnLength = topScreen - topList;
                }
                else if (bottomList > bottomScreen) {
                    returnLength = bottomScreen - bottomList;
                }
                returnTimeFlag = 0f;
                preReturnPos = 0f;
                break;
        }
    }

    private void setState(ListState newState)
    {
        // Nothing happens if the state is unchanged, so onStateEnter runs only on a real change
        // and does not restart the return timer every frame.
        if (state != newState) {
            state = newState;
            onStateEnter(newState);
        }
    }

    public void show()
    {
        init();
        gameObject.SetActive(true);
        velocityY = 0f;
        forceToTop();
        // A list marked CanNotMove in init keeps that state, so it never reacts to input.
        if (state != ListState.CanNotMove) {
            setState(ListState.InScreen);
        }
    }

    private bool slowVeloctiyOutScreen()
    {
        bool result;
        if ((Mathf.Abs(velocityY) > 0.01f) && (velocityY*velocitySign > 0)) {
            // Example: with a start of 1000 px/s, slowTimeOutScreen 0.1 and a frame of 0.02 s,
            // each frame removes 200 px/s, so the list stops after five frames.
            velocityY -= (realDeltaTime*startVelocityOutScreen)*(1/slowTimeOutScreen);
            result = false;
        }
        else {
            velocityY = 0f;
            result = true;
        }
        moveAll(velocityY*realDeltaTime);
        return result;
    }

    private void Start()
    {
        init();
    }

    private void Update()
    {
        if (state != ListState.CanNotMove) {
            realDeltaTime = Time.deltaTime;
            // Any touch or mouse press takes over at once, cutting off coasting or the return
            // ease.
            if (Input.touchCount > 0 || Input.GetMouseButtonDown(0)) {
                setState(ListState.Hand);
            }
            switch (state) {
                case ListState.InScreen:
                    dampMoveInScreen();
                    if ((topList < topScreen) || (bottomList > bottomScreen)) {
                        setState(ListState.OutScreen_SlowVelocity);
                    }
                    break;

                case ListState.Hand:
                // Off Android, the drag reads the mouse only in the Windows player and editor. On
                // Android it follows the first touch.
                if(Application.platform != RuntimePlatform.Android){
                if(Application.platform == RuntimePlatform.WindowsPlayer||Application.platform == RuntimePlatform.WindowsEditor){
                    if(Input.GetMouseButtonDown(0)){
                        lastPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
                    offset = Vector2.zero;

                    }else if(Input.GetMouseButton(0)){
                        offset = new Vector2(Input.mousePosition.x,Input.mousePosition.y) - lastPos;
                        lastPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
                            moveAll(offset.y);
                            // Dividing by frame time gives pixels per second. The index wraps at
                            // 8, so only the last eight frames are kept.
                            velocityQueue[velocityQueueIndex] = offset.y/realDeltaTime;
                            velocityQueueIndex = (velocityQueueIndex + 1)%velocityQueueCount;
                    }else if(Input.GetMouseButtonUp(0)){
                        float allVelocities = 0f;
                    for (int i = 0; i < velocityQueue.Length; i++) {
                        allVelocities += velocityQueue[i];
                    }
                    // The sum is divided by the full count of 8, including empty slots, so a drag
                    // shorter than eight frames flings slower. Example: three frames at 800 give
                    // 300. The result is clamped to ±2000 and the buffer is cleared.
                    velocityY = allVelocities / velocityQueueCount;
                    for (int i = 0; i < velocityQueue.Length; i++) {
                        velocityQueue[i] = 0f;
                    }
                    velocityQueueIndex = 0;
                    velocityY = Mathf.Clamp(velocityY, -limitSpeed, limitSpeed);
                    if (velocityY >= 0) {
                        velocitySign = 1;
                    }
                    else {
                        velocitySign = -1;
                    }
                    setState(getHandNextState());
                    }
                }
                }else{
                switch (Input.GetTouch(0).phase) {
                        case TouchPhase.Began:
                            lastPos = Input.GetTouch(0).position;
                            offset = Vector2.zero;
                            break;

                        case TouchPhase.Moved:
                    // A stationary finger writes a near-zero velocity, so pausing before release
                    // weakens the fling.
                    case TouchPhase.Stationary:
                        offset = Input.GetTouch(0).position - lastPos;
                        lastPos = Input.GetTouch(0).position;
                            moveAll(offset.y);
                            velocityQueue[velocityQueueIndex] = offset.y/realDeltaTime;
                            velocityQueueIndex = (velocityQueueIndex + 1)%velocityQueueCount;
                            break;

                        case TouchPhase.Canceled:
                        case TouchPhase.Ended:
                            float allOfVelocities = 0f;
                            for (int i = 0; i < velocityQueue.Length; i++) {
                                allOfVelocities += velocityQueue[i];
                            }
                            velocityY = allOfVelocities/velocityQueueCount;
                            for (int i = 0; i < velocityQueue.Length; i++) {
                                velocityQueue[i] = 0f;
                            }
                            velocityQueueIndex = 0;
                            velocityY = Mathf.Clamp(velocityY, -limitSpeed, limitSpeed);
                            if (velocityY >= 0) {
                                velocitySign = 1;
                            }
                            else {
                                velocitySign = -1;
                            }
                            setState(getHandNextState());
                            break;
                    }
                    }
                    break;

                case ListState.OutScreen_SlowVelocity:
                    if (slowVeloctiyOutScreen()) {
                        setState(ListState.OutScreen_Return);
                    }
                    break;

                case ListState.OutScreen_Return:
                    if (updateReturn()) {
                        velocityY = 0f;
                        setState(ListState.InScreen);
                    }
                    break;

                default:
                    break;
            }
        }
    }

    private bool updateReturn()
    {
        returnTimeFlag += realDeltaTime;
        if (returnTimeFlag < returnTimeOutScreen) {
            // Eased position (L/2)(sin(πt/T − π/2) + 1) goes from 0 at t=0 to L at t=T, starting
            // and ending slowly. Only the change since the last frame is applied. Example: L=20,
            // T=0.2 and t=0.1 give 10.
            float curReturnPos = (returnLength*0.5f)*(Mathf.Sin(((returnTimeFlag*Mathf.PI)/returnTimeOutScreen) - Mathf.PI/2) + 1);
            float deltaOfY = curReturnPos - preReturnPos;
            preReturnPos = curReturnPos;
            moveAll(deltaOfY);
            return false;
        }
        // Once time is up, the edge snaps exactly into place to remove any leftover from frame
        // steps.
        if (topList < topScreen) {
            forceToTop();
        }
        else if (bottomList > bottomScreen) {
            forceToBottom();
        }
        return true;
    }

    private enum ListState
    {
        InScreen,
        Hand,
        OutScreen_SlowVelocity,
        OutScreen_Return,
        CanNotMove
    }
}
