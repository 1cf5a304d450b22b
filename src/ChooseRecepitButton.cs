/*
 * On Awake, writes the recipe's craft duration into its child label "time" as formatted time.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ChooseRecepitButton : MonoBehaviour {
    public ObscuredInt itemId;
    public ObscuredInt secondsToCraft;

	public void Awake () {
        transform.Find("time").GetComponent<UILabel>().text = TimeHandler.ToTimeString(secondsToCraft);

    }
}
