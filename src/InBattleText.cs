using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Texts over the fighters (damage, dodge, block, effects): each is a copy of textPrefab put at its
/// anchor for showTime seconds. A text near one still showing goes a step higher, so they don't
/// cover each other.
/// </summary>
public class InBattleText : MonoSingleton<InBattleText>
{
	public UILabel textPrefab;
	public string dodgeText = "DODGE";
	public string blockText = "BLOCK";
	public float showTime = 1.5f;
	public float step = 0.5f;

	List<MessagePosInTime> shownTexts = new List<MessagePosInTime>();

	/// <summary>
	/// A new pair of fighters starts with no texts showing.
	/// </summary>
	public void InitBattleText(PlayerController playerController, EnemyController enemyController)
	{
		shownTexts.Clear();
	}

	public void CreateText(string text, Transform anchor)
	{
		shownTexts.RemoveAll(x => Time.time - x.timeAtShowing > showTime);
		Vector3 pos = anchor.position;
		while (shownTexts.Any(x => Vector3.Distance(x.pos, pos) < step))
		{
			pos.y += step;
		}
		shownTexts.Add(new MessagePosInTime(pos, Time.time));

		UILabel label = Instantiate(textPrefab, transform);
		label.text = text;
		label.transform.position = pos;
		label.gameObject.SetActive(true);
		Destroy(label.gameObject, showTime);
	}
}
