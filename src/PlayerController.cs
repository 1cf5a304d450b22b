using UnityEngine;

/// <summary>
/// The player in the battle scene, the twin of EnemyController: it holds the player's fight data,
/// animation controller, effect managers and the anchor for texts shown over the player.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public CharacterAnimationController characterAnimationController;
	public OverTurnsEffectManager oteManager;
	public OverWeaponActionsEffectManager owaeManager;
	public Transform defaultMessageAnchor;
	[HideInInspector]
	public PlayerData PlayerData;

	public void InitCharacterController(PlayerData playerData)
	{
		PlayerData = playerData;
		PlayerData.transformAnchor = defaultMessageAnchor;
	}
}
