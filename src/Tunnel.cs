/*
 * A Road variant that places a tunnel entrance and exit on its road parts. show(startPos, door)
 * picks which child of tunneFrontlObjects is the entrance, shows the road, parents that entrance
 * to the first road part and leaves only it active among the entrances. The entrance is released
 * on the next part switch. hide raises the exit-tunnel event, hides the road and then parents
 * tunnelDoor, the exit, to the last part.
 */
using UnityEngine;

public class Tunnel : Road
{
    private GameObject[] tunnelFrontList;
    private GameObject currentTunnelFront;
    private bool isShowTunnelFront;
    public GameObject tunneFrontlObjects;

    private const float tunnelFrontZpos = -14.1f;
    private const float tunnelBackZpos = 14.1f;
    
    private void Awake()
    {
        tunnelFrontList = new GameObject[tunneFrontlObjects.transform.childCount];

        for (int i = 0; i < tunnelFrontList.Length; i++)
        {
            tunnelFrontList[i] = tunneFrontlObjects.transform.GetChild(i).gameObject;
        }
    }

    public override void hide()
    {
        EventManager.onExitTunnel();
        base.hide();
        // (firstPartIndex + Length - 1) % Length picks the part just before the first one in the
        // ring. With 4 parts and firstPartIndex 0 it is 3; adding Length keeps the sum
        // non-negative.
        showTunnelBack(roadParts[(firstPartIndex + roadParts.Length - 1) % roadParts.Length].transform);
    }

    private void hideOther(GameObject[] objectList, GameObject oj)
    {
        for (int i = 0; i < objectList.Length; i++)
        {
            if (objectList[i] == oj)
            {
                objectList[i].SetActive(true);
            }
            else
            {
                objectList[i].SetActive(false);
            }
        }
    }

    private void hideTunnelBack()
    {
        // Moves the exit back under this tunnel before disabling it, so it no longer follows a
        // road part.
        tunnelDoor.transform.parent = transform;
        tunnelDoor.SetActive(false);
    }

    private void hideTunnelFront()
    {
        currentTunnelFront.transform.parent = transform;
        currentTunnelFront.SetActive(false);
        isShowTunnelFront = false;
    }

    /// <summary>
    /// Needs currentTunnelFront to be set already, as the two-argument overload does before calling
    /// here.
    /// </summary>
    public override void show(Vector3 startPos)
    {
        base.show(startPos);
        showTunnelFront(roadParts[firstPartIndex].transform);
        hideTunnelBack();
    }

    public void show(Vector3 startPos, GameObject tunnelDoor)
    {
        currentTunnelFront = tunnelDoor;
        show(startPos);
        hideOther(tunnelFrontList, currentTunnelFront);
    }

    private void showTunnelBack(Transform parent)
    {
        tunnelDoor.SetActive(true);
        tunnelDoor.transform.parent = parent;
        tunnelDoor.transform.localPosition = new Vector3(0, 0, tunnelBackZpos);
    }

    private void showTunnelFront(Transform parent)
    {
        currentTunnelFront.SetActive(true);
        currentTunnelFront.transform.parent = parent;
        currentTunnelFront.transform.localPosition = new Vector3(0, 0, tunnelFrontZpos);
        isShowTunnelFront = true;
    }

    protected override void switchPart()
    {
        base.switchPart();

        if (isShowTunnelFront)
        {
            hideTunnelFront();
        }
    }
}
