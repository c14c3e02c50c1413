/*
 * Adds a row of sea planes to a Road and scrolls them toward the camera alongside the base road
 * parts. The planes are recycled: on each part switch the rearmost-in-time plane jumps ahead past
 * the others.
 */
using UnityEngine;
public class Bridge : Road {
	//A PART
	//SEA B PART
	public GameObject[] seaPlanes;
	int firstPlaneIndex;
	public override void show (Vector3 startPos) {
		base.show (startPos);
		for (int i = 0; i < seaPlanes.Length; i++) {
			// The planes are spaced partLength apart along z from startPos, with index 0 nearest.
			seaPlanes [i].transform.position = new Vector3 (0, 0, i * partLength) + startPos;
		}
		firstPlaneIndex = 0;
	}
	protected override void switchPart () {
		base.switchPart ();
		Transform tran;
		tran = seaPlanes [firstPlaneIndex].transform;
		// With 3 planes and partLength 10 at z 0, 10 and 20, the nearest one moves forward by 30
		// to just behind the far end; the index then points to the next-nearest plane.
		tran.position = tran.position + new Vector3 (0, 0, seaPlanes.Length * partLength);
		firstPlaneIndex = (firstPlaneIndex + 1) % seaPlanes.Length;
	}
	protected override void updatePos () {
		base.updatePos ();
		for (int i = 0; i < seaPlanes.Length; i++) {
			Transform tran = seaPlanes [i].transform;
			// Moves backward by the car's speed times the smoothed frame time; updatePos2 does the
			// same with the fixed physics step.
			tran.position = tran.position + new Vector3 (0, 0, -CarController.carSpeed * MySmoothDeltaTime.deltaTime);
		}
	}
	protected override void updatePos2 () {
		base.updatePos2 ();
		for (int i = 0; i < seaPlanes.Length; i++) {
			Transform tran = seaPlanes [i].transform;
			tran.position = tran.position + new Vector3 (0, 0, -CarController.carSpeed * Time.fixedDeltaTime);
		}
	}
}
