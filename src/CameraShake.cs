using UnityEngine;

/// <summary>
/// Sits on the camera. Shake moves the camera by up to amount on each axis, less and less over
/// duration, and then puts it back where it was.
/// </summary>
public class CameraShake : MonoBehaviour
{
	Vector3 amount;
	float duration;
	float timeLeft;
	Vector3 restPosition;

	public static void Shake(Vector3 amount, float duration)
	{
		CameraShake shake = FindObjectOfType<CameraShake>();
		if (shake == null)
		{
			return;
		}
		if (shake.timeLeft <= 0f)
		{
			shake.restPosition = shake.transform.localPosition;
		}
		shake.amount = amount;
		shake.duration = duration;
		shake.timeLeft = duration;
	}

	void LateUpdate()
	{
		if (timeLeft <= 0f)
		{
			return;
		}
		timeLeft -= Time.deltaTime;
		float left = Mathf.Max(timeLeft, 0f) / duration;
		transform.localPosition = restPosition + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), 0f) * left;
	}
}
