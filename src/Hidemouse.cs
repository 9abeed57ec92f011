/*
 * Hides and locks the cursor at start, frees it on Escape and hides it again on left click.
 */
using UnityEngine;

public class Hidemouse : MonoBehaviour {
	
	private bool mouseIsOnScreen;
	
	void Start () {
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // A visible cursor means Escape already freed it, so a second press quits.
            if (Cursor.visible)
                {
                Debug.Log("quit called");
                Application.Quit();
            }
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
		}
		
		if(Input.GetMouseButtonDown(0)){
			Cursor.visible = false;
			Cursor.lockState = CursorLockMode.Locked;
		}
	}
}
