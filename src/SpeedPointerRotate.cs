/*
 * Draws a speedometer needle texture with immediate-mode GUI, rotated around a pivot by an angle
 * mapped linearly from the displayed speed. Start scales the design-space draw position, pivot and
 * texture size by GlobalDefine.screenScale, so OnGUI draws at the right size and place only after
 * Start has run.
 */
using UnityEngine;

public class SpeedPointerRotate : MonoBehaviour
{
    private const float maxAngle = 68.6f;
    private const float maxSpeed = 300;
    private const float minAngle = -160f;

    public Vector2 fixedDrawPos;
    private Vector2 fixedRotatePos;
    private Vector2 fixedTextureSize;
    public Vector2 drawPos = new Vector2(48, 212);
    public Vector2 rotatePos = new Vector2(52.5f, 240);

    public float rotAngle;
    public Texture texture;

    private float getAngle()
    {
        // Speed 0 gives -160 degrees and speed 300 gives 68.6 degrees. Speed 150 gives -160 + 0.5
        // × 228.6 = -45.7. The speed is not clamped, so values above 300 turn the needle past
        // 68.6.
        return minAngle + UIPlaying.showSpeedf / maxSpeed * (maxAngle - minAngle);
    }

    private void OnGUI()
    {
        if (GameState.state == GameState.State.Pause || GameState.state == GameState.State.Over)
        {
            return;
        }

        GUIUtility.RotateAroundPivot(rotAngle = getAngle(), fixedRotatePos);
        GUI.DrawTexture(new Rect(fixedDrawPos.x, fixedDrawPos.y, fixedTextureSize.x, fixedTextureSize.y), texture);
    }

    private void Start()
    {
        fixedDrawPos = new Vector2(drawPos.x * GlobalDefine.screenScale.x, drawPos.y * GlobalDefine.screenScale.y);
        fixedRotatePos = new Vector2(rotatePos.x * GlobalDefine.screenScale.x, rotatePos.y * GlobalDefine.screenScale.y);
        fixedTextureSize = new Vector2(texture.width * GlobalDefine.screenScale.x, texture.height * GlobalDefine.screenScale.y);
    }

    private void Update()
    {
    }
}
