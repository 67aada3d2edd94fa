/*
 * When this object's collider is clicked and _MainMenu.isOver is true, spawns the ClickEffect
 * prefab at the click's world point, under GParents, at unit local scale.
 */
using UnityEngine;

public class MainMenuMouseDown : MonoBehaviour {

	public MainMenu_ButtonClick _MainMenu;


	Vector3 CurrentPos;
	public Transform GParents;
	public Camera thisCamera;
 	void OnMouseDown () {
		if (_MainMenu.isOver) {
			CurrentPos = thisCamera.ScreenToWorldPoint (Input.mousePosition);
			GameObject s_CollisionEffect = Instantiate (Resources.Load ("Prefabs/ClickEffect") as GameObject, CurrentPos, this.transform.rotation) as GameObject;
			s_CollisionEffect.transform.parent = GParents;	
			s_CollisionEffect.transform.localScale = new Vector3 (1, 1, 1);
		}
	}
}
