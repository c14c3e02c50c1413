/*
 * Collects every child object as a blow effect and hides them on Awake. show turns each one on and
 * staggers its CarFire texture index so the children do not animate in step. Update turns the
 * children back off if they become active while hidden.
 */
using UnityEngine;

public class Blow : MonoBehaviour {
	GameObject[] blows;
	bool isShow = true;
	void Awake () {
		blows = new GameObject[transform.childCount];
		for (int i = 0; i < blows.Length; i++) {
			blows[i] = transform.GetChild(i).gameObject;
		}
		hide ();
	}
	public void hide () {
		if (isShow || blows != null) {
			for (int i = 0; i < blows.Length; i++) {
				blows[i].active = false;
			}
			isShow = false;
		}
	}
	public void show () {
		if (!isShow) {
			for (int i = 0; i < blows.Length; i++) {
				blows[i].active = true;
				CarFire fire = blows[i].GetComponent<CarFire>();
				// Spacing of two frames per child, wrapped; with 3 textures, children 0, 1 and 2
				// start at 0, 2 and 1.
				fire.textureIndex = i*2 % fire.textures.Length;
			}
			isShow = true;
		}
	}
	void Update () {
		//dead init blow
		if (!isShow && blows[0].active) {
			for (int i = 0; i < blows.Length; i++) {
				blows[i].active = false;
			}
		}
	}
}
