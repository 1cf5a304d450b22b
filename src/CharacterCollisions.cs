/*
 * Routes the hero's 2D contacts by the other object's tag. Interactables are registered with the
 * AreaManager singleton as active and told they were entered or left. World parts are notified of
 * entry and exit, and scene regions load or unload the scene named after their parent object.
 * Loading uses the WorldPartScene tag and unloading a separate WorldPartSceneOut tag.
 */
using UnityEngine;

public class CharacterCollisions : MonoBehaviour
{

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.transform.CompareTag("CityInteractable"))
		{
			// Registering first means the interactable is already active when its enter logic
			// runs.
			MonoSingleton<AreaManager>.Instance.SetActiveInteractable(other.GetComponent<AreaInteractable>());
			other.GetComponent<AreaInteractable>().OnEnter();
		}
		else if (other.transform.CompareTag("DynamicInteractable"))
		{
			MonoSingleton<AreaManager>.Instance.SetActiveDynamicInteractable(other.GetComponent<AreaInteractable>());
			other.GetComponent<AreaInteractable>().OnEnter();
		}
		else if (other.transform.CompareTag("WorldPart"))
		{
			other.GetComponent<WorldPartCollision>().OnEnterWorldPart();
		}
		else if (other.transform.CompareTag("WorldPartScene"))
		{
			WorldSceneLoader.LoadScene(other.transform.parent.name);
		}


	}
	/// <summary>
	/// Solid collisions handle only the two interactable tags.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.transform.CompareTag("CityInteractable"))
		{
			MonoSingleton<AreaManager>.Instance.SetActiveInteractable(other.transform.GetComponent<AreaInteractable>());
			other.transform.GetComponent<AreaInteractable>().OnEnter();
		}
		else if(other.transform.CompareTag("DynamicInteractable"))
		{
			MonoSingleton<AreaManager>.Instance.SetActiveDynamicInteractable(other.transform.GetComponent<AreaInteractable>());
			other.transform.GetComponent<AreaInteractable>().OnEnter();
		}
	}
	

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.transform.CompareTag("CityInteractable"))
		{
			// Exit reverses the order: OnExit runs, then the active reference is cleared. Dynamic
			// ones are reset by id.
			other.GetComponent<AreaInteractable>().OnExit();
			MonoSingleton<AreaManager>.Instance.ResetActiveInteractable(other.GetComponent<AreaInteractable>());
		}
		else if (other.transform.CompareTag("DynamicInteractable"))
		{
			other.GetComponent<AreaInteractable>().OnExit();
			MonoSingleton<AreaManager>.Instance.ResetActiveDynamicInteractable(other.GetComponent<AreaInteractable>().id);
		}
		else if (other.transform.CompareTag("WorldPart"))
		{
			other.GetComponent<WorldPartCollision>().OnExitWorldPart();
		}
		else if (other.transform.CompareTag("WorldPartSceneOut"))
		{
			WorldSceneLoader.UnloadScene(other.transform.parent.name);
		}
	}
	/// <summary>
	/// Only city interactables are reset here, and OnExit is not called.
	/// </summary>
	void OnCollisionExit2D(Collision2D other)
	{
		if (other.transform.CompareTag("CityInteractable"))
		{
			MonoSingleton<AreaManager>.Instance.ResetActiveInteractable(other.transform.GetComponent<AreaInteractable>());
		}
	}
}
