/*
 * Moves the hero each physics step from the on-screen joystick or, with debug controls on, the
 * WASD keys, turning the gender-specific 3D model toward the input direction and driving its
 * animator. On Awake it uses fight carry-over data to place the hero: at the saved position after
 * a win, or at the death travel point of the last valid death place after a loss. Start picks the
 * male or female model and takes its Animator, which MoveCharacter writes to every step. World
 * parts report where the hero is through SetCurrentWorldPartId, which also records respawn places.
 */
using UnityEngine;

public class CharacterMovement : MonoSingleton<CharacterMovement>
{

	WorldPartId currentPlaceInWorld;

	public UIJoyStick leftJoystick;
	public GameObject characterPicture;

	public float walkSpeed;
	public float runSpeed;
	public float cheatRunSpeed;
	public float runThreshold;
	public float xOffset = 180;

	public bool IsMoving;
	public bool HaveMoved;
	public long StepsSinceDynamicFight;
	public GenderChild genderSwitch3DModel;
	public Transform characterModel;
	public Animator characterAnimator;

	public GameObject TravelToPlaces;

	public bool enablePCDebugControls;
	public bool local;
	public float yOffset = 0;

	/// <summary>
	/// Last applied yaw in degrees; the model is rotated by the difference, so it ends at the
	/// absolute desired angle.
	/// </summary>
	private float lastRotation = 0;

	void Awake()
	{

		if (TravelToPlaces == null)
		{
			TravelToPlaces = GameObject.Find("CityLimitis");
		}

		SetCharacterPositionIfComingFromFight();

		MonoSingleton<GameInitilizer>.Instance.IsCharacterPlaced = true;


	}

	private void SetCharacterPositionIfComingFromFight()
	{
		var carryOverData = MonoSingleton<GameInitilizer>.Instance.GetCarryOverData();
		// No carry-over data means no fight preceded this scene, so the placed position is kept.
		if (carryOverData == null)
		{
			return;
		}
		if (!carryOverData.HasWon)
		{

			SetPositionAtDeath();
			return;
		}

		SetCharacterAtPostion(carryOverData.CharacterPosition);

	}

	public void Start()
	{
		if (Singleton<Character>.Instance.IsFemale)
		{
			this.genderSwitch3DModel.applyFemaleSpecific();
			this.characterModel = this.genderSwitch3DModel.femaleChild.transform;

		}

		else
		{
			this.genderSwitch3DModel.applyMaleSpecific();
			this.characterModel = this.genderSwitch3DModel.maleChild.transform;

		}

		this.characterAnimator = this.characterModel.GetComponent<Animator>();

	}

	public void Init()
	{
		currentPlaceInWorld = WorldPartId.InTheWild;
	}



	void FixedUpdate()
	{

		MoveCharacter();
	}
	void Update()
	{

		if (enablePCDebugControls && Input.GetKeyDown(KeyCode.Space))
		{
			MonoSingleton<AreaManager>.Instance.InteractWithActiveInteractable();
		}
	}


	void DrawHelperAtCenter(Vector3 direction, Color color, float scale)
	{
		Gizmos.color = color;
		Vector3 endPosition = characterModel.transform.position + direction * scale;
		Debug.DrawLine(characterModel.position, endPosition, color, 3);

	}

	private void SetPositionAtDeath()
	{

		// Finds the child world part matching the last valid death place; if none matches or it
		// has no deathTravelPoint, the position stays unchanged.
		foreach (Transform child in TravelToPlaces.transform)
		{
			var worldPartCollision = child.GetComponent<WorldPartCollision>();
			if (worldPartCollision != null && worldPartCollision.worldPartId == Singleton<Character>.Instance.lastValidDeathPlace)
			{
				if (worldPartCollision.deathTravelPoint != null)
				{
					SetCharacterAtPostion(worldPartCollision.deathTravelPoint.transform.position);
				}

			}
		}
	}


	private void MoveCharacter()
	{
		// Movement is frozen while any inventory is open with too many items.
		if (Singleton<CharacterInventory>.Instance.GetOpenWithTooManyItems().Count > 0)
		{

			return;
		}

		if (leftJoystick.IsPressed() || WASDIsPressed())
		{
			Vector3 playerAcceleration = Vector2.right * leftJoystick.joyStickPosX;
			Vector3 playerAccelerationVertical = Vector2.up * leftJoystick.joyStickPosY;
			HaveMoved = true;

			Vector3 playerAccelerationPreNormed = playerAcceleration + playerAccelerationVertical;

			// Keys replace the joystick input. Each axis becomes ±1, and when opposite keys are
			// held, the later check wins (S over W, D over A).
			if (WASDIsPressed())
			{
				playerAccelerationPreNormed = Vector3.zero;
				if (Input.GetKey(KeyCode.W))
				{
					playerAccelerationPreNormed.y = 1f;
				}
				if (Input.GetKey(KeyCode.A))
				{
					playerAccelerationPreNormed.x = -1f;
				}
				if (Input.GetKey(KeyCode.S))
				{
					playerAccelerationPreNormed.y = -1f;
				}
				if (Input.GetKey(KeyCode.D))
				{
					playerAccelerationPreNormed.x = 1f;
				}
			}

			characterAnimator.SetFloat("MovementMagnitude", playerAccelerationPreNormed.magnitude);

			if (playerAccelerationPreNormed.magnitude > 0)
			{
				// Atan2(x, y) measures the angle from up, clockwise toward +x: input (1, 0) gives
				// 90 degrees, and (0, 1) gives 0.
				float desiredRotation = Mathf.Atan2(leftJoystick.joyStickPosX, leftJoystick.joyStickPosY)
				                         * Mathf.Rad2Deg;
				if (WASDIsPressed())
				{
					desiredRotation = Mathf.Atan2(playerAccelerationPreNormed.x, playerAccelerationPreNormed.y)
					                         * Mathf.Rad2Deg;
				}
				characterModel.Rotate(Vector3.up, desiredRotation - lastRotation, Space.Self);
				lastRotation = desiredRotation;
				float currentSpeed;
				// Walk or run is chosen from the raw input magnitude. A WASD diagonal has
				// magnitude about 1.41 and a single key 1.
				if (playerAccelerationPreNormed.magnitude < runThreshold)
				{
					currentSpeed = walkSpeed;

				}
				else
				{

					currentSpeed = runSpeed;

				}
				if(Application.isEditor && cheatRunSpeed > 0)
				{
					currentSpeed = cheatRunSpeed;
				}

				// Dividing by the magnitude normalises the direction, so each step moves
				// currentSpeed * 0.1 units whatever the stick deflection; a runSpeed of 5 moves
				// 0.5 units.
				transform.Translate((playerAccelerationPreNormed / (playerAccelerationPreNormed.magnitude / 1))
				                    * currentSpeed * 0.1f);
				IsMoving = true;
				// Counts physics steps spent moving, not distance.
				StepsSinceDynamicFight++;
			}
			else
			{
				IsMoving = false;
			}

		}
		else
		{
			IsMoving = false;
		}
		characterAnimator.SetBool("IsMoving", IsMoving);
	}

	private bool WASDIsPressed()
	{
		if (!enablePCDebugControls)
		{
			return false;
		}
		return Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D);
	}

	public void StopMovement()
	{
		leftJoystick.SetIsPressedFalse();
	}

	/// <summary>
	/// Uses local position, like GetPosition, so stored and restored positions share the parent's
	/// space.
	/// </summary>
	public void SetCharacterAtPostion(Vector3 position)
	{
		transform.localPosition = position;
	}

	public void SetCurrentWorldPartId(WorldPartId newWorldPartId, bool isValidDeathTravelPlace)
	{
		currentPlaceInWorld = newWorldPartId;
		// Only flagged places become the respawn place read by SetPositionAtDeath.
		if (isValidDeathTravelPlace)
		{
			Singleton<Character>.Instance.lastValidDeathPlace = newWorldPartId;
		}
	}

	public WorldPartId GetCurrenWorldPartId()
	{
		return currentPlaceInWorld;
	}

	internal Vector3 GetPosition()
	{
		return transform.localPosition;
	}

	internal Vector3 GetRotation()
	{
		return characterPicture.transform.rotation.eulerAngles;
	}
}
