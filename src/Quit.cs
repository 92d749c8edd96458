/*
 * Loads the scene "Menu" whenever its dfControl is clicked.
 */
using UnityEngine;

public class Quit : MonoBehaviour
{

	public void OnClick( dfControl control, dfMouseEventArgs mouseEvent )
	{
		Application.LoadLevel("Menu");

	}

}
