/*
 * Keeps a max-health reset for a uGUI bar; the stored health alone decides isAlive.
 */
using UnityEngine;
using UnityEngine.UI;


public class Healthbar : MonoBehaviour
{
	public RectTransform background;
	public RectTransform foreground;
	public Text healthText;
	int health;


	public void resetHealth(int maxHealth)
	{
		health = maxHealth;
		// Widens the foreground to the background's width, so the bar shows full.
		foreground.sizeDelta = new Vector2(background.sizeDelta.x, foreground.sizeDelta.y);
		healthText.text = (maxHealth.ToString());
	}

	public bool isAlive()
	{
		return health > 0;
	}

}
