/*
 * Reads the renderer's world-space bounding box size once, when the object starts.
 */
using UnityEngine;

public class Tool_MeasureModelSizeMeasure : MonoBehaviour
{
    private void Start()
    {
        Vector3 size = GetComponent<Renderer>().bounds.size;
    }

    private void Update()
    {
    }
}
